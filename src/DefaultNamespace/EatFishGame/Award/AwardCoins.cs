using Scenes.Utils;
using UnityEngine;

namespace DefaultNamespace.EatFishGame.Award
{
    /// <summary>
    /// 地图上的金币奖励浮空体（tag EatFishAwardCoin）。The player fish picks it up in
    /// PlayerInfo.OnTriggerEnter2D and adds GetAwardAmount to the round's coins.
    /// </summary>
    public class AwardCoins : MonoBehaviour
    {
        /// <summary>
        /// 每一级奖励的金币数
        /// </summary>
        private const double CoinsPerLevel = 100;

        private int level;

        /// <summary>
        /// 按玩家等级初始化奖励
        /// </summary>
        /// <param name="level">生成奖励时玩家的等级</param>
        public void InitWithLevel(int level)
        {
            this.level = level;
            // Grows with the level like the fish do: 0.596 at level 3, 2.1 at level 50.
            var scaleValue = ValueUtils.GetAwardScaleWithLevel(level);
            transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
        }

        /// <summary>
        /// 获取奖励的金币数：level 3 gives 300, level 49 gives 4900.
        /// </summary>
        public double GetAwardAmount()
        {
            return level * CoinsPerLevel;
        }
    }
}
