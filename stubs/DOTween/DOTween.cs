// Stand-in for DOTween's static DOTween class (DG.Tweening): tween creation, live tweens, update, Kill.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        // Live tweens in creation order. Killed and sequenced ones are dropped at the end of the next update.
        private static readonly List<Tween> activeTweens = new List<Tween>();
        internal static DOTweenComponent instance;

        // Makes the hidden "[DOTween]" object that drives the tweens, once (again if it was destroyed).
        private static void InitCheck()
        {
            if (instance != null) return;
            GameObject go = new GameObject("[DOTween]");
            instance = go.AddComponent<DOTweenComponent>();
            Object.DontDestroyOnLoad(go);
        }

        private static T AddActiveTween<T>(T t) where T : Tween
        {
            InitCheck();
            activeTweens.Add(t);
            return t;
        }

        #region Creation

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter,
            float endValue, float duration)
        {
            return AddActiveTween(new TweenerCore<float, float, FloatOptions>(FloatPlugin.Instance, getter, setter,
                endValue, duration));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return AddActiveTween(new TweenerCore<Vector3, Vector3, VectorOptions>(Vector3Plugin.Instance, getter,
                setter, endValue, duration));
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter,
            Color endValue, float duration)
        {
            return AddActiveTween(new TweenerCore<Color, Color, ColorOptions>(ColorPlugin.Instance, getter, setter,
                endValue, duration));
        }

        /// <summary>Tweens one axis of a Vector3; the other axes keep the target's current values.</summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> ToAxis(DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, float endValue, float duration, AxisConstraint axisConstraint = AxisConstraint.X)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t =
                To(getter, setter, new Vector3(endValue, endValue, endValue), duration);
            t.plugOptions.axisConstraint = axisConstraint;
            return t;
        }

        /// <summary>Tweens only the alpha of a colour.</summary>
        public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter,
            float endValue, float duration)
        {
            TweenerCore<Color, Color, ColorOptions> t = To(getter, setter, new Color(0, 0, 0, endValue), duration);
            t.plugOptions.alphaOnly = true;
            return t;
        }

        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> ToRotation(DOGetter<Quaternion> getter,
            DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> t = AddActiveTween(
                new TweenerCore<Quaternion, Vector3, QuaternionOptions>(QuaternionPlugin.Instance, getter, setter,
                    endValue, duration));
            t.plugOptions.rotateMode = mode;
            return t;
        }

        /// <summary>Punches a Vector3 towards a direction and back, like on an elastic: vibrato*duration
        /// segments of shrinking size, the later ones longer.</summary>
        public static TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> Punch(DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1)
        {
            if (elasticity > 1) elasticity = 1;
            else if (elasticity < 0) elasticity = 0;
            float strength = direction.magnitude;
            int segments = (int)(vibrato * duration);
            if (segments < 2) segments = 2;
            float decay = strength / segments;
            float[] durations = SegmentDurations(duration, segments, true);
            Vector3[] points = new Vector3[segments];
            for (int i = 0; i < segments; i++)
            {
                if (i < segments - 1)
                {
                    if (i == 0) points[i] = direction;
                    else if (i % 2 != 0) points[i] = -Vector3.ClampMagnitude(direction, strength * elasticity);
                    else points[i] = Vector3.ClampMagnitude(direction, strength);
                    strength -= decay;
                }
                else points[i] = Vector3.zero;
            }
            return ToArray(getter, setter, points, durations, SpecialStartupMode.SetPunch);
        }

        /// <summary>Shakes a Vector3 within the given strength on each axis, in random directions (from
        /// UnityEngine.Random), fading out over the duration if fadeOut.</summary>
        public static TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> Shake(DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, float duration, Vector3 strength, int vibrato = 10, float randomness = 90,
            bool fadeOut = true)
        {
            float magnitude = strength.magnitude;
            int segments = (int)(vibrato * duration);
            if (segments < 2) segments = 2;
            float decay = magnitude / segments;
            float[] durations = SegmentDurations(duration, segments, fadeOut);
            float angle = Random.Range(0f, 360f);
            Vector3[] points = new Vector3[segments];
            for (int i = 0; i < segments; i++)
            {
                if (i < segments - 1)
                {
                    if (i > 0) angle = angle - 180 + Random.Range(-randomness, randomness);
                    Quaternion tilt = Quaternion.AngleAxis(Random.Range(-randomness, randomness), Vector3.up);
                    float radians = angle * Mathf.Deg2Rad;
                    Vector3 p = tilt * new Vector3(magnitude * Mathf.Cos(radians), magnitude * Mathf.Sin(radians), 0);
                    p.x = Vector3.ClampMagnitude(p, strength.x).x;
                    p.y = Vector3.ClampMagnitude(p, strength.y).y;
                    p.z = Vector3.ClampMagnitude(p, strength.z).z;
                    points[i] = p;
                    if (fadeOut) magnitude -= decay;
                    strength = Vector3.ClampMagnitude(strength, magnitude);
                }
                else points[i] = Vector3.zero;
            }
            return ToArray(getter, setter, points, durations, SpecialStartupMode.SetShake);
        }

        // Segment i lasts in proportion to i+1 when growing (so the wobble slows down), else all alike;
        // together they fill the duration.
        private static float[] SegmentDurations(float duration, int segments, bool growing)
        {
            float[] durations = new float[segments];
            float sum = 0;
            for (int i = 0; i < segments; i++)
            {
                durations[i] = growing ? duration * (i + 1) / segments : duration / segments;
                sum += durations[i];
            }
            for (int i = 0; i < segments; i++) durations[i] *= duration / sum;
            return durations;
        }

        private static TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> ToArray(DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, Vector3[] points, float[] durations, SpecialStartupMode mode)
        {
            float total = 0;
            foreach (float d in durations) total += d;
            TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> t = AddActiveTween(
                new TweenerCore<Vector3, Vector3[], Vector3ArrayOptions>(Vector3ArrayPlugin.Instance, getter, setter,
                    points, total));
            t.plugOptions.durations = durations;
            t.specialStartupMode = mode;
            return t;
        }

        /// <summary>Returns a new empty Sequence, playing from the next update.</summary>
        public static Sequence Sequence()
        {
            return AddActiveTween(new Sequence());
        }

        #endregion

        #region Kill

        /// <summary>Kills the live tweens whose id or target is the given object (newest first), completing
        /// them first if complete is true. Tweens nested in a Sequence are not live tweens and are not found.
        /// Returns how many were killed.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int killed = 0;
            for (int i = activeTweens.Count - 1; i >= 0; i--)
            {
                Tween t = activeTweens[i];
                if (!t.active || t.isSequenced) continue;
                if (!Matches(targetOrId, t.id) && !Matches(targetOrId, t.target)) continue;
                if (complete) Complete(t);
                Despawn(t);
                killed++;
            }
            return killed;
        }

        // Engine objects match only themselves (a destroyed one too); other ids by Equals, as strings do.
        private static bool Matches(object a, object b)
        {
            if (b == null) return false;
            if (a is Object || b is Object) return ReferenceEquals(a, b);
            return a.Equals(b);
        }

        /// <summary>Goes to the end (firing OnComplete) unless the tween loops forever or is already complete.</summary>
        internal static void Complete(Tween t)
        {
            if (t.loops == -1 || t.isComplete || !t.active) return;
            t.DoGoto(t.duration, t.loops, UpdateMode.Goto);
            t.isPlaying = false;
        }

        /// <summary>Kills a tween once: it stops and fires OnKill, then the OnKill of its nested tweens.</summary>
        internal static void Despawn(Tween t)
        {
            if (!t.active) return;
            t.active = false;
            t.isPlaying = false;
            if (t.onKill != null) Tween.Fire(t.onKill);
            Sequence s = t as Sequence;
            if (s == null) return;
            foreach (Tween nested in s.sequencedTweens) Despawn(nested);
        }

        // Kills every tween, live or nested, and forgets them.
        internal static void Clear(bool fireOnKill)
        {
            foreach (Tween t in activeTweens.ToArray())
            {
                if (t.isSequenced) continue;
                if (fireOnKill) Despawn(t);
                else t.active = false;
            }
            activeTweens.Clear();
        }

        #endregion

        #region Update

        /// <summary>Advances every live tween by deltaTime (times its timeScale). Tweens made during this
        /// update start on the next one.</summary>
        internal static void Update(float deltaTime)
        {
            int count = activeTweens.Count;
            for (int i = 0; i < count && i < activeTweens.Count; i++)
            {
                Tween t = activeTweens[i];
                if (!t.active || t.isSequenced) continue;
                if (t.IsTargetDestroyed())
                {
                    Despawn(t);
                    continue;
                }
                if (!t.isPlaying) continue;
                t.creationLocked = true;
                float tDeltaTime = deltaTime * t.timeScale;
                if (tDeltaTime <= 0) continue;
                if (!t.delayComplete)
                {
                    float elapsed = t.elapsedDelay + tDeltaTime;
                    if (elapsed <= t.delay)
                    {
                        t.elapsedDelay = elapsed;
                        continue;
                    }
                    t.elapsedDelay = t.delay;
                    t.delayComplete = true;
                    tDeltaTime = elapsed - t.delay;
                }
                if (!t.startupDone && !t.Startup())
                {
                    Despawn(t);
                    continue;
                }

                float toPosition = t.position;
                bool wasEndPosition = toPosition >= t.duration;
                int toCompletedLoops = t.completedLoops;
                if (t.duration <= 0)
                {
                    toPosition = 0;
                    toCompletedLoops = t.loops == -1 ? t.completedLoops + 1 : t.loops;
                }
                else
                {
                    toPosition += tDeltaTime;
                    while (toPosition >= t.duration && (t.loops == -1 || toCompletedLoops < t.loops))
                    {
                        toPosition -= t.duration;
                        toCompletedLoops++;
                    }
                    if (wasEndPosition) toCompletedLoops--;
                    if (t.loops != -1 && toCompletedLoops >= t.loops) toPosition = t.duration;
                }
                if (t.DoGoto(toPosition, toCompletedLoops, UpdateMode.Update)) Despawn(t);
            }
            activeTweens.RemoveAll(t => !t.active || t.isSequenced);
        }

        #endregion
    }
}
