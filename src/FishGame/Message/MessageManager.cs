/*
 * Wraps each UI notification in a KeyValuesUpdate and hands it to MessageCenter, which calls the
 * handlers registered for that message type at once, inside the Send call. Each public method
 * fixes one MessageType and its payload shape: a RefreshMainPageCurrencyMsg, a string, a bool or
 * null. Receivers cast the payload from Values to that shape.
 */
using SUIFW;

namespace FishGame.Message
{
    /// <summary>
    /// 消息发送：每个 Send 方法把一条 MessageType 消息连同它的数据交给 MessageCenter，
    /// 由各页面用 ReceiveMessage 接收。
    /// </summary>
    public static class MessageManager
    {
        /// <summary>
        /// 坑位宝箱奖励，数据为 Dictionary&lt;string, int&gt; {KeyAwardType, KeyAwardAmount}，由调用方直接发送。
        /// </summary>
        public const string PitBoxReward = MessageType.PitBoxReward;

        /// <summary>
        /// 刷新主页货币：awardType 1 为鱼币（主页加上 awardAmount），2 为钻石（主页向服务器重新查询，isAnim 决定是否播放动画）。
        /// </summary>
        public static void SendRefreshMainPageCurrencyMsg(int awardType, double awardAmount, bool isAnim = true)
        {
            // A new payload object is built on each call, so a handler that keeps it will not see
            // later sends change it.
            RefreshMainPageCurrencyMsg msg = new RefreshMainPageCurrencyMsg
            {
                awardType = awardType,
                awardAmount = awardAmount,
                isAnim = isAnim
            };
            Send(MessageType.RefreshMainPageCurrency, msg);
        }

        /// <summary>
        /// 刷新个人中心和钱包页的货币
        /// </summary>
        public static void SendRefreshUserCenterPageCurrencyMsg()
        {
            // The payload is null, so receivers of this type must not read Values.
            Send(MessageType.RefreshUserCenterPageCurrency, null);
        }

        /// <summary>
        /// 更新主页头像，数据为头像地址
        /// </summary>
        public static void SendUpdateMainPageAvatar(string avatarUrl)
        {
            Send(MessageType.RefreshMainPageAvatar, avatarUrl);
        }

        /// <summary>
        /// 解锁新鱼弹窗是否正在显示
        /// </summary>
        public static void SendIsUpgradeDialogShowing(bool isShowing)
        {
            // The bool is boxed into Values, and receivers cast it back to bool.
            Send(MessageType.IsUnLockNewFishDialogShowing, isShowing);
        }

        /// <summary>
        /// 播放升级特效
        /// </summary>
        public static void SendShowingUpdateTexiao()
        {
            Send(MessageType.ShowingUpdateTexiao, null);
        }

        /// <summary>
        /// 自动合成特效：false 为有弹窗打开（关闭特效），true 为弹窗关闭（可以打开特效）
        /// </summary>
        public static void SendShowingAutoCombineTexiao(bool isShowing)
        {
            Send(MessageType.ShowingAutoCombineTexiao, isShowing);
        }

        /// <summary>
        /// 刷新提现额度和绑定状态
        /// </summary>
        public static void SendRefreshWithdrawLimit()
        {
            Send(MessageType.RefreshWithdrawLimit, null);
        }

        /// <summary>
        /// 检查任务红点
        /// </summary>
        public static void SendCheckTaskState()
        {
            Send(MessageType.CheckTaskState, null);
        }

        /// <summary>
        /// 检查签到红点
        /// </summary>
        public static void SendCheckSignState()
        {
            Send(MessageType.CheckSignState, null);
        }

        /// <summary>
        /// 打开吃鱼小游戏
        /// </summary>
        public static void SendOpenEatFishGame()
        {
            Send(MessageType.OpenEatFishGame, null);
        }

        /// <summary>
        /// KeyValuesUpdate keeps only the payload and does not store the type string, so a handler
        /// shared by several types cannot tell them apart from kv.
        /// </summary>
        private static void Send(string messageType, object values)
        {
            // If no form has registered for messageType yet, the message is dropped and nothing is
            // queued for later listeners.
            MessageCenter.SendMessage(messageType, new KeyValuesUpdate(messageType, values));
        }
    }
}
