/*
 * Message-name constants shared by senders and receivers of in-game notifications, such as
 * rewards, currency and avatar refreshes, and task and sign checks. Every value is spelled exactly
 * like its constant's name.
 */
namespace FishGame.Message
{
    public static class MessageType
    {
        public const string FlyFishReward = "FlyFishReward";
        public const string PitBoxReward = "PitBoxReward";
        public const string RefreshMainPageCurrency = "RefreshMainPageCurrency";
        public const string RefreshUserCenterPageCurrency = "RefreshUserCenterPageCurrency";
        public const string RefreshMainPageAvatar = "RefreshMainPageAvatar";
        public const string IsUnLockNewFishDialogShowing = "IsUnLockNewFishDialogShowing";
        public const string ShowingUpdateTexiao = "ShowingUpdateTexiao";
        public const string ShowingAutoCombineTexiao = "ShowingAutoCombineTexiao";
        public const string RefreshWithdrawLimit = "RefreshWithdrawLimit";
        public const string CheckTaskState = "CheckTaskState";
        public const string CheckSignState = "CheckSignState";
        public const string OpenEatFishGame = "OpenEatFishGame";

        /// <summary>
        /// A paired pair of keys, one to show and one to dismiss; the values match the constant
        /// names exactly.
        /// </summary>
        public const string ShowXAD = "ShowXAD";
        public const string DismissXAD = "DismissXAD";
    }
}
