using Scenes.Utils;
using UnityEngine;

namespace DefaultNamespace.EatFishGame.Award
{
    /// <summary>
    /// 地图上的钻石奖励浮空体（tag EatFishAwardDiamond）。The player fish picks it up in
    /// PlayerInfo.OnTriggerEnter2D and adds GetAwardAmount to the round's diamonds.
    /// </summary>
    public class AwardDiamond : MonoBehaviour
    {
        private int level;

        /// <summary>
        /// 按玩家等级初始化奖励
        /// </summary>
        /// <param name="level">生成奖励时玩家的等级</param>
        public void InitWithLevel(int level)
        {
            this.level = level;
            var scaleValue = ValueUtils.GetAwardScaleWithLevel(level);
            transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
        }

        /// <summary>
        /// 获取奖励的钻石数：one more every ten levels, so levels 4 to 9 give 1 and level 49 gives 5.
        /// </summary>
        public int GetAwardAmount()
        {
            return level / 10 + 1;
        }
    }
}
