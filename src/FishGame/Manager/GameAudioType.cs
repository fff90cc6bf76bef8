using UnityEngine;

namespace FishGame.Manager
{
    /// <summary>
    /// Each member finds its clip through the StringValue attribute, not through its own name. A
    /// clip that is renamed or moved must be updated in the attribute.
    /// </summary>
    public enum GameAudioType
    {
        /// <summary>
        /// 产金币音效
        /// </summary>
        [Utils.StringValue("Sounds/产金币音效")]
        ProduceCoin,

        /// <summary>
        /// 合成音效
        /// </summary>
        [Utils.StringValue("Sounds/合成音效")]
        CombineFish,

        /// <summary>
        /// 回收音效
        /// </summary>
        [Utils.StringValue("Sounds/回收音效")]
        RecoveryFish,

        /// <summary>
        /// 奖励金币音效
        /// </summary>
        [Utils.StringValue("Sounds/奖励金币音效")]
        RewardCoin,

        /// <summary>
        /// 奖励钻石音效
        /// </summary>
        [Utils.StringValue("Sounds/奖励钻石音效")]
        RewardDiamond,

        /// <summary>
        /// 弹窗音效
        /// </summary>
        [Utils.StringValue("Sounds/弹窗音效")]
        Dialog,

        /// <summary>
        /// 购买音效
        /// </summary>
        [Utils.StringValue("Sounds/购买音效")]
        BuyFish
    }
}
