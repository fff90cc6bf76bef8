/*
 * Drives the app's pages by name through the PlayerTest harness and checks what they show and
 * send. Each test starts a guest, runs scripted taps, typing and waits through Run, then asserts
 * on the screen dump (Screen, or Lines with one trimmed entry per line), the requests the test
 * Server recorded, PlayerPrefs and the clipboard. Server.FailNext makes the next call to one path
 * fail with a given code and message, which is how the refusal paths are reached. The invite tests
 * play two players in turn by clearing or swapping the stored preferences between starts.
 */
using System.IO;
using System.Linq;
using CommonLibrary.Http;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The pages opened by name: user center, settings, QA, bind account, invite code, wallet, withdraw and its
    /// history, invite page and details, bonus fish page. Each starts from the program's start (guest, main scene).
    /// </summary>
    public class PageTests : PlayerTest
    {
        /// <summary>
        /// A const, so it can be used in InlineData, for the failures that have no toast of their
        /// own (code 500 in the theories below).
        /// </summary>
        private const string NetError = "网络异常，请稍后重试";

        /// <summary>
        /// Read again on each access, so every assert sees the screen as it is at that moment.
        /// </summary>
        private string[] Lines
        {
            // Trimming lets Assert.Contains match a whole line exactly, whatever whitespace
            // surrounds it in the dump. "TextNumber: 1" therefore does not match the line
            // "TextNumber: 11".
            get { return Screen.Split('\n').Select(l => l.Trim()).ToArray(); }
        }

        private void OpenUserCenter()
        {
            // As in the other helpers, a short wait follows each tap that opens a page, before the
            // next step reads the screen.
            Run("tap AvatarBtn", "wait 0.1");
        }

        private void OpenSettings()
        {
            // Here settings is reached only through the user center's setting button, so the user
            // center is opened first.
            Run("tap AvatarBtn", "wait 0.1", "tap UserCenterPageUIForm.OnSettingBtnClickEvent", "wait 0.1");
        }

        private void SubmitInviteCode(string code)
        {
            // Needs the user center to be open, because the enter-code button lives there. An
            // empty code still runs the type step, with no text.
            Run("tap UserCenterPageUIForm.OnInputInviteCodeBtnClickEvent", "type InputField " + code,
                "tap InputInviteCodeDialog.OnSubmitBtnClickEvent", "wait 0.1");
        }

        /// <summary>A first player starts as a guest and copies the invite code from the user center.</summary>
        private string InviterCopiesCode()
        {
            StartAsGuest();
            // The code is copied from the user center, the same page the invitee later submits it
            // on.
            OpenUserCenter();
            // Quitting ends this player's session, so the caller can clear or swap the stored
            // preferences and start another.
            Run("tap UserCenterPageUIForm.OnCopyInviteCodeBtnClickEvent", "quit");
            // The code outlives the quit because it is in the clipboard, not in the player's
            // stored preferences.
            return GUIUtility.systemCopyBuffer;
        }

        [Fact]
        public void UserCenter_ShowsTheProfile_AndCopiesTheInviteCode()
        {
            // Clearing the clipboard means the StartsWith check below can pass only if this copy
            // happened, not because of something left from an earlier test.
            GUIUtility.systemCopyBuffer = "";
            StartAsGuest();
            // 52000 diamonds shows as 5.2 in txtRMB. Later in this class, 50000 diamonds is a 5
            // yuan tile, so both show 10000 diamonds per yuan.
            GiveDiamonds(52000);

            OpenUserCenter();
            Run("tap UserCenterPageUIForm.OnCopyInviteCodeBtnClickEvent");

            Assert.True(ServerSaw("/user/userInfo"));
            // The guest's name is the fixed prefix followed by the guestId stored at guest login.
            Assert.Contains("txtName: 游客" + PlayerPrefs.GetString("guestId", ""), Lines);
            Assert.Contains("txtDiamonds: 52000", Lines);
            Assert.Contains("txtRMB: 5.2", Lines);
            Assert.StartsWith("F", GUIUtility.systemCopyBuffer);
            // The code on screen and the copied code must be the same string.
            Assert.Contains("txtInviteCode: 邀请码：" + GUIUtility.systemCopyBuffer, Lines);
            Assert.Contains("text: 复制成功", Lines);
        }

        /// <summary>
        /// The music switch pauses and plays the camera's music; both switches are kept, and the next start
        /// begins silent and shows them as left.
        /// </summary>
        [Fact]
        public void Settings_Switches_PauseAndPlayTheMusic_AndAreKept()
        {
            StartAsGuest();
            Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
            OpenSettings();
            Assert.Contains("versionText: v0.1.4", Lines);
            Assert.Contains("audioSwitch (on)", Lines);

            // audioSwitch drives the "music" key and boomSwitch drives the "vibrator" key. Both
            // start on.
            Run("tap audioSwitch", "tap boomSwitch");
            Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
            // The default of 1 makes a missing key fail, so these asserts prove that 0 was really
            // stored.
            Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
            Assert.Equal(0, PlayerPrefs.GetInt("vibrator", 1));

            Run("quit");
            // Start rather than StartAsGuest, so the stored login and switches are reused. The
            // wait of 5 lets the loading page reach the main scene.
            Start();
            Run("wait 5");
            Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
            OpenSettings();
            Assert.Contains("audioSwitch (off)", Lines);
            Assert.Contains("boomSwitch (off)", Lines);
            Run("tap audioSwitch");
            Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
            // The default of 0 here means only a stored 1 passes.
            Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
        }

        [Fact]
        public void Settings_LogOut_ForgetsTheLoginAndShowsTheLoginPage()
        {
            StartAsGuest();
            OpenSettings();

            Run("tap SettingPageUIForm.OnLogOutBtnClickEvent", "wait 0.1");

            // Logging out returns to the program's first scene, not to the main scene.
            Assert.Equal(Player.Game.FirstScene, Game.Scene);
            Assert.Contains("GuestLoginBtn (button)", Lines);
            // Passes whether the token is removed or set empty.
            Assert.Equal("", PlayerPrefs.GetString("token", ""));
        }

        [Fact]
        public void QAPage_OpensFromSettings_AndCloses()
        {
            StartAsGuest();
            OpenSettings();

            Run("tap SettingPageUIForm.OnQABtnClickEvent");
            Assert.Contains("QAPageUIForm", Lines);
            Run("tap QAPageUIForm.OnCloseBtnClickEvent");

            // Closing QA leaves the settings page that opened it still on screen.
            Assert.DoesNotContain("QAPageUIForm", Lines);
            Assert.Contains("SettingPageUIForm", Lines);
        }

        [Fact]
        public void BindAccount_WeChat_BindsAndShowsBound()
        {
            StartAsGuest();
            OpenSettings();
            Run("tap SettingPageUIForm.OnBindAccountBtnClickEvent", "wait 0.1");
            // Opening the bind page asks the server for the binding state, and the WeChat row
            // starts unbound.
            Assert.True(ServerSaw("/user/bindingState"));
            Assert.Contains("weChatText: 未绑定", Lines);

            Run("tap BindAccountPageUIForm.OnWeChatBtnClickEvent", "wait 0.1");

            var bind = Server.Requests.Single(r => r.Path == "/user/bindThirdParty").Fields;
            Assert.Equal("test-wechat-openid", bind["thirdPartyId"]);
            Assert.Equal("微信测试用户", bind["thirdPartyNickname"]);
            Assert.Contains("weChatText: 已绑定", Lines);
            // The loading overlay shown during the bind must be gone once the reply arrives.
            Assert.DoesNotContain("LoadingView", Lines);
            // After a bind, the stored user name becomes the account's nickname.
            Assert.Equal("微信测试用户", PlayerPrefs.GetString("userName", ""));
        }

        /// <summary>Code 4 (that WeChat account has another user) has its own toast, any other failure the network one.</summary>
        [Theory]
        [InlineData(4, "该微信账号已绑定\n其他账号")]
        [InlineData(500, NetError)]
        public void BindAccount_Refused_ToastsAndStaysUnbound(int code, string toast)
        {
            StartAsGuest();
            OpenSettings();
            Run("tap SettingPageUIForm.OnBindAccountBtnClickEvent", "wait 0.1");
            // FailNext is keyed by path and armed after the bind page opened, so only the bind
            // call fails.
            Server.FailNext("/user/bindThirdParty", code, "refused");

            Run("tap BindAccountPageUIForm.OnWeChatBtnClickEvent", "wait 0.1");

            // Checked against Screen, not Lines, because the code-4 toast holds a newline and so
            // spans two entries of Lines.
            Assert.Contains("text: " + toast, Screen);
            Assert.Contains("weChatText: 未绑定", Lines);
            Assert.DoesNotContain("LoadingView", Lines);
        }

        /// <summary>
        /// A guest's code is refused until an account is bound: the tip's "去绑定" opens the bind page; once bound,
        /// the code is taken and the enter-code button goes.
        /// </summary>
        [Fact]
        public void InviteCode_GuestBindsFirst_ThenTheCodeIsTaken()
        {
            string code = InviterCopiesCode();
            // Wiping the preferences drops the inviter's login, so the next StartAsGuest creates a
            // second guest while the inviter stays on the server.
            PlayerPrefs.DeleteAll();
            StartAsGuest();
            OpenUserCenter();
            Assert.Contains("btnInputInviteCode", Lines);

            // The first submit, made while still unbound, gets the bind-first tip rather than a
            // toast.
            SubmitInviteCode(code);
            Assert.Contains("contentText: 请先绑定账号", Lines);
            // Per the summary, the tip's OK opens the bind page. The tip must also close.
            Run("tap CommonTipsDialog.OnOkBtnClickEvent", "wait 0.1");
            Assert.DoesNotContain("contentText: 请先绑定账号", Lines);
            // The bind page is closed to get back to the user center, where the enter-code button
            // is.
            Run("tap BindAccountPageUIForm.OnWeChatBtnClickEvent", "wait 0.1", "tap BindAccountPageUIForm.OnCloseBtnClickEvent");
            SubmitInviteCode(code);

            // Last picks the request from the second submit.
            Assert.Equal(code, Server.Requests.Last(r => r.Path == "/user/fillInviteCode").Fields["inviteCode"]);
            Assert.Contains("text: 提交成功", Lines);
            Assert.DoesNotContain("btnInputInviteCode", Lines);
            Assert.DoesNotContain("InputInviteCodeDialog", Lines);
        }

        /// <summary>An empty code is refused before asking; the error types toast and the dialog stays open.</summary>
        [Theory]
        [InlineData("", 0, "请填写正确的邀请码")]
        [InlineData("F1", ERROR_TYPE.INVITE_CODE_INVALID, "请填写正确的邀请码")]
        [InlineData("F1", ERROR_TYPE.INVITE_CODE_WRONG, "请填写有效的邀请码")]
        [InlineData("F1", 500, NetError)]
        public void InviteCode_Refused_ToastsAndTheDialogStays(string code, int error, string toast)
        {
            StartAsGuest();
            OpenUserCenter();
            // With the empty code the armed failure is never reached, because the client refuses
            // before any request.
            Server.FailNext("/user/fillInviteCode", error, "refused");

            SubmitInviteCode(code);

            // The request is sent only for a non-empty code.
            Assert.Equal(code != "", ServerSaw("/user/fillInviteCode"));
            Assert.Contains("text: " + toast, Lines);
            // On every refusal both the dialog and the button stay, so the player can try again.
            Assert.Contains("InputInviteCodeDialog", Lines);
            Assert.Contains("btnInputInviteCode", Lines);
        }

        [Fact]
        public void Wallet_ShowsTheBalanceTotalsAndHistory()
        {
            StartAsGuest();
            GiveDiamonds(52000);
            OpenUserCenter();

            // Opening the wallet asks for the wallet page.
            Run("tap UserCenterPageUIForm.OnWalletBtnClickEvent", "wait 0.1");

            Assert.True(ServerSaw("/account/getWalletPage"));
            // The dump shows rich-text tags as they are: 52000 diamonds is 5.2 yuan.
            Assert.Contains("txtDiamonds: 52000<size=40> = 5.2元</size>", Lines);
            // Today's total, the running total and the single history row all come from the one
            // grant made in this test.
            Assert.Contains("txtDiamondsToday: 52000", Lines);
            Assert.Contains("txtDiamondsCumulative: 52000", Lines);
            Assert.Contains("TextTitle: 气泡鱼奖励", Lines);
            Assert.Contains("TextAmount: +52000", Lines);
            Run("tap WalletPageUIForm.OnWithdrawBtnClickEvent", "wait 0.1");
            Assert.Contains("WithdrawPageUIForm", Lines);
        }

        /// <summary>A row's title follows its type, read one way for income and another for spends.</summary>
        [Theory]
        [InlineData(1, 300, "抽奖奖励", "+300")]
        [InlineData(1, -300, "购买鱼支出", "-300")]
        [InlineData(99, 300, "奖励", "+300")]
        public void Wallet_RowTitles(int type, int diamonds, string title, string amount)
        {
            StartAsGuest();
            // The sign of the amount picks the reading of type 1, income or spend. The unknown
            // type 99 gets the generic title.
            GiveDiamonds(diamonds, type);
            OpenUserCenter();

            Run("tap UserCenterPageUIForm.OnWalletBtnClickEvent", "wait 0.1");

            Assert.Contains("TextTitle: " + title, Lines);
            Assert.Contains("TextAmount: " + amount, Lines);
        }

        /// <summary>The tiles show the amounts; an order needs WeChat bound; a placed order takes the diamonds.</summary>
        [Fact]
        public void Withdraw_PickAnAmount_BindWeChat_AndOrder()
        {
            StartAsGuest();
            GiveDiamonds(52000);
            // The withdraw page opens straight from the main page's WithdrawBtn.
            Run("tap WithdrawBtn", "wait 0.1");
            Assert.Contains("TextAmount: 5元", Lines);
            Assert.Contains("TextDiamonds: 兑换50000钻石", Lines);
            Assert.Contains("textDiamonds: 52000<size=40> = 5.2元</size>", Lines);
            Assert.Contains("txtAccountName: 去绑定>", Lines);

            // The second tile is the 5 yuan one, the amount sent below. Ordering while unbound is
            // stopped on the client with a toast.
            Run("tap WithdrawPageUIForm.OnWithdrawAmountClick2", "tap WithdrawPageUIForm.CreateWithdrawOrder");
            Assert.Contains("text: 请先绑定微信账号", Lines);
            Assert.False(ServerSaw("/withdrawOrder/create"));
            Run("tap WithdrawPageUIForm.OnBindWeChatBtnClickEvent", "wait 0.1");
            Assert.Contains("txtAccountName: 微信测试用户", Lines);
            Run("tap WithdrawPageUIForm.CreateWithdrawOrder", "wait 0.1");

            var order = Server.Requests.Single(r => r.Path == "/withdrawOrder/create").Fields;
            Assert.Equal("5", order["amount"]);
            // withdrawType and payType are both sent as 1 for this order.
            Assert.Equal("1", order["withdrawType"]);
            Assert.Equal("1", order["payType"]);
            Assert.Contains("text: 提交成功~", Lines);
            // The order takes the tile's diamonds: 52000 − 50000 = 2000, shown as 0.2 yuan.
            Assert.Contains("textDiamonds: 2000<size=40> = 0.2元</size>", Lines);
        }

        /// <summary>The refusals of an order: fixed toasts by code, the server's own message for 81.</summary>
        [Theory]
        [InlineData(47, "余额不足")]
        [InlineData(49, "该额度只能提现一次")]
        [InlineData(66, "未绑定支付宝账号")]
        [InlineData(67, "未绑定微信账号")]
        [InlineData(81, "服务器的话")]
        [InlineData(500, "创建订单失败")]
        public void Withdraw_Refused_ToastsByCode(int code, string toast)
        {
            StartAsGuest();
            // WeChat is bound first, so the client's bind check cannot stop the order before it
            // reaches the failing server.
            Run("tap WithdrawBtn", "wait 0.1", "tap WithdrawPageUIForm.OnBindWeChatBtnClickEvent", "wait 0.1");
            // The message given here is what code 81 shows as its toast. The other codes ignore
            // it.
            Server.FailNext("/withdrawOrder/create", code, "服务器的话");

            Run("tap WithdrawPageUIForm.CreateWithdrawOrder", "wait 0.1");

            Assert.Contains("text: " + toast, Lines);
            Assert.DoesNotContain("text: 提交成功~", Lines);
        }

        /// <summary>Newest first: in review, failed (its reason dialog opens and closes), paid.</summary>
        [Fact]
        public void WithdrawHistory_ShowsTheStates_AndTheFailReason()
        {
            StartAsGuest();
            GiveDiamonds(63000);
            Run("tap WithdrawBtn", "wait 0.1", "tap WithdrawPageUIForm.OnBindWeChatBtnClickEvent", "wait 0.1",
                "tap WithdrawPageUIForm.CreateWithdrawOrder", "wait 0.1");
            // Settling between orders leaves the three orders in different states.
            Server.SettleWithdrawOrders(5);
            Run("tap WithdrawPageUIForm.OnWithdrawAmountClick1", "tap WithdrawPageUIForm.CreateWithdrawOrder", "wait 0.1");
            Server.SettleWithdrawOrders(3);
            Run("tap WithdrawPageUIForm.OnWithdrawAmountClick2", "tap WithdrawPageUIForm.CreateWithdrawOrder", "wait 0.1");

            Run("tap WithdrawPageUIForm.OnWithdrawHistoryBtnClickEvent", "wait 0.1");

            // One snapshot, so the three positions compare the same dump. It is also passed as the
            // assert's message, so a failure prints it.
            string screen = Screen;
            int inReview = screen.IndexOf("TextState: 提现中");
            int failed = screen.IndexOf("ContainerFailed");
            int paid = screen.IndexOf("TextState: 提现成功");
            // Each state must be present and in order: newest (in review) first, then failed, then
            // paid.
            Assert.True(inReview >= 0 && inReview < failed && failed < paid, screen);
            Assert.Contains("TextAmout: 1<color=white><size=36>元</size></color>", Lines);
            Assert.DoesNotContain("failedReasonDialog", Lines);
            // Tapping the failed row opens its reason dialog, and the dismiss closes it again.
            Run("tap ContainerFailed");
            Assert.Contains("failedReasonDialog", Lines);
            Run("tap WithdrawHistoryPageUIForm.DismissReasonDialog");
            Assert.DoesNotContain("failedReasonDialog", Lines);
        }

        [Fact]
        public void InvitePage_ShowsAndCopiesTheCode_AndShares()
        {
            GUIUtility.systemCopyBuffer = "";
            StartAsGuest();
            OpenUserCenter();
            Run("tap UserCenterPageUIForm.OnInviteBtnClickEvent", "wait 0.1");

            Run("tap InvitePageUIForm.CopyCode");
            // The invite page loads its data from myInviteInfo. A fresh guest has invited no one.
            Assert.True(ServerSaw("/user/myInviteInfo"));
            Assert.StartsWith("F", GUIUtility.systemCopyBuffer);
            Assert.Contains("myCode: " + GUIUtility.systemCopyBuffer, Lines);
            Assert.Contains("invitePeopleAmount: 0", Lines);
            Assert.Contains("text: 复制成功", Lines);

            Run("tap InvitePageUIForm.Invite");
            Assert.Contains("shareDialog", Lines);
            // Sharing through WeChat closes the share dialog.
            Run("tap InvitePageUIForm.ShareWithWeChat", "wait 0.1");
            Assert.DoesNotContain("shareDialog", Lines);
        }

        /// <summary>A friend who entered the code shows in the inviter's details, below level 5 with the warning.</summary>
        [Fact]
        public void InviteDetails_ListsTheFriendWhoEnteredTheCode()
        {
            string code = InviterCopiesCode();
            // The inviter's stored preferences are saved aside, so the inviter can come back after
            // the invitee's session.
            string inviter = Path.Combine(DataDir, "inviter.json");
            File.Copy(Path.Combine(DataDir, "playerprefs.json"), inviter);
            PlayerPrefs.DeleteAll();
            StartAsGuest();
            OpenUserCenter();
            // The invitee binds WeChat first. As the guest test shows, an unbound guest's code is
            // refused.
            Run("tap UserCenterPageUIForm.OnSettingBtnClickEvent", "wait 0.1", "tap SettingPageUIForm.OnBindAccountBtnClickEvent",
                "wait 0.1", "tap BindAccountPageUIForm.OnWeChatBtnClickEvent", "wait 0.1",
                "tap BindAccountPageUIForm.OnCloseBtnClickEvent", "tap SettingPageUIForm.OnCloseBtnClickEvent");
            SubmitInviteCode(code);
            Run("quit");

            // Overwriting the invitee's preferences with the inviter's makes the next Start log
            // back in as the inviter.
            File.Copy(inviter, Path.Combine(DataDir, "playerprefs.json"), true);
            Start();
            Run("wait 5");
            OpenUserCenter();
            Run("tap UserCenterPageUIForm.OnInviteBtnClickEvent", "wait 0.1", "tap InvitePageUIForm.OpenInviteDetailsPage", "wait 0.1");

            Assert.True(ServerSaw("/user/inviteUserList"));
            // The friend is listed under the bound WeChat nickname, not a guest name.
            Assert.Contains("TextName: 微信测试用户", Lines);
            Assert.Contains("TextState: 未到5级", Lines);
            Assert.Contains("ImgWarring", Lines);
            Assert.DoesNotContain("inviteHistoryEmptyView", Lines);
        }

        /// <summary>The platform's figures, and the ranking 10 a page: next, previous, and no page past the last.</summary>
        [Fact]
        public void BonusFish_ShowsTheFigures_AndPagesTheRanking()
        {
            StartAsGuest();

            Run("tap BonusFishBtn", "wait 0.1");
            Assert.True(ServerSaw("/user/getPlatformRevenue"));
            // At the start the ranking has five pages of ten, numbered from 1.
            Assert.Contains("textYesterdayIncome: 2.47<size=42>元</size>", Lines);
            Assert.Contains("texAdTotalIncome: 1280000", Lines);
            Assert.Contains("textCurrentPage: 1/5", Lines);
            Assert.Contains("TextNumber: 1", Lines);

            Run("tap BonusFishPageUIForm.setNextPage");
            Assert.Contains("textCurrentPage: 2/5", Lines);
            Assert.Contains("TextNumber: 11", Lines);
            // Works because Lines matches whole lines: "TextNumber: 11" is present, but a bare
            // "TextNumber: 1" must not be.
            Assert.DoesNotContain("TextNumber: 1", Lines);
            Assert.Equal(10, Lines.Count(l => l.StartsWith("TextNumber: ")));

            // Four more steps from page 2 reach 5/5, the last page, whose rows end at 50.
            Run("tap BonusFishPageUIForm.setNextPage", "tap BonusFishPageUIForm.setNextPage", "tap BonusFishPageUIForm.setNextPage",
                "tap BonusFishPageUIForm.setNextPage");
            Assert.Contains("textCurrentPage: 5/5", Lines);
            Assert.Contains("TextNumber: 50", Lines);
            Run("tap BonusFishPageUIForm.setPrePage");
            Assert.Contains("textCurrentPage: 4/5", Lines);
            // Going back one page shows page 4, whose rows start at 31.
            Assert.Contains("TextNumber: 31", Lines);
        }

        /// <summary>A ranking of more than fifty players: a page past five shows its ten rows, and the last page
        /// numbers its row by the real rank.</summary>
        [Fact]
        public void BonusFish_RankingPastFiftyPlayers_ShowsAndNumbersThePagesPastFive()
        {
            StartAsGuest();
            for (int i = 0; i < 60; i++)
            {
                // Direct guest logins with empty callbacks add players on the server without
                // changing what the app shows. The wait below lets the replies come in.
                ApiRepository.Instance.GuestLogin(s => { }, (c, m) => { });
            }
            Run("wait 1");

            Run("tap BonusFishBtn", "wait 0.1");
            // Five steps from page 1 reach page 6.
            Run("tap BonusFishPageUIForm.setNextPage", "tap BonusFishPageUIForm.setNextPage", "tap BonusFishPageUIForm.setNextPage",
                "tap BonusFishPageUIForm.setNextPage", "tap BonusFishPageUIForm.setNextPage");
            Assert.Contains("textCurrentPage: 6/7", Lines);
            Assert.Equal(10, Lines.Count(l => l.StartsWith("TextNumber: ")));
            Assert.Contains("TextNumber: 51", Lines);

            Run("tap BonusFishPageUIForm.setNextPage");
            Assert.Contains("textCurrentPage: 7/7", Lines);
            // The last page holds only the one row past 60, numbered 61.
            Assert.Equal(new[] { "TextNumber: 61" }, Lines.Where(l => l.StartsWith("TextNumber: ")).ToArray());
        }
    }
}
