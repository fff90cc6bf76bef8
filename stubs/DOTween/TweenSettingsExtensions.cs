// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions (DG.Tweening): settings, callbacks, play/kill.
namespace DG.Tweening
{
    /// <summary>Chained settings and callbacks. As in DOTween, settings are ignored once the tween has started
    /// updating.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Kill the tween when it completes (the default).</summary>
        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return SetAutoKill(t, true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.id = objectId;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.target = target;
            return t;
        }

        /// <summary>-1 loops forever; 0 means 1.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            return SetLoops(t, loops, t == null ? LoopType.Restart : t.loopType);
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            if (loops < -1) loops = -1;
            else if (loops == 0) loops = 1;
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.easeType = ease;
            return t;
        }

        /// <summary>Waits before starting. On a Sequence the wait is put in front of its contents, so it comes
        /// again on each loop, as in DOTween.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            Sequence s = t as Sequence;
            if (s != null)
            {
                s.DoPrependInterval(delay);
            }
            else
            {
                t.delay = delay;
                t.delayComplete = delay <= 0;
            }
            return t;
        }

        /// <summary>The end value is added to the start value.</summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            return SetRelative(t, true);
        }

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t == null || !t.active || t.creationLocked) return t;
            t.isRelative = isRelative;
            return t;
        }

        /// <summary>Called the first time the tween plays, after any delay.</summary>
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onUpdate = action;
            return t;
        }

        /// <summary>Called at the end of each loop.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onStepComplete = action;
            return t;
        }

        /// <summary>Called when the whole tween (all loops) completes.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.onKill = action;
            return t;
        }

        #region Sequences

        /// <summary>Adds a tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (!CanAdd(s, t)) return s;
            s.DoInsert(t, s.duration);
            return s;
        }

        /// <summary>Adds a tween at the same position as the last one appended, joined or inserted.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            if (!CanAdd(s, t)) return s;
            s.DoInsert(t, s.lastTweenInsertTime);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s == null || !s.active || s.creationLocked) return s;
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s == null || !s.active || s.creationLocked || callback == null) return s;
            s.DoInsertCallback(callback, s.duration);
            return s;
        }

        private static bool CanAdd(Sequence s, Tween t)
        {
            if (s == null || !s.active || s.creationLocked) return false;
            if (t == null || !t.active || t.isSequenced)
            {
                UnityEngine.Debug.LogWarning("DOTween: the tween you want to add to a Sequence is inactive or already nested");
                return false;
            }
            return true;
        }

        #endregion
    }

    public static class TweenExtensions
    {
        /// <summary>Resumes a paused tween (unless it is complete).</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.isSequenced) return t;
            if (!t.isPlaying && !t.isComplete) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.isSequenced) return t;
            t.isPlaying = false;
            return t;
        }

        /// <summary>Kills the tween, completing it first if complete is true. OnKill is called.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) DOTween.Complete(t);
            DOTween.Despawn(t);
        }
    }
}
