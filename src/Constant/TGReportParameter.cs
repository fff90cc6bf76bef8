namespace Constant
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order. New channels belong at the end,
    /// because inserting one shifts the number of every later member.
    /// </summary>
    public enum RewardChannel
    {
        Sign,
        /// <summary>
        /// 每日任务
        /// </summary>
        DailyTask,
        GameTask,
        Upgrade,
        /// <summary>
        /// 钱箱
        /// </summary>
        ActiveBox,
        /// <summary>
        /// 钻石冒泡
        /// </summary>
        DiamondsBubble,
        /// <summary>
        /// 鱼池飞鱼
        /// </summary>
        FlyFish,
        /// <summary>
        /// 离线
        /// </summary>
        OfflineReward,
        /// <summary>
        /// 挂机
        /// </summary>
        OnlineReward,
        /// <summary>
        /// 投资房
        /// </summary>
        InverstmentReward,
        /// <summary>
        /// 游戏任务的鱼币奖励：GameTask 领取后按它刷新主页的鱼币（awardType 1）
        /// </summary>
        Coin,
    }

    /// <summary>
    /// Values are implicit, counting from 0, so add new acquisition methods at the end to keep
    /// existing numbers unchanged.
    /// </summary>
    public enum FishAddType
    {
        /// <summary>
        /// 通过商店购买
        /// </summary>
        StoreCoinsBuy,
        /// <summary>
        /// 通过商店去购买
        /// </summary>
        StoreDiamondsBuy,
        /// <summary>
        /// 快速增加
        /// </summary>
        FastAdd,
        /// <summary>
        /// 加速
        /// </summary>
        AdAdd,
        /// <summary>
        /// 飞鱼
        /// </summary>
        FlyFishAdd,
        /// <summary>
        /// 免费增加
        /// </summary>
        FreeAdd,
    }
}
