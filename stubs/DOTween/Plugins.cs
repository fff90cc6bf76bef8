// Stand-in for DOTween's value plugins, their options and eases (DG.Tweening.Plugins.*, Core.Easing).
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
    }

    public struct FloatOptions : IPlugOptions
    {
        public bool snapping;
    }

    public struct VectorOptions : IPlugOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
    }

    public struct ColorOptions : IPlugOptions
    {
        public bool alphaOnly;
    }

    public struct QuaternionOptions : IPlugOptions
    {
        public RotateMode rotateMode;
    }

    /// <summary>
    /// Unlike DOTween's Vector3ArrayOptions, this has no axis constraint, so punches and shakes
    /// here always write all three axes.
    /// </summary>
    public struct Vector3ArrayOptions : IPlugOptions
    {
        public bool snapping;
        internal float[] durations;
    }
}

namespace DG.Tweening.Plugins.Core
{
    /// <summary>Reads the start value, works out the change and writes the value for a position.</summary>
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct, IPlugOptions
    {
        /// <summary>
        /// DOTween's plugins also have Reset, SetFrom and speed-based duration members, and this
        /// stub's plugins have none of them.
        /// </summary>
        internal virtual void SpecialStartup(TweenerCore<T1, T2, TPlugOptions> t)
        {
        }

        internal abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);

        internal abstract void SetRelativeEndValue(TweenerCore<T1, T2, TPlugOptions> t);

        internal abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);

        internal abstract void EvaluateAndApply(TweenerCore<T1, T2, TPlugOptions> t, float elapsed);

        // Loops already done, for LoopType.Incremental (each loop starts where the previous one ended).
        internal static int IncrementalLoops(Tween t)
        {
            // Counts only this tween's own loops, whereas DOTween also adds the incremental loops
            // of a parent Sequence.
            if (t.loopType != LoopType.Incremental) return 0;
            return t.isComplete ? t.completedLoops - 1 : t.completedLoops;
        }

        internal static float EaseAt(Tween t, float elapsed)
        {
            return EaseManager.Evaluate(t.easeType, elapsed, t.duration);
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    /// <summary>DOTween's path data. Path tweens are not used by the game; the type is here because a script
    /// imports this namespace.</summary>
    public class Path
    {
    }
}

namespace DG.Tweening.Plugins
{
    internal sealed class FloatPlugin : DG.Tweening.Plugins.Core.ABSTweenPlugin<float, float, FloatOptions>
    {
        internal static readonly FloatPlugin Instance = new FloatPlugin();

        internal override float ConvertToStartValue(TweenerCore<float, float, FloatOptions> t, float value)
        {
            return value;
        }

        internal override void SetRelativeEndValue(TweenerCore<float, float, FloatOptions> t)
        {
            t.endValue += t.startValue;
        }

        internal override void SetChangeValue(TweenerCore<float, float, FloatOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }

        internal override void EvaluateAndApply(TweenerCore<float, float, FloatOptions> t, float elapsed)
        {
            float start = t.startValue + t.changeValue * IncrementalLoops(t);
            float v = start + t.changeValue * EaseAt(t, elapsed);
            t.setter(t.plugOptions.snapping ? (float)Math.Round(v) : v);
        }
    }

    internal sealed class Vector3Plugin : DG.Tweening.Plugins.Core.ABSTweenPlugin<Vector3, Vector3, VectorOptions>
    {
        internal static readonly Vector3Plugin Instance = new Vector3Plugin();

        internal override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, VectorOptions> t, Vector3 value)
        {
            return value;
        }

        internal override void SetRelativeEndValue(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            t.endValue = t.startValue + t.endValue;
        }

        // With an axis constraint only that axis changes; the others keep whatever the target has.
        internal override void SetChangeValue(TweenerCore<Vector3, Vector3, VectorOptions> t)
        {
            Vector3 d = t.endValue - t.startValue;
            switch (t.plugOptions.axisConstraint)
            {
                case AxisConstraint.X:
                    t.changeValue = new Vector3(d.x, 0, 0);
                    break;
                case AxisConstraint.Y:
                    t.changeValue = new Vector3(0, d.y, 0);
                    break;
                case AxisConstraint.Z:
                    t.changeValue = new Vector3(0, 0, d.z);
                    break;
                // The default value 0 is DOTween's AxisConstraint.None, which this stub's enum
                // does not name; as in DOTween, all three axes change.
                default:
                    t.changeValue = d;
                    break;
            }
        }

        internal override void EvaluateAndApply(TweenerCore<Vector3, Vector3, VectorOptions> t, float elapsed)
        {
            Vector3 start = t.startValue + t.changeValue * IncrementalLoops(t);
            float e = EaseAt(t, elapsed);
            bool snap = t.plugOptions.snapping;
            switch (t.plugOptions.axisConstraint)
            {
                case AxisConstraint.X:
                {
                    Vector3 v = t.getter();
                    v.x = Snap(start.x + t.changeValue.x * e, snap);
                    t.setter(v);
                    break;
                }
                case AxisConstraint.Y:
                {
                    Vector3 v = t.getter();
                    v.y = Snap(start.y + t.changeValue.y * e, snap);
                    t.setter(v);
                    break;
                }
                case AxisConstraint.Z:
                {
                    Vector3 v = t.getter();
                    v.z = Snap(start.z + t.changeValue.z * e, snap);
                    t.setter(v);
                    break;
                }
                default:
                    t.setter(new Vector3(Snap(start.x + t.changeValue.x * e, snap),
                        Snap(start.y + t.changeValue.y * e, snap),
                        Snap(start.z + t.changeValue.z * e, snap)));
                    break;
            }
        }

        internal static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }
    }

    internal sealed class ColorPlugin : DG.Tweening.Plugins.Core.ABSTweenPlugin<Color, Color, ColorOptions>
    {
        internal static readonly ColorPlugin Instance = new ColorPlugin();

        internal override Color ConvertToStartValue(TweenerCore<Color, Color, ColorOptions> t, Color value)
        {
            return value;
        }

        internal override void SetRelativeEndValue(TweenerCore<Color, Color, ColorOptions> t)
        {
            t.endValue = t.startValue + t.endValue;
        }

        internal override void SetChangeValue(TweenerCore<Color, Color, ColorOptions> t)
        {
            t.changeValue = t.endValue - t.startValue;
        }

        // alphaOnly (fades) changes only the alpha and keeps the target's current rgb.
        internal override void EvaluateAndApply(TweenerCore<Color, Color, ColorOptions> t, float elapsed)
        {
            Color start = t.startValue + t.changeValue * IncrementalLoops(t);
            float e = EaseAt(t, elapsed);
            if (t.plugOptions.alphaOnly)
            {
                Color c = t.getter();
                c.a = start.a + t.changeValue.a * e;
                t.setter(c);
            }
            else
            {
                t.setter(new Color(start.r + t.changeValue.r * e, start.g + t.changeValue.g * e,
                    start.b + t.changeValue.b * e, start.a + t.changeValue.a * e));
            }
        }
    }

    /// <summary>Rotations are tweened as euler angles. Fast takes the shortest way (at most 180° an axis);
    /// FastBeyond360 goes to the exact angles given.</summary>
    internal sealed class QuaternionPlugin : DG.Tweening.Plugins.Core.ABSTweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        internal static readonly QuaternionPlugin Instance = new QuaternionPlugin();

        internal override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value)
        {
            return value.eulerAngles;
        }

        internal override void SetRelativeEndValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            t.endValue = t.startValue + t.endValue;
        }

        internal override void SetChangeValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            if (t.plugOptions.rotateMode != RotateMode.Fast || t.isRelative)
            {
                t.changeValue = t.endValue - t.startValue;
                return;
            }
            Vector3 end = t.endValue;
            if (end.x > 360) end.x %= 360;
            if (end.y > 360) end.y %= 360;
            if (end.z > 360) end.z %= 360;
            Vector3 change = end - t.startValue;
            change.x = Shortest(change.x);
            change.y = Shortest(change.y);
            change.z = Shortest(change.z);
            t.changeValue = change;
        }

        private static float Shortest(float change)
        {
            float abs = change > 0 ? change : -change;
            if (abs > 180) return change > 0 ? -(360 - abs) : 360 - abs;
            return change;
        }

        /// <summary>
        /// This uses plain euler angles only, whereas DOTween's plugin also applies the
        /// WorldAxisAdd and LocalAxisAdd modes, which this stub's RotateMode lacks.
        /// </summary>
        internal override void EvaluateAndApply(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float elapsed)
        {
            Vector3 v = t.startValue + t.changeValue * IncrementalLoops(t);
            v += t.changeValue * EaseAt(t, elapsed);
            t.setter(Quaternion.Euler(v));
        }
    }

    /// <summary>Goes through a list of points, one segment after the other, each with its own duration and
    /// the tween's ease (punches and shakes).</summary>
    internal sealed class Vector3ArrayPlugin
        : DG.Tweening.Plugins.Core.ABSTweenPlugin<Vector3, Vector3[], Vector3ArrayOptions>
    {
        internal static readonly Vector3ArrayPlugin Instance = new Vector3ArrayPlugin();

        // Punch and shake points are offsets from where the target is when the tween starts.
        internal override void SpecialStartup(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t)
        {
            Vector3 startupValue = t.getter();
            t.isRelative = false;
            t.easeType = t.specialStartupMode == DG.Tweening.Core.Enums.SpecialStartupMode.SetShake
                ? DG.Tweening.Ease.Linear
                : DG.Tweening.Ease.OutQuad;
            for (int i = 0; i < t.endValue.Length; i++) t.endValue[i] = t.endValue[i] + startupValue;
        }

        internal override Vector3[] ConvertToStartValue(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t, Vector3 value)
        {
            Vector3[] starts = new Vector3[t.endValue.Length];
            for (int i = 0; i < starts.Length; i++) starts[i] = i == 0 ? value : t.endValue[i - 1];
            return starts;
        }

        // Punches and shakes are never relative: their startup turns it off.
        internal override void SetRelativeEndValue(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t)
        {
        }

        internal override void SetChangeValue(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t)
        {
            t.changeValue = new Vector3[t.endValue.Length];
            for (int i = 0; i < t.endValue.Length; i++) t.changeValue[i] = t.endValue[i] - t.startValue[i];
        }

        internal override void EvaluateAndApply(TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t, float elapsed)
        {
            float[] durations = t.plugOptions.durations;
            int index = durations.Length - 1;
            float segmentStart = 0;
            for (int i = 0; i < durations.Length; i++)
            {
                if (elapsed <= segmentStart + durations[i] || i == durations.Length - 1)
                {
                    index = i;
                    break;
                }
                segmentStart += durations[i];
            }
            float segmentDuration = durations[index];
            float e = EaseManager.Evaluate(t.easeType, elapsed - segmentStart, segmentDuration);
            Vector3 v = t.startValue[index] + t.changeValue[index] * e;
            bool snap = t.plugOptions.snapping;
            t.setter(new Vector3(Vector3Plugin.Snap(v.x, snap), Vector3Plugin.Snap(v.y, snap), Vector3Plugin.Snap(v.z, snap)));
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    /// <summary>The eases the game uses, with Robert Penner's formulas as in DOTween. Returns the eased
    /// fraction (0..1) for a time inside a duration; a zero duration is already at the end. Eases without a
    /// formula here behave like OutQuad, DOTween's default.</summary>
    internal static class EaseManager
    {
        /// <summary>
        /// Unlike DOTween's Evaluate, this takes no overshoot, period or custom ease curve.
        /// </summary>
        internal static float Evaluate(Ease ease, float time, float duration)
        {
            if (duration <= 0) return 1;
            float t = time / duration;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutSine:
                    return (float)Math.Sin(t * (Math.PI / 2));
                case Ease.InQuart:
                    return t * t * t * t;
                case Ease.InOutQuart:
                    t *= 2;
                    if (t < 1) return 0.5f * t * t * t * t;
                    t -= 2;
                    return -0.5f * (t * t * t * t - 2);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.INTERNAL_Zero:
                    return 1;
                default:
                    return -t * (t - 2);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
