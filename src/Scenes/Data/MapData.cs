/*
 * Editor-created asset holding the maximum x and y extents of the movable area, with defaults of
 * 8.5 and 15.
 */
using UnityEngine;

namespace Scenes.Data
{
    [CreateAssetMenu(fileName = "地图数据", menuName = "Create MapData")]
    public class MapData : ScriptableObject
    {
        [Header("可移动的最大x范围")]
        public float panelXMax = 8.5f;
            
        [Header("可移动的最大y范围")]
        public float panelYMax = 15f;

    }

}
