using UnityEngine;

namespace UI
{
    /// <summary>
    /// “回收”区域的标记：鱼拖出鱼池后落在带此组件的碰撞体上即被回收（见 FishMoveCombine.DoRecoveryFish）。
    /// </summary>
    public class RecoveryFish : MonoBehaviour
    {
    }
}
