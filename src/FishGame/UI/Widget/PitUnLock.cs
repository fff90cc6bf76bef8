/*
 * Runs a DOTween sequence on the lock transform: a half-second wobble about the z axis, then a
 * 0.3-second shrink to zero, then the callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace FishGame.UI.Widget
{
    /// <summary>
    /// 坑位解锁动画：挂在坑位的锁图片上，锁晃动后缩小消失，然后回调。
    /// </summary>
    public class PitUnLock : MonoBehaviour
    {
        public void StartUnLockAnim(Action onAnimEnd)
        {
            // Killing tweens and resetting scale and rotation drops any unfinished earlier run, so
            // each run starts upright at full size.
            transform.DOKill();
            transform.localScale = Vector3.one;
            transform.localRotation = Quaternion.identity;

            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOPunchRotation(new Vector3(0f, 0f, 20f), 0.5f, 10, 1f));
            sequence.Append(transform.DOScale(0f, 0.3f));
            sequence.OnComplete(() =>
            {
                onAnimEnd?.Invoke();
                // 锁图片由回调隐藏，恢复大小以便下次显示
                transform.localScale = Vector3.one;
            });
        }
    }
}
