/*
 * Collects the names of UI forms as string constants, and each value is the same text as its
 * constant's name. Renaming a constant in code does not change its value, so any lookup that
 * matches forms by string still uses the old text unless the string is edited as well. Keep each
 * value identical to the form it names.
 */
using UnityEngine;

namespace Constant
{
    /// <summary>
    /// Constant常量
    /// </summary>
    public class ProConst
    {
        public const string MainPageUIForm = "MainPageUIForm";
        public const string UserCenterPageUIForm = "UserCenterPageUIForm";
        public const string WithdrawPageUIForm = "WithdrawPageUIForm";
        public const string WithdrawHistoryPageUIForm = "WithdrawHistoryPageUIForm";
        public const string WalletPageUIForm = "WalletPageUIForm";
        public const string InvitePageUIForm = "InvitePageUIForm";
        public const string InviteDetailsPageUIForm = "InviteDetailsPageUIForm";
        public const string SettingPageUIForm = "SettingPageUIForm";
        public const string BindAccountPageUIForm = "BindAccountPageUIForm";
        public const string LuckDrawPageUIForm = "LuckDrawPageUIForm";
        public const string QAPageUIForm = "QAPageUIForm";
        public const string BindPhoneAndAliPayPageUIForm = "BindPhoneAndAliPayPageUIForm";
        public const string BonusFishPageUIForm = "BonusFishPageUIForm";

        public const string WithdrawPageIOSUIForm = "WithdrawPageIOSUIForm";
        public const string LoadingView = "LoadingView";
        public const string LoveStarDialogUIForm = "LoveStarDialogUIForm";


    }
}
