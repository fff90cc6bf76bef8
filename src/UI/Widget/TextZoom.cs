/*
 * Pops the object's scale on each zoom call.
 */
using DG.Tweening;
using UnityEngine;

namespace UI.Widget
{
    /// <summary>
    /// 数字变化时的缩放提示：放大到 1.2 倍再缩回原大小。
    /// </summary>
    public class TextZoom : MonoBehaviour
    {
        public void zoom()
        {
            // 连续调用时先停掉上一次，从原大小重新开始，避免越放越大
            transform.DOKill();
            transform.localScale = Vector3.one;
            // Two Yoyo loops go 0.1 s up to 1.2, then 0.1 s back to 1.
            transform.DOScale(1.2f, 0.1f).SetLoops(2, LoopType.Yoyo);
        }
    }
}
