/*
 * Provides level-based formulas for experience, award and fish sizes, camera size and swim speeds,
 * each a pure function of the level. EatFishGameManager uses it for the camera size.
 */
using System;

namespace Scenes.Utils
{
    public class ValueUtils
    {
        /// <summary>
        /// 根据等级获取等级对应的鱼吃到这种鱼所获得的经验值
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static double GetExpWithLevel(int level)
        {
            // Experience doubles with each level: level 1 gives 1 and level 4 gives 8.
            return Math.Pow(2, level - 1);
        }
        
        /// <summary>
        /// 根据等级获取升级该等级的鱼需要的食物鱼的条数
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private static int GetLevelUpNeedFishCount(int level)
        {
            // For example, level 3 needs 7 fish.
            return level + 4;
        }
        
        /// <summary>
        /// 根据等级获取该等级升级需要的经验值
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static double GetLevelUpNeedExp(int level)
        {
            // Needs (level + 4) fish worth one level less, e.g. level 3 needs 7 × 2 = 14 and level
            // 10 needs 14 × 256 = 3584.
            var count = GetLevelUpNeedFishCount(level);
            var exp = GetExpWithLevel(level - 1);
            return count * exp;
        }

        /// <summary>
        /// 根据等级获取奖励浮空体的大小
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static float GetAwardScaleWithLevel(int level)
        {
            // For example, level 10 gives 0.82.
            return 0.5f + level * 0.032f;
        }

        /// <summary>
        /// 根据等级获取相机的大小
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static float GetCameraScaleWithLevel(int level)
        {
            // Gives 5 at the starting level 3 and rises 0.425 per level, so level 50 gives 24.975.
            return 5 + (level - 3) * 0.425f;
        }

        /// <summary>
        /// 根据等级获取玩家鱼的大小
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static float GetFishScaleWithLevel(int level)
        {
            // Gives 0.2 at level 1 and about 2.096 at level 50.
            return 0.2f + (level - 1) * 0.0387f;
        }
        
        /// <summary>
        /// 根据等级获取食物鱼的大小
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static float GetFoodScaleWithLevel(int level)
        {
            // Food and enemy fish of a given level are the same size as a player fish of that
            // level.
            return GetFishScaleWithLevel(level);
        }
        
        /// <summary>
        /// 根据等级获取敌人鱼的大小
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static float GetEnemyScaleWithLevel(int level)
        {
            return GetFishScaleWithLevel(level);
        }

        /// <summary>
        ///  根据等级获取玩家鱼游动速度
        /// </summary>
        /// <param name="level">等级</param>
        /// <returns></returns>
        public static float GetFishSpeedWithLevel(int level)
        {
            // Gives 3 at level 3 and adds 0.255 per level.
            return 3 + (level - 3) * 0.255f;
        }
        
        /// <summary>
        ///  根据等级获取食物鱼游动速度
        /// </summary>
        /// <param name="level">等级</param>
        /// <returns></returns>
        public static float GetFoodSpeedWithLevel(int level)
        {
            // Gives 2 at level 1 and adds 0.245 per level.
            return 2 + (level - 1) * 0.245f;
        }
            
        /// <summary>
        ///  根据等级获取敌人鱼游动速度
        /// </summary>
        /// <param name="level">等级</param>
        /// <returns></returns>
        public static float GetEnemySpeedWithLevel(int level)
        {
            // Every band uses 2 plus a per-level step counted from level 4, and higher bands use a
            // smaller step. For example, level 9 gives 3.195, level 10 gives 3.314 and level 50
            // gives 10.28, while levels below 4 give less than 2.
            if (level < 10)
            {
                return 2 + (level - 4) * 0.239f;
            }

            if (10 <= level && level < 20)
            {
                return 2 + (level - 4) * 0.219f;
            }

            if (20 <= level && level < 30)
            {
                return 2 + (level - 4) * 0.209f;
            }
            
            if (30 <= level && level < 40)
            {
                return 2 + (level - 4) * 0.19f;
            }
            
            return 2 + (level - 4) * 0.18f;
        }
    }
}
