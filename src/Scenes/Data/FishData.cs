/*
 * Asset listing settings per fish level. exp is stored as a string, so readers must parse it.
 */
using System;
using UnityEngine;

namespace Scenes.Data
{
    [CreateAssetMenu(fileName = "鱼配置数据", menuName = "Create GameConfig")]
    public class FishData : ScriptableObject
    {
        public EachFishData[] fishData;
    }

    [Serializable]
    public class EachFishData
    {
        public int level;
        public string exp;
        public float speed;
    }

}
