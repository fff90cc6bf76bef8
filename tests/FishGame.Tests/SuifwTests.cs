using System.Linq;
using FishGame.Message;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// SUIFW's rules, through the forms the game opens by name from the main scene: show modes, one
    /// instance a form, and messages that reach only the forms registered for them.
    /// </summary>
    public class SuifwTests : PlayerTest
    {
        private int Count(string path)
        {
            return Server.Requests.Count(r => r.Path == path);
        }

        /// <summary>The loaded forms of this name under the Canvas, shown or hidden.</summary>
        private static int Loaded(string form)
        {
            return GameObject.Find("Canvas").transform.Cast<Transform>().Count(t => t.name == form);
        }

        private bool Showing(string form)
        {
            return Screen.Contains("\n  " + form + "\n");
        }

        /// <summary>
        /// Normal forms (user centre, settings) show beside each other and close alone; the withdraw page
        /// (HideOther) hides them while it is open and shows them again when it closes.
        /// </summary>
        [Fact]
        public void ShowModes_NormalFormsShowTogether_HideOtherHidesThemUntilItCloses()
        {
            StartAsGuest();
            Run("tap AvatarBtn", "wait 1", "tap UserCenterPageUIForm.OnSettingBtnClickEvent", "wait 1");
            Assert.True(Showing("UserCenterPageUIForm"));
            Assert.True(Showing("SettingPageUIForm"));

            Run("tap UserCenterPageUIForm.OnWithdrawBtnClickEvent", "wait 1");
            Assert.True(Showing("WithdrawPageUIForm"));
            Assert.False(Showing("UserCenterPageUIForm"));
            Assert.False(Showing("SettingPageUIForm"));

            Run("tap WithdrawPageUIForm.OnCloseBtnClickEvent", "wait 1");
            Assert.False(Showing("WithdrawPageUIForm"));
            Assert.True(Showing("UserCenterPageUIForm"));
            Assert.True(Showing("SettingPageUIForm"));

            Run("tap SettingPageUIForm.OnCloseBtnClickEvent", "wait 1");
            Assert.False(Showing("SettingPageUIForm"));
            Assert.True(Showing("UserCenterPageUIForm"));
        }

        /// <summary>A second tap on an open form's button, or opening it again after closing, reuses the one form.</summary>
        [Fact]
        public void ReopeningAForm_MakesNoSecondOne()
        {
            StartAsGuest();
            Run("tap AvatarBtn", "wait 1");
            int userInfo = Count("/user/userInfo");

            Run("tap AvatarBtn", "wait 1");
            Assert.Equal(1, Loaded("UserCenterPageUIForm"));
            Assert.Equal(userInfo, Count("/user/userInfo"));

            Run("tap UserCenterPageUIForm.OnBackBtnClickEvent", "wait 1", "tap AvatarBtn", "wait 1");
            Assert.Equal(1, Loaded("UserCenterPageUIForm"));
            Assert.True(Showing("UserCenterPageUIForm"));
            Assert.Equal(userInfo + 1, Count("/user/userInfo"));
        }

        /// <summary>
        /// A message reaches the forms registered for its type once each (settings registers again on
        /// every OnEnable), and not forms that listen for another type or were never opened.
        /// </summary>
        [Fact]
        public void Messages_ReachOnlyTheFormsRegisteredForThem()
        {
            StartAsGuest();
            Run("tap AvatarBtn", "wait 1", "tap UserCenterPageUIForm.OnSettingBtnClickEvent", "wait 1",
                "tap SettingPageUIForm.OnCloseBtnClickEvent", "wait 1", "tap UserCenterPageUIForm.OnSettingBtnClickEvent", "wait 1");
            int bindState = Count("/user/bindingState"), userInfo = Count("/user/userInfo");

            MessageManager.SendRefreshWithdrawLimit();
            Run("wait 0.1");
            Assert.Equal(bindState + 1, Count("/user/bindingState"));
            Assert.Equal(userInfo, Count("/user/userInfo"));
            Assert.False(ServerSaw("/withdraw/getWithdrawalLimit_v1"));

            MessageManager.SendRefreshUserCenterPageCurrencyMsg();
            Run("wait 0.1");
            Assert.Equal(userInfo + 1, Count("/user/userInfo"));
            Assert.Equal(bindState + 1, Count("/user/bindingState"));
            Assert.False(ServerSaw("/account/getWalletPage"));
        }
    }
}
