namespace FishGame.Message
{
    /// <summary>
    /// RefreshMainPageCurrency 消息的数据，由 MessageManager.SendRefreshMainPageCurrencyMsg 创建。
    /// </summary>
    public class RefreshMainPageCurrencyMsg
    {
        /// <summary>
        /// 1 鱼币，2 钻石
        /// </summary>
        public int awardType;

        /// <summary>
        /// 鱼币数量；钻石由主页向服务器重新查询，不读这个值
        /// </summary>
        public double awardAmount;

        /// <summary>
        /// 钻石刷新时是否播放动画
        /// </summary>
        public bool isAnim;
    }
}
