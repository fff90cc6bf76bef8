/*
 * Enemy tuning asset created from the Create EnemyData menu. The initialisers only set defaults
 * for newly created assets.
 */
using UnityEngine;

namespace Scenes.Data
{
    [CreateAssetMenu(fileName = "敌人数据", menuName = "Create EnemyData")]
    public class EnemyData : ScriptableObject
    {
        [Header("敌人移动速度")]
        public float speed = 4f;
            
        [Header("敌人攻击范围")]
        public float attackRange = 6f;
            
        [Header("大小")]
        public float scaleValue = 0.7f;

    }

}
