/*
 * Keeps at most one looping rotation punch on the object.
 */
using DG.Tweening;
using UnityEngine;

namespace UI.Widget
{
    /// <summary>
    /// 循环晃动（和 Punch 的旋转晃动相同），用来提示可领取；KillShake 停止并摆正。
    /// </summary>
    public class Shake : MonoBehaviour
    {
        private Tween _shakeTween;

        public void StartShake()
        {
            KillShake();
            // Tilts up to 5° around z, with 1 s per round and vibrato 5, repeating without end.
            _shakeTween = transform.DOPunchRotation(new Vector3(0f, 0f, 5f), 1f, 5, 1f).SetLoops(-1);
        }

        public void KillShake()
        {
            if (_shakeTween != null)
            {
                _shakeTween.Kill();
                _shakeTween = null;
            }

            // Killing mid-wobble leaves the object tilted, so the rotation is reset by hand.
            transform.localRotation = Quaternion.identity;
        }

        private void OnDestroy()
        {
            KillShake();
        }
    }
}
