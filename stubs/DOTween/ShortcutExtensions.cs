// Stand-in for DOTween's DO* shortcut extensions (ShortcutExtensions and the UI/Sprite modules).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>The DO* methods on engine objects that the game's scripts call. Each tween's target is the
    /// object itself, so DOTween.Kill(obj) / obj.DOKill() find it.</summary>
    public static class ShortcutExtensions
    {
        #region Camera

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Camera target, Color endValue, float duration)
        {
            return DOTween.To(() => target.backgroundColor, x => target.backgroundColor = x, endValue, duration)
                .SetTarget(target);
        }

        #endregion

        #region Transform

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue,
            float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t =
                DOTween.To(() => target.position, x => target.position = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue,
            float duration, bool snapping = false)
        {
            return Axis(target, () => target.position, x => target.position = x, endValue, duration,
                AxisConstraint.X, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue,
            float duration, bool snapping = false)
        {
            return Axis(target, () => target.position, x => target.position = x, endValue, duration,
                AxisConstraint.Y, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target,
            Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t =
                DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target,
            float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.localPosition, x => target.localPosition = x, endValue, duration,
                AxisConstraint.X, snapping);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target,
            float endValue, float duration, bool snapping = false)
        {
            return Axis(target, () => target.localPosition, x => target.localPosition = x, endValue, duration,
                AxisConstraint.Y, snapping);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target,
            Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.ToRotation(() => target.rotation, x => target.rotation = x, endValue, duration, mode)
                .SetTarget(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target,
            Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.ToRotation(() => target.localRotation, x => target.localRotation = x, endValue,
                duration, mode).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue,
            float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration)
                .SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue,
            float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue,
            float duration)
        {
            return Axis(target, () => target.localScale, x => target.localScale = x, endValue, duration,
                AxisConstraint.X, false);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue,
            float duration)
        {
            return Axis(target, () => target.localScale, x => target.localScale = x, endValue, duration,
                AxisConstraint.Y, false);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleZ(this Transform target, float endValue,
            float duration)
        {
            return Axis(target, () => target.localScale, x => target.localScale = x, endValue, duration,
                AxisConstraint.Z, false);
        }

        /// <summary>Punches localPosition towards punch and back to where it started.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1, bool snapping = false)
        {
            // DOTween's DOPunchPosition, DOPunchRotation and DOShakePosition return null without
            // making a tween when duration is 0 or less. These stubs make the tween anyway.
            TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t = DOTween.Punch(() => target.localPosition,
                x => target.localPosition = x, punch, duration, vibrato, elasticity);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        /// <summary>Punches the local rotation (euler angles) towards punch and back.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10,
            float elasticity = 1)
        {
            return DOTween.Punch(() => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x),
                punch, duration, vibrato, elasticity).SetTarget(target);
        }

        /// <summary>Shakes localPosition around where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength,
            int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t = DOTween.Shake(() => target.localPosition,
                x => target.localPosition = x, duration, strength, vibrato, randomness, fadeOut);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        private static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Transform target, DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axis, bool snapping)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = DOTween.ToAxis(getter, setter, endValue, duration, axis);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        #endregion

        #region UI (DOTweenModuleUI)

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue,
            float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue,
            float duration)
        {
            return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue,
            float duration)
        {
            if (endValue > 1) endValue = 1;
            else if (endValue < 0) endValue = 0;
            return DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration)
                .SetTarget(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider target, float endValue,
            float duration, bool snapping = false)
        {
            TweenerCore<float, float, FloatOptions> t =
                DOTween.To(() => target.value, x => target.value = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return t.SetTarget(target);
        }

        #endregion

        #region SpriteRenderer (DOTweenModuleSprite)

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue,
            float duration)
        {
            return DOTween.ToAlpha(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        #endregion

        #region Tween

        /// <summary>Tweens the timeScale of a tween.</summary>
        public static Tweener DOTimeScale(this Tween target, float endValue, float duration)
        {
            return DOTween.To(() => target.timeScale, x => target.timeScale = x, endValue, duration).SetTarget(target);
        }

        #endregion

        /// <summary>Kills the live tweens whose target or id is this component (completing them first if
        /// complete is true); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
