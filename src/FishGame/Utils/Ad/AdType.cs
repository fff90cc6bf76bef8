using CommonLibrary.Utils.CounterUtils;

namespace FishGame.Utils.Ad
{
    /// <summary>
    /// 广告位置，作为 CounterUtils.SendAdActionCounter 的 location，取 ActionADSceneId 的值。
    /// </summary>
    public enum AdType
    {
        /// <summary>
        /// 鱼店看广告免费领鱼
        /// </summary>
        FREE_FISH = CounterUtils.ActionADSceneId.store_buy_ad,
    }

    /// <summary>
    /// 广告行为，作为 CounterUtils.SendAdActionCounter 的 watched_ad，取 WatchedAdFlag 的值。
    /// </summary>
    public enum IMONITOR_ACTION_TYPE
    {
        /// <summary>
        /// 点了看广告
        /// </summary>
        SHOW_AD_ACCESS = CounterUtils.WatchedAdFlag.watched_ad_yes,
    }
}
