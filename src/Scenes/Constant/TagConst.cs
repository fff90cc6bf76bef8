/*
 * Tag names shared by scripts. FoodFish passes playerTag to FindWithTag to locate the player, and
 * each value must match a tag defined in the project.
 */
namespace Scenes.Constant
{
    /// <summary>
    /// Tag常量表项
    /// </summary>
    public class TagConst
    {
        /// <summary>
        /// 玩家
        /// </summary>
        public const string playerTag = "Player";
        
        public const string foodFishTag = "FoodFish";
        
        public const string enemyFishTag = "EnemyFish";
        
        public const string eatFishAwardCoin = "EatFishAwardCoin";
        
        public const string eatFishAwardDiamond = "EatFishAwardDiamond";

    }
}
