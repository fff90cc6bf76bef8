using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DefaultNamespace;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    // Inside the namespace, so that they win over the submarine version's global ApiRepository and PlayerPrefsUtils.
    using ApiRepository = CommonLibrary.Http.ApiRepository;
    using ApiService = CommonLibrary.Http.ApiService;
    using PlayerPrefsUtils = CommonLibrary.Utils.PlayerPrefsUtils;
    using WebManager = CommonLibrary.Http.WebManager;

    /// <summary>
    /// Requests through CommonLibrary.Http.ApiRepository (WebManager's coroutines) against the server stand-in,
    /// and the PlayerPrefsUtils rules the loading and main page jobs rest on.
    /// </summary>
    public class ServerRequestTests : PlayerTest
    {
        /// <summary>What reached the callbacks of one request.</summary>
        private class Outcome<T>
        {
            public bool Succeeded, Failed;
            public T Data;
            public int Code;
            public string Message;
        }

        /// <summary>Sends a request and runs frames, as the game's frame loop would, until a callback fired.</summary>
        private static Outcome<T> Call<T>(Action<Action<T>, Action<int, string>> send)
        {
            var outcome = new Outcome<T>();
            send(data => { outcome.Succeeded = true; outcome.Data = data; },
                (code, message) => { outcome.Failed = true; outcome.Code = code; outcome.Message = message; });
            for (int i = 0; i < 100 && !outcome.Succeeded && !outcome.Failed; i++)
            {
                Engine.Frame();
            }
            return outcome;
        }

        /// <summary>
        /// The loading job: guest login hands the envelope's data to the success callback as the entity, and the
        /// token it stores goes with the next request, which the server answers for that user.
        /// </summary>
        [Fact]
        public void SuccessReachesTheCallbackAsTheEntity_AndTheStoredTokenGoesWithTheNextRequest()
        {
            ApiService.BaseUrl = Server.BaseUrl;

            var login = Call<FishGame.Entity.GuestLoginEntity>(ApiRepository.Instance.GuestLogin);
            Assert.True(login.Succeeded);
            Assert.False(string.IsNullOrEmpty(login.Data.token));
            Assert.False(string.IsNullOrEmpty(login.Data.userId));

            PlayerPrefsUtils.SaveToken(login.Data.token);
            var page = Call<FishGame.Entity.MainPageInfoEntity>(ApiRepository.Instance.MainPageInfo);
            Assert.True(page.Succeeded);
            Assert.Equal(login.Data.userId, page.Data.userId);
            Assert.NotNull(page.Data.fishPool);
        }

        /// <summary>
        /// A failure reaches only the failed callback: a server error code with the server's message, a server
        /// that does not answer as a network error (the loading page then shows its retry dialog).
        /// </summary>
        [Theory]
        [InlineData(42, "账号不存在")]
        [InlineData(WebManager.NET_ERROR, null)]
        public void FailureReachesOnlyTheFailedCallback(int code, string message)
        {
            if (code == WebManager.NET_ERROR)
            {
                ApiService.BaseUrl = "http://127.0.0.1:" + ClosedPort() + "/api";
            }
            else
            {
                ApiService.BaseUrl = Server.BaseUrl;
                Server.FailNext("/user/guestLogin", code, message);
            }

            var login = Call<FishGame.Entity.GuestLoginEntity>(ApiRepository.Instance.GuestLogin);

            Assert.False(login.Succeeded);
            Assert.True(login.Failed);
            Assert.Equal(code, login.Code);
            Assert.False(string.IsNullOrEmpty(login.Message));
            if (message != null)
            {
                Assert.Equal(message, login.Message);
            }
        }

        private static int ClosedPort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Coin totals outgrow a float: the main page keeps them to the last digit across a restart of the app,
        /// on a device whose language writes a decimal comma; nothing stored reads 0 (the start gives 500 then).
        /// </summary>
        [Theory]
        [InlineData(12345678.5)]
        [InlineData(1234567890123456789.0)]
        [InlineData(0.1)]
        public void CoinTotalsKeepEveryDigitAcrossARestart(double coins)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(0, PlayerPrefsUtils.GetTotalCoins());

                PlayerPrefsUtils.UpdateTotalCoins(coins);
                PlayerPrefsUtils.UpdateFishIncomeSec(coins / 3);
                Engine.Reset();

                Assert.Equal(coins, PlayerPrefsUtils.GetTotalCoins());
                Assert.Equal(coins / 3, PlayerPrefsUtils.GetFishIncomeSec());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The fish pool: nothing cached reads null (the main page then takes the server's pool or the first fish);
        /// a saved pool comes back after a restart with each fish's level, special type and price. The loading
        /// page's copy of the server's main page info is gone once cleared, and read back as the entity.
        /// </summary>
        [Fact]
        public void FishPoolComesBackAfterARestart()
        {
            Assert.Null(PlayerPrefsUtils.GetFishPanelInfo());
            PlayerPrefsUtils.UpdateFishPanelInfo(new List<FishModel>
            {
                new FishModel(3, "金鱼", 4.41, 484, Constant.FishAddType.FastAdd),
                new FishModel(12, "鲤鱼", 3502.5, 5839420, Constant.FishAddType.FreeAdd, 2),
            });
            PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(new FishGame.Entity.MainPageInfoEntity
            {
                level = 7, coin = 900,
                fishPool = new List<FishGame.Entity.FishPoolItem> { new FishGame.Entity.FishPoolItem { fishLevel = 5, fishType = 1 } },
            }));
            Engine.Reset();

            List<FishModel> pool = PlayerPrefsUtils.GetFishPanelInfo();
            Assert.Equal(new[] { 3, 12 }, pool.Select(f => f.level));
            Assert.Equal(new[] { 0, 2 }, pool.Select(f => f.topLevelFishType));
            Assert.Equal(new[] { 484.0, 5839420.0 }, pool.Select(f => f.productNeedCoins));
            FishGame.Entity.MainPageInfoEntity info = PlayerPrefsUtils.GetMainPageInfo();
            Assert.Equal(7, info.level);
            Assert.Equal(5, info.fishPool.Single().fishLevel);

            PlayerPrefsUtils.ClearWithKey("mainPageInfo");
            Assert.Null(PlayerPrefsUtils.GetMainPageInfo());
        }

        /// <summary>
        /// The price table: before the first store a level's price reads 0 (the main page then stores the
        /// server's table); afterwards each level's stored price comes back after a restart, a level not in the
        /// table reads 0, and coin purchases are counted per level.
        /// </summary>
        [Fact]
        public void PriceTableIsStoredThenReadBackPerLevel()
        {
            Dictionary<int, double> serverTable = Constant.AppConst.fishProductNeedCoin;
            try
            {
                Assert.Equal(0, PlayerPrefsUtils.GetFishBuyPriceWithLevel(1));
                Constant.AppConst.fishProductNeedCoin = new Dictionary<int, double> { { 1, 100 }, { 2, 220 }, { 40, 3.3e15 } };
                PlayerPrefsUtils.UpdateFishBuyPriceWithLevel();
                PlayerPrefsUtils.UpdateFishBuyCoinCountWithLevel(2);
                PlayerPrefsUtils.UpdateFishBuyCoinCountWithLevel(2);
                Constant.AppConst.fishProductNeedCoin = new Dictionary<int, double>();
                Engine.Reset();

                Assert.Equal(100, PlayerPrefsUtils.GetFishBuyPriceWithLevel(1));
                Assert.Equal(3.3e15, PlayerPrefsUtils.GetFishBuyPriceWithLevel(40));
                Assert.Equal(0, PlayerPrefsUtils.GetFishBuyPriceWithLevel(3));
                Assert.Equal(220, PlayerPrefsUtils.GetFishBuyPrice()[2]);
                Assert.Equal(2, PlayerPrefsUtils.GetFishBuyCoinCountWithLevel(2));
                Assert.Equal(0, PlayerPrefsUtils.GetFishBuyCoinCountWithLevel(1));
            }
            finally
            {
                Constant.AppConst.fishProductNeedCoin = serverTable;
            }
        }
    }
}
