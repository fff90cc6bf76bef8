/*
 * Tuning asset for food fish. FoodFish picks its random turn rate, in degrees per second, between
 * rotateDegreeMin and rotateDegreeMax.
 */
using UnityEngine;

namespace Scenes.Data
{
    [CreateAssetMenu(fileName = "食物数据", menuName = "Create FoodFishData")]
    public class FoodFishData : ScriptableObject
    {
        [Header("食物移动速度")]
        public float speed = 3f;
            
        [Header("食物检测逃离的范围")]
        public float safeRange = 5f;
            
        [Header("鱼转向的范围最小值")]
        public float rotateDegreeMin = -150f;
            
        [Header("鱼转向的范围最大值")]
        public float rotateDegreeMax = 150f;

    }

}
