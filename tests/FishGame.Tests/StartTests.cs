using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The start: the first scene's login page (guest, WeChat), the loading page and its requests, the
    /// stored login of a second start, and the loading page's error dialog with its retry.
    /// </summary>
    public class StartTests : PlayerTest
    {
        private int Count(string path)
        {
            return Server.Requests.Count(r => r.Path == path);
        }

        [Fact]
        public void GuestLogin_SavesTheLoginAndShowsTheLoadingPage()
        {
            Start();
            Assert.Contains("GuestLoginBtn", Screen);

            Run("tap GuestLoginBtn");

            Assert.True(ServerSaw("/user/guestLogin"));
            Assert.NotEqual("", PlayerPrefs.GetString("token", ""));
            Assert.NotEqual("", PlayerPrefs.GetString("userId", ""));
            Assert.Equal(1, PlayerPrefs.GetInt("isGuest", 0));
            Assert.Contains("LoadingPage", Screen);
            Assert.DoesNotContain("GuestLoginBtn", Screen);
        }

        [Fact]
        public void WeChatLogin_NewUser_RegistersAndShowsTheLoadingPage()
        {
            Start();

            Run("tap WeChatLoginBtn", "wait 0.1");

            var check = Server.Requests.Single(r => r.Path == "/user/checkLogin").Fields;
            Assert.Equal("test-wechat-openid", check["thirdPartyId"]);
            Assert.Equal("1", check["thirdPartyType"]);
            var register = Server.Requests.Single(r => r.Path == "/user/login").Fields;
            Assert.Equal("test-wechat-openid", register["thirdPartyId"]);
            Assert.Equal("微信测试用户", register["thirdPartyNickname"]);
            Assert.Equal("", register["inviteCode"]);
            Assert.Equal("微信测试用户", PlayerPrefs.GetString("userName", ""));
            Assert.NotEqual("", PlayerPrefs.GetString("token", ""));
            Assert.Contains("LoadingPage", Screen);
        }

        /// <summary>A WeChat user the server knows logs in on a new device without registering again.</summary>
        [Fact]
        public void WeChatLogin_KnownUser_LogsInWithoutRegistering()
        {
            Start();
            Run("tap WeChatLoginBtn", "wait 0.1", "quit");
            string userId = PlayerPrefs.GetString("userId", "");
            PlayerPrefs.DeleteAll();

            Start();
            Run("tap WeChatLoginBtn", "wait 0.1");

            Assert.Equal(2, Count("/user/checkLogin"));
            Assert.Equal(1, Count("/user/login"));
            Assert.Equal(userId, PlayerPrefs.GetString("userId", ""));
            Assert.Contains("LoadingPage", Screen);
        }

        /// <summary>
        /// A failed login hides the overlay and leaves the login page up with nothing saved; a network
        /// error toasts, while a refused WeChat check (any code but 42) only hides the overlay.
        /// </summary>
        [Theory]
        [InlineData("GuestLoginBtn", "/user/guestLogin", 500, true)]
        [InlineData("WeChatLoginBtn", "/user/checkLogin", 2, false)]
        [InlineData("WeChatLoginBtn", "/user/login", 500, true)]
        public void LoginError_HidesTheOverlayAndStaysOnTheLoginPage(string button, string path, int code, bool toast)
        {
            Start();
            Server.FailNext(path, code, "refused");

            Run("tap " + button, "wait 0.1");

            Assert.True(ServerSaw(path));
            Assert.Equal("", PlayerPrefs.GetString("token", ""));
            Assert.Contains("GuestLoginBtn", Screen);
            Assert.DoesNotContain("LoadingDialog", Screen);
            Assert.DoesNotContain("LoadingPage", Screen);
            Assert.Equal(toast, Screen.Contains("网络异常，请稍后重试"));
        }

        /// <summary>A server that does not answer: the guest login toasts the network error and stays on the login page.</summary>
        [Fact]
        public void GuestLogin_ServerNotAnswering_ToastsAndStaysOnTheLoginPage()
        {
            Start();
            CommonLibrary.Http.ApiService.BaseUrl = "http://127.0.0.1:" + GameServer.Server.FreePort() + "/api";

            Run("tap GuestLoginBtn", "wait 0.1");

            Assert.Equal("", PlayerPrefs.GetString("token", ""));
            Assert.Contains("GuestLoginBtn", Screen);
            Assert.DoesNotContain("LoadingDialog", Screen);
            Assert.Contains("网络异常，请稍后重试", Screen);
        }

        [Fact]
        public void Loading_FillsTheTablesAndOpensTheMainScene()
        {
            // The fish names come only from the loading page's tables, not from an earlier run.
            Constant.AppConst.fishName = new Dictionary<int, string>();
            Start();

            Run("tap GuestLoginBtn", "wait 5");

            Assert.Equal("Scenes/MainScene", Game.Scene);
            foreach (var path in new[] { "/user/global/config", "/user/syntheticFishLevel/findAll", "/user/getSynthesisCount" })
            {
                Assert.Equal(1, Count(path));
            }
            Assert.True(ServerSaw("/user/synthesisFishFrontPageAggregation"));
            Assert.Contains("\"userId\":\"" + PlayerPrefs.GetString("userId", "") + "\"", PlayerPrefs.GetString("mainPageInfo", ""));
            // The main page's Start ran: its texts come from the fish tables and the cached main page info.
            Assert.Contains("MaxFishLevelText: 当前等级: Lv.1 小虾米", Screen);
            Assert.True(ServerSaw("/user/gameInfo"));
        }

        [Fact]
        public void SecondStart_WithAStoredLogin_GoesStraightToLoading()
        {
            StartAsGuest();
            Run("quit");

            Start();

            Assert.Contains("LoadingPage", Screen);
            Assert.DoesNotContain("GuestLoginBtn", Screen);
            Run("wait 5");
            Assert.Equal("Scenes/MainScene", Game.Scene);
            Assert.Equal(1, Count("/user/guestLogin"));
            Assert.Equal(2, Count("/user/global/config"));
        }

        /// <summary>Whichever loading request fails, the error dialog shows over the bar stopped at 60%; its retry starts the chain again and it ends in the main scene.</summary>
        [Theory]
        [InlineData("/user/global/config")]
        [InlineData("/user/syntheticFishLevel/findAll")]
        [InlineData("/user/getSynthesisCount")]
        [InlineData("/user/synthesisFishFrontPageAggregation")]
        public void LoadingError_ShowsTheErrorDialog_AndRetryCarriesOn(string path)
        {
            Start();
            Server.FailNext(path, 500, "server error");
            Run("tap GuestLoginBtn", "wait 5");

            Assert.Equal(Player.Game.FirstScene, Game.Scene);
            Assert.Contains("HttpErrorDialog", Screen);
            // The progress bar waits at 60% for the requests.
            Assert.InRange(GameObject.Find("ProgressBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.6f, 0.65f);

            Run("tap RetryBtn");
            Assert.DoesNotContain("HttpErrorDialog", Screen);
            Run("wait 5");

            Assert.Equal("Scenes/MainScene", Game.Scene);
            Assert.Equal(2, Count("/user/global/config"));
            Assert.NotEqual("", PlayerPrefs.GetString("mainPageInfo", ""));
        }
    }
}
