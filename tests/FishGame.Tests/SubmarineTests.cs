using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The older submarine version (the root files of src/, assembly Submarine): the rules of the helpers its
    /// screens rest on, its own ApiRepository against the server stand-in and Utility's conversions.
    /// </summary>
    [Collection("Engine")]
    public class SubmarineTests : IDisposable
    {
        private readonly GameServer.Server server;
        private readonly string dataPath;

        public SubmarineTests()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "submarine-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
            Engine.Reset();
            server = new GameServer.Server(GameServer.Server.FreePort());
            server.Start();
            // The root ApiService keeps its own BaseUrl, but requests go through the shared
            // CommonLibrary.Http.WebManager, which joins CommonLibrary's BaseUrl with the root paths.
            ApiService.BaseUrl = server.BaseUrl;
            CommonLibrary.Http.ApiService.BaseUrl = server.BaseUrl;
        }

        public void Dispose()
        {
            server.Dispose();
            Engine.Reset();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            if (Directory.Exists(dataPath))
            {
                Directory.Delete(dataPath, true);
            }
        }

        /// <summary>Runs frames until done() holds (at most 500 frames).</summary>
        private static void RunUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Engine.Frame();
            }
            Assert.True(done(), "no callback came");
        }

        private string GuestToken()
        {
            string token = null;
            ApiRepository.Instance.GuestLogin(onRequestCompleteCallBack: data => token = data.token,
                onRequestFailedCallBack: (code, message) => { });
            RunUntil(() => token != null);
            return token;
        }

        /// <summary>
        /// The root ApiRepository hands the envelope's data to the success callback (EnterPanel's guest
        /// login keeps the token and user id) and any other code with its message to the failed one.
        /// </summary>
        [Theory]
        [InlineData(0, null)]
        [InlineData(45, "no account")]
        public void GuestLogin_GivesTheDataOrTheCodeAndMessage(int failCode, string failMessage)
        {
            if (failCode != 0)
            {
                server.FailNext("/user/guestLogin", failCode, failMessage);
            }
            GuestData data = null;
            int? code = null;
            string message = null;

            ApiRepository.Instance.GuestLogin(onRequestCompleteCallBack: d => data = d,
                onRequestFailedCallBack: (c, m) => { code = c; message = m; });
            RunUntil(() => data != null || code != null);

            Assert.Equal("/user/guestLogin", server.Requests.Last().Path);
            if (failCode == 0)
            {
                Assert.Null(code);
                Assert.False(string.IsNullOrEmpty(data.token));
                Assert.False(string.IsNullOrEmpty(data.userId));
                Assert.Equal(1, data.isGuest);
            }
            else
            {
                Assert.Null(data);
                Assert.Equal(failCode, code);
                Assert.Equal(failMessage, message);
            }
        }

        /// <summary>
        /// RecordAction sends operateType and actionType; operateType -1 (ActionManager.SendAction(actionType),
        /// as FishItem reports ACTION codes) leaves operateType out.
        /// </summary>
        [Theory]
        [InlineData(-1, ACTION.CLIK_FISH_COLLECT_GET_DIAMOND_START, null)]
        [InlineData(ActionManager.action_sign, ActionManager.action_ad_signin, "4")]
        [InlineData(ActionManager.action_luck_draw, ActionManager.action_ad_common, "7")]
        public void RecordAction_SendsOperateTypeUnlessMinusOne(int operateType, int actionType, string sentOperateType)
        {
            PlayerPrefsUtils.SaveToken(GuestToken());
            bool done = false;

            ApiRepository.Instance.RecordAction(operateType, actionType, s => done = true, (c, m) => { });
            RunUntil(() => done);

            var fields = server.Requests.Last(r => r.Path == "/action/record").Fields;
            Assert.Equal(actionType.ToString(), fields["actionType"]);
            Assert.Equal(sentOperateType, fields.ContainsKey("operateType") ? fields["operateType"] : null);
        }

        /// <summary>
        /// TransUnit keeps four significant digits with a comma and shifts the unit (K, M, B, T) one step
        /// down; division truncates.
        /// </summary>
        [Theory]
        [InlineData(0L, "0")]
        [InlineData(999L, "999")]
        [InlineData(1000L, "1,000")]
        [InlineData(999999L, "999,999")]
        [InlineData(1000000L, "1000K")]
        [InlineData(1234567L, "1,234K")]
        [InlineData(2500000000L, "2,500M")]
        [InlineData(1000000000000L, "1000B")]
        [InlineData(3456789000000000L, "3,456T")]
        public void TransUnit_ShortensWithUnits(long value, string expected)
        {
            Assert.Equal(expected, Utility.TransUnit(value));
        }

        /// <summary>Diamonds are stored times 100: whole amounts without decimals, others with two.</summary>
        [Theory]
        [InlineData(0, "0")]
        [InlineData(300, "3")]
        [InlineData(250, "2.50")]
        [InlineData(1, "0.01")]
        [InlineData(12345, "123.45")]
        public void ConvertDiamonds_DividesByHundred(int diamond, string expected)
        {
            Assert.Equal(expected, Utility.ConvertDiamonds(diamond));
        }

        /// <summary>TransNum keeps two decimals, cutting toward zero.</summary>
        [Theory]
        [InlineData(1.239f, 1.23f)]
        [InlineData(5f, 5f)]
        [InlineData(0.009f, 0f)]
        [InlineData(-1.239f, -1.23f)]
        public void TransNum_TruncatesToTwoDecimals(float earn, float expected)
        {
            Assert.Equal(expected, Utility.TransNum(earn));
        }

        /// <summary>
        /// Names are cut once their width (2 for a character from code 127 on, else 1) reaches 10 before the
        /// last character; null or empty gives null.
        /// </summary>
        [Theory]
        [InlineData(null, null)]
        [InlineData("", null)]
        [InlineData("abcdefghij", "abcdefghij")]
        [InlineData("abcdefghijk", "abcdefghij.....")]
        [InlineData("潜水艇玩家一号", "潜水艇玩家.....")]
        [InlineData("潜水艇玩家", "潜水艇玩家")]
        public void AddEllipsis_CutsLongNames(string name, string expected)
        {
            Assert.Equal(expected, Utility.AddEllipsis(name));
        }
    }
}
