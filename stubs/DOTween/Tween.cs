// Stand-in for DOTween's Tween and Tweener (DG.Tweening): position, loops, completion and callbacks of one tween.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

namespace DG.Tweening.Core
{
    /// <summary>Anything a Sequence can hold: a tween or a callback, placed at a time position.</summary>
    public abstract class ABSSequentiable
    {
        internal float sequencedPosition;
        internal float sequencedEndPosition;
        internal TweenCallback onStart;
    }
}

namespace DG.Tweening
{
    /// <summary>Either a Tweener or a Sequence.</summary>
    public abstract class Tween : ABSSequentiable
    {
        public float timeScale = 1;
        public object id;
        public object target;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        // Settings, fixed once the tween has been updated the first time (creationLocked).
        internal bool autoKill = true;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal bool isRelative;
        internal Ease easeType = Ease.OutQuad;
        internal SpecialStartupMode specialStartupMode;

        // State.
        internal bool active = true;
        internal bool isSequenced;
        internal bool creationLocked;
        internal bool startupDone;
        internal bool playedOnce;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal float elapsedDelay;
        internal bool delayComplete = true;
        internal float position;
        internal int completedLoops;

        internal bool hasLoops
        {
            get { return loops == -1 || loops > 1; }
        }

        // Reads the start values; false when the target is gone (the tween is then killed).
        internal abstract bool Startup();

        // Applies the values for the current position; true when the tween must be killed.
        internal abstract bool ApplyTween(float prevPosition, int prevCompletedLoops, int newCompletedSteps,
            bool useInversePosition, UpdateMode updateMode);

        // A tween whose target was destroyed (Unity's == null) is killed.
        internal virtual bool IsTargetDestroyed()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        /// <summary>Places the tween at a position inside a loop, then fires its callbacks in DOTween's
        /// order: OnStart (first time, when updating), OnUpdate, OnStepComplete, OnComplete.
        /// Returns true when the tween must be killed (completed with autoKill, or failed).</summary>
        internal bool DoGoto(float toPosition, int toCompletedLoops, UpdateMode updateMode)
        {
            if (!startupDone && !Startup()) return true;
            if (!playedOnce && updateMode == UpdateMode.Update)
            {
                playedOnce = true;
                if (onStart != null)
                {
                    Fire(onStart);
                    if (!active) return true;
                }
            }

            float prevPosition = position;
            int prevCompletedLoops = completedLoops;
            completedLoops = toCompletedLoops;
            bool wasComplete = isComplete;
            if (loops != -1) isComplete = completedLoops == loops;
            int newCompletedSteps = 0;
            if (updateMode == UpdateMode.Update)
            {
                if (completedLoops > prevCompletedLoops) newCompletedSteps = completedLoops - prevCompletedLoops;
            }
            else if (this is Sequence)
            {
                newCompletedSteps = Math.Abs(prevCompletedLoops - toCompletedLoops);
            }

            // Position 0 after a finished loop is shown as the loop's end.
            position = toPosition;
            if (position > duration) position = duration;
            else if (position <= 0) position = completedLoops > 0 || isComplete ? duration : 0;
            if (isPlaying) isPlaying = !isComplete;

            bool useInversePosition = hasLoops && loopType == LoopType.Yoyo
                && (position < duration ? completedLoops % 2 != 0 : completedLoops % 2 == 0);
            if (ApplyTween(prevPosition, prevCompletedLoops, newCompletedSteps, useInversePosition, updateMode))
                return true;

            if (onUpdate != null) Fire(onUpdate);
            if (newCompletedSteps > 0 && updateMode == UpdateMode.Update && onStepComplete != null)
            {
                for (int i = 0; i < newCompletedSteps; i++)
                {
                    Fire(onStepComplete);
                    if (!active) break;
                }
            }
            if (isComplete && !wasComplete && onComplete != null) Fire(onComplete);

            return autoKill && isComplete;
        }

        /// <summary>Jumps to a time position (loops included), without playing. Used by Sequences on their
        /// nested tweens.</summary>
        internal bool Goto(float to, UpdateMode updateMode)
        {
            isPlaying = false;
            delayComplete = true;
            elapsedDelay = delay;
            int toCompletedLoops;
            float toPosition;
            if (duration <= 0)
            {
                toCompletedLoops = loops == -1 ? 1 : loops;
                toPosition = 0;
            }
            else
            {
                toCompletedLoops = (int)Math.Floor(to / duration);
                toPosition = to % duration;
                if (loops != -1 && toCompletedLoops >= loops)
                {
                    toCompletedLoops = loops;
                    toPosition = duration;
                }
                else if (toPosition >= duration) toPosition = 0;
            }
            return DoGoto(toPosition, toCompletedLoops, updateMode);
        }

        // DOTween's safe mode: an error inside a callback is logged and the tweens go on.
        internal static void Fire(TweenCallback callback)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("DOTween: an error inside a tween callback was taken care of ► " + e);
            }
        }
    }

    /// <summary>A tween that animates one value (see TweenerCore).</summary>
    public abstract class Tweener : Tween
    {
    }
}
