using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommonLibrary.Utils;
using DefaultNamespace;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The main page's fish pool: what it opens with, quick buy, merge, moving a fish, recycling, the coins the
    /// fish produce and the offline award of the next start; then the rules those rest on.
    /// </summary>
    public class MainPageTests : PlayerTest
    {
        // ---------- helpers: what the screen shows ----------

        /// <summary>A later start with the stored login: the loading page, up to the main scene's first frames.</summary>
        private void Restart()
        {
            Start();
            for (int i = 0; i < 100 && Game.Scene != "Scenes/MainScene"; i++) Run("wait 0.1");
            Run("wait 0.1");
            Assert.Equal("Scenes/MainScene", Game.Scene);
        }

        /// <summary>The coins shown (under 1000, where they are shown in full).</summary>
        private double Coins()
        {
            return double.Parse(TextOf("CurrentCoinText"), CultureInfo.InvariantCulture);
        }

        /// <summary>Coins the fish produced so far (the main page adds each payout to this store).</summary>
        private static double Produced()
        {
            return PlayerPrefsUtils.GetIncomeCoinsPeriod();
        }

        private static void SetOfflineSeconds(int seconds)
        {
            PlayerPrefs.SetString("offlineTime", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
        }

        /// <summary>A stored pool of the given levels, as a previous session leaves it.</summary>
        private static void StorePool(params int[] levels)
        {
            PlayerPrefsUtils.UpdateMaxUnLockFishLevel(levels.Max());
            PlayerPrefsUtils.UpdateFishPanelInfo(levels.Select(l => new FishModel(l, Constant.AppConst.fishName[l],
                Constant.AppConst.fishProduceCoin[l], Constant.AppConst.fishProductNeedCoin[l], Constant.FishAddType.FreeAdd)).ToList());
        }

        /// <summary>Guide fish, one bought fish, and the first two merged: Lv.2 is the highest level, one Lv.1 is left.</summary>
        private void StartWithALevel2Fish()
        {
            StartAsGuest();
            Run("tap FastAddBtn", "tap FastAddBtn", "drag Fish1 Fish2", "wait 2",
                "tap UnLockNewFishAwardDialog.OnOneAwardBtnClickEvent", "wait 1");
            Assert.Equal(new[] { "Lv.1", "Lv.2" }, PoolLevels().OrderBy(l => l));
        }

        // ---------- one test a job ----------

        /// <summary>Job 4: a new player's pool holds one Lv.1 fish and the buy guide; a later start restores coins and fish.</summary>
        [Fact]
        public void MainPage_NewPlayerGetsOneFish_AndALaterStartRestoresCoinsAndPool()
        {
            StartAsGuest();
            Assert.Equal("500", TextOf("CurrentCoinText"));
            Assert.Equal(new[] { "Lv.1" }, PoolLevels());
            Assert.True(Shows("guideFastAdd"));

            Run("tap FastAddBtn", "tap FastAddBtn");
            string coins = TextOf("CurrentCoinText");

            Restart();

            Assert.Equal(coins, TextOf("CurrentCoinText"));
            Assert.Equal(new[] { "Lv.1", "Lv.1", "Lv.1" }, PoolLevels());
            Assert.False(Shows("guideFastAdd"));
        }

        /// <summary>Job 5: the new player's first quick buy is the free guide fish; the next costs the shown price,
        /// which then rises by the level's multiple, and the server is told.</summary>
        [Fact]
        public void QuickBuy_GuideFishIsFree_ThenCoinsPayTheShownPriceWhichRises()
        {
            StartAsGuest();
            double coins = Coins(), produced = Produced();

            Run("tap FastAddBtn");

            Assert.Equal(coins, Coins() - (Produced() - produced));
            Assert.Equal(2, PoolLevels().Count);
            Assert.False(ServerSaw("/user/syntheticFishLevel/gradePurchaseTimes"));

            Run("wait 4");
            Assert.Equal("114  Lv.1", TextOf("NextAddFishNeedCoinsText"));
            coins = Coins();
            produced = Produced();

            Run("tap FastAddBtn");

            Assert.Equal(coins - 114, Coins() - (Produced() - produced));
            Assert.Equal(3, PoolLevels().Count);
            Assert.Equal("121  Lv.1", TextOf("NextAddFishNeedCoinsText"));
            var request = Server.Requests.Single(r => r.Path == "/user/syntheticFishLevel/gradePurchaseTimes").Fields;
            Assert.Equal("1", request["level"]);
        }

        /// <summary>Job 7: dragging a fish onto another of its level, above the highest level reached, shows the
        /// unlock dialog; claiming it tells the server and leaves one fish of the next level, a plain one (the
        /// server's answer is the highest level, not a special type).</summary>
        [Fact]
        public void Merge_TwoFishOfALevel_UnlocksTheNextLevelThroughTheDialog()
        {
            StartAsGuest();
            Run("tap FastAddBtn");

            Run("drag Fish1 Fish2");

            Assert.Equal("Lv.2 小丑鱼", TextOf("txtFishName"));
            Run("wait 2", "tap UnLockNewFishAwardDialog.OnOneAwardBtnClickEvent", "wait 1");

            var upgrade = Server.Requests.Single(r => r.Path == "/user/syntheticFishLevel/upgrade").Fields;
            Assert.Equal("1", upgrade["level"]);
            Assert.Equal("0", upgrade["isMultiple"]);
            Assert.False(Shows("UnLockNewFishDialog(Clone)"));
            Assert.Equal(new[] { "Lv.2" }, PoolLevels());
            Assert.Equal(0, PlayerPrefsUtils.GetFishPanelInfo().Single().topLevelFishType);
            Assert.StartsWith("当前等级: Lv.2", TextOf("MaxFishLevelText"));
            Assert.Equal(2, PlayerPrefsUtils.GetMaxUnLockFishLevel());
            Assert.True(Shows("NewUserAwardDialog"));
        }

        /// <summary>Job 7: a fish dropped on an empty place of the pool moves there.</summary>
        [Fact]
        public void Move_AFishDroppedOnAnEmptyPit_TakesThatPlace()
        {
            StartAsGuest();

            Run("drag Fish1 Pit5");

            Assert.Equal(GameObject.Find("Pit5").transform.position, GameObject.Find("Fish1").transform.position);
            Assert.Equal(new[] { "Lv.1" }, PoolLevels());
        }

        /// <summary>Job 8: a fish dropped on the recycle area below the pool is sold for its level's recycle coins,
        /// and it produces no more.</summary>
        [Fact]
        public void Recycle_AFishDroppedOnTheRecycleArea_IsSoldForCoins()
        {
            StartWithALevel2Fish();
            double coins = Coins(), produced = Produced();

            Run("drag Fish3 RecoveryFish");

            Assert.Equal(coins + Constant.AppConst.fishRecycleCoin[1], Coins() - (Produced() - produced));
            Assert.True(Toasted("回收成功"));
            Assert.Equal(new[] { "Lv.2" }, PoolLevels());
            Assert.Contains(Server.Requests, r => r.Path == "/task/dailyTaskPlusOne" && r.Fields["taskId"] == "3");
            produced = Produced();
            Run("wait 10");
            Assert.Equal(2 * Constant.AppConst.fishProduceCoin[2], Produced() - produced);
        }

        /// <summary>Job 9: each fish pays its level's coins every production interval (Lv.1: 5 coins every 5 s).</summary>
        [Fact]
        public void Production_AFishPaysCoinsOverTime()
        {
            StartAsGuest();
            double coins = Coins();

            Run("wait 10");

            Assert.Equal(coins + 10, Coins());
            Assert.Equal(coins + 10, PlayerPrefsUtils.GetTotalCoins());
        }

        /// <summary>Job 10: the next start pays for the time away: seconds × income per second × 0.2, claimed once
        /// with the single button.</summary>
        [Fact]
        public void OfflineAward_NextStartOffersTheTimeAway_AndTheClaimAddsTheCoins()
        {
            StartAsGuest();
            Run("quit");
            SetOfflineSeconds(3600);

            Restart();

            Assert.Equal("恭喜获得720鱼币", TextOf("awardText"));
            double coins = Coins(), produced = Produced();
            Run("wait 2", "tap OfflineAwardDialog.OnOneAwardBtnClickEvent", "wait 1");

            var claim = Server.Requests.Single(r => r.Path == "/award/addAwardRecordExternal").Fields;
            Assert.Equal("15", claim["type"]);
            Assert.Equal("720", claim["coin"]);
            Assert.Equal(coins + 720, PlayerPrefsUtils.GetTotalCoins() - (Produced() - produced));
            Assert.False(Shows("OfflineAwardDialog(Clone)"));
        }

        // ---------- the rules the jobs rest on ----------

        /// <summary>The raised price is stored: a later start shows it and the next buy raises it again.</summary>
        [Fact]
        public void Price_RaisedPriceOutlastsARestart()
        {
            StartAsGuest();
            Run("tap FastAddBtn", "tap FastAddBtn");

            Restart();

            Assert.Equal("121  Lv.1", TextOf("NextAddFishNeedCoinsText"));
            Run("tap FastAddBtn");
            Assert.Equal("129  Lv.1", TextOf("NextAddFishNeedCoinsText"));
        }

        /// <summary>The income per second shown is the sum of each fish's level income (2.1 ^ (level - 1)).</summary>
        [Fact]
        public void Income_PerSecondIsTheSumOverThePool()
        {
            StartAsGuest();
            StorePool(1, 1, 2, 3);

            Restart();

            Assert.Equal("8.51/秒", TextOf("CurrentCoinSecText"));
            Assert.Equal(new[] { "Lv.1", "Lv.1", "Lv.2", "Lv.3" }, PoolLevels());
        }

        /// <summary>The pool holds 12 fish: the buy that fills it tells the daily task, a buy into a full pool is
        /// refused.</summary>
        [Theory]
        [InlineData(11, true)]
        [InlineData(12, false)]
        public void FullPool_TheTwelfthFishFillsIt_AndAThirteenthIsRefused(int stored, bool bought)
        {
            StartAsGuest();
            StorePool(Enumerable.Repeat(1, stored).ToArray());
            Restart();
            double coins = Coins(), produced = Produced();

            Run("tap FastAddBtn");

            Assert.Equal(12, PoolLevels().Count);
            Assert.Equal(bought, Server.Requests.Any(r => r.Path == "/task/dailyTaskPlusOne" && r.Fields["taskId"] == "7"));
            Assert.Equal(bought, coins != Coins() - (Produced() - produced));
            Assert.Equal(!bought, Toasted("鱼池已满"));
        }

        /// <summary>A quick buy without the coins for the cheapest fish is refused with a toast.</summary>
        [Fact]
        public void QuickBuy_WithTooFewCoins_IsRefused()
        {
            StartAsGuest();
            Run("tap FastAddBtn", "tap FastAddBtn", "tap FastAddBtn", "tap FastAddBtn");
            Assert.Equal("136", TextOf("CurrentCoinText"));

            Run("tap FastAddBtn");

            Assert.True(Toasted("当前鱼币不够"));
            Assert.Equal(5, PoolLevels().Count);
        }

        /// <summary>Merging below the highest level reached needs no dialog; the highest level cannot be recycled.</summary>
        [Fact]
        public void MaxLevel_MergeBelowItIsDirect_AndItsFishCannotBeRecycled()
        {
            StartWithALevel2Fish();
            Run("tap FastAddBtn", "wait 0.5");
            int requests = Server.Requests.Count(r => r.Path == "/user/syntheticFishLevel/upgrade");

            Run("drag Fish3 Fish2");

            Assert.False(Shows("UnLockNewFishDialog(Clone)"));
            Assert.Equal(new[] { "Lv.2", "Lv.2" }, PoolLevels());
            Assert.Equal(requests, Server.Requests.Count(r => r.Path == "/user/syntheticFishLevel/upgrade"));

            double coins = Coins(), produced = Produced();
            Run("drag Fish3 RecoveryFish");

            Assert.True(Toasted("当前解锁最高等\n级鱼不能回收"));
            Assert.Equal(2, PoolLevels().Count);
            Assert.Equal(coins, Coins() - (Produced() - produced));
        }

        /// <summary>The time away is capped at 3 hours; under a coin's worth there is no award.</summary>
        [Theory]
        [InlineData(5 * 3600, "恭喜获得2.16K鱼币")]
        [InlineData(0, null)]
        public void OfflineAward_IsCappedAt3Hours_AndNeedsAtLeastOneCoin(int seconds, string shown)
        {
            StartAsGuest();
            Run("quit");
            SetOfflineSeconds(seconds);

            Restart();

            Assert.Equal(shown, TextOf("awardText"));
        }
    }
}
