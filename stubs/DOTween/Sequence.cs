// Stand-in for DOTween's Sequence (DG.Tweening): a timeline of nested tweens, intervals and callbacks.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;

namespace DG.Tweening
{
    /// <summary>Holds tweens and callbacks at time positions and plays them as one tween. Nested tweens are
    /// taken out of DOTween's live list and driven by the sequence (their loops count once if infinite, their
    /// delay becomes an interval). Sequences have Ease.Linear unless SetEase is called.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> sequencedTweens = new List<Tween>();
        private List<ABSSequentiable> sequencedObjs = new List<ABSSequentiable>();
        internal float lastTweenInsertTime;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal void DoInsert(Tween t, float atPosition)
        {
            atPosition += t.delay;
            lastTweenInsertTime = atPosition;
            t.isSequenced = t.creationLocked = true;
            if (t.loops == -1) t.loops = 1;
            float fullTime = t.duration * t.loops;
            t.autoKill = false;
            t.delay = t.elapsedDelay = 0;
            t.delayComplete = true;
            t.sequencedPosition = atPosition;
            t.sequencedEndPosition = atPosition + fullTime;
            if (t.sequencedEndPosition > duration) duration = t.sequencedEndPosition;
            sequencedObjs.Add(t);
            sequencedTweens.Add(t);
        }

        internal void DoInsertCallback(TweenCallback callback, float atPosition)
        {
            SequenceCallback c = new SequenceCallback();
            c.sequencedPosition = c.sequencedEndPosition = atPosition;
            c.onStart = callback;
            sequencedObjs.Add(c);
            if (duration < atPosition) duration = atPosition;
        }

        internal void DoPrependInterval(float interval)
        {
            duration += interval;
            foreach (ABSSequentiable s in sequencedObjs)
            {
                s.sequencedPosition += interval;
                s.sequencedEndPosition += interval;
            }
        }

        internal override bool IsTargetDestroyed()
        {
            if (base.IsTargetDestroyed()) return true;
            foreach (Tween t in sequencedTweens)
            {
                if (t.IsTargetDestroyed()) return true;
            }
            return false;
        }

        internal override bool Startup()
        {
            // An empty sequence without callbacks is killed, as in DOTween.
            if (sequencedObjs.Count == 0 && onComplete == null && onKill == null && onStart == null
                && onStepComplete == null && onUpdate == null) return false;
            startupDone = true;
            sequencedObjs = sequencedObjs.OrderBy(s => s.sequencedPosition).ToList();
            return true;
        }

        internal override bool ApplyTween(float prevPosition, int prevCompletedLoops, int newCompletedSteps,
            bool useInversePosition, UpdateMode updateMode)
        {
            float prevPos = prevPosition;
            float newPos = position;
            if (easeType != Ease.Linear)
            {
                prevPos = duration * EaseManager.Evaluate(easeType, prevPos, duration);
                newPos = duration * EaseManager.Evaluate(easeType, newPos, duration);
            }

            float from, to = 0;
            bool prevPosIsInverse = loopType == LoopType.Yoyo
                && (prevPos < duration ? prevCompletedLoops % 2 != 0 : prevCompletedLoops % 2 == 0);
            if (newCompletedSteps > 0)
            {
                if (updateMode == UpdateMode.Update)
                {
                    // Finish every loop passed since the last update.
                    int expectedCompletedLoops = completedLoops;
                    float expectedPosition = position;
                    from = prevPos;
                    for (int cycle = 0; cycle < newCompletedSteps; cycle++)
                    {
                        if (cycle > 0) from = to;
                        else if (prevPosIsInverse) from = duration - from;
                        to = prevPosIsInverse ? 0 : duration;
                        if (ApplyInternalCycle(from, to, updateMode, useInversePosition, prevPosIsInverse)) return true;
                        if (loopType == LoopType.Yoyo) prevPosIsInverse = !prevPosIsInverse;
                    }
                    // A callback moved or killed the sequence.
                    if (expectedCompletedLoops != completedLoops || expectedPosition != position) return !active;
                }
                else
                {
                    if (loopType == LoopType.Yoyo && newCompletedSteps % 2 != 0)
                    {
                        prevPosIsInverse = !prevPosIsInverse;
                        prevPos = duration - prevPos;
                    }
                    newCompletedSteps = 0;
                }
            }
            if (newCompletedSteps == 1 && isComplete) return false;
            if (newCompletedSteps > 0 && !isComplete)
            {
                from = useInversePosition ? duration : 0;
                // A Restart loop puts every nested tween back to its start.
                if (loopType == LoopType.Restart && to > 0) ApplyInternalCycle(duration, 0, UpdateMode.Goto, false, false);
            }
            else from = useInversePosition ? duration - prevPos : prevPos;
            return ApplyInternalCycle(from, useInversePosition ? duration - newPos : newPos, updateMode,
                useInversePosition, prevPosIsInverse);
        }

        // Moves the nested tweens between two positions of one loop, firing the callbacks passed on the way
        // (forwards only when the loop plays forwards, backwards only on the way back of a Yoyo).
        private bool ApplyInternalCycle(float fromPos, float toPos, UpdateMode updateMode, bool useInverse,
            bool prevPosIsInverse)
        {
            if (toPos < fromPos)
            {
                for (int i = sequencedObjs.Count - 1; i >= 0; i--)
                {
                    if (!active) return true;
                    ABSSequentiable s = sequencedObjs[i];
                    if (s.sequencedEndPosition < toPos || s.sequencedPosition > fromPos) continue;
                    Tween t = s as Tween;
                    if (t == null)
                    {
                        if (updateMode == UpdateMode.Update && prevPosIsInverse) Fire(s.onStart);
                        continue;
                    }
                    if (!t.startupDone) continue;
                    float gotoPos = toPos - s.sequencedPosition;
                    if (gotoPos < 0) gotoPos = 0;
                    // A nested tween whose Goto returns true (its startup failed or it was killed)
                    // ends this update here and makes the whole sequence be killed. DOTween by
                    // default (nestedTweenFailureBehaviour TryToPreserveSequence) does that only
                    // when the failed tween is the sequence's sole content and no callback is set;
                    // otherwise it goes on with the other nested tweens.
                    if (t.Goto(gotoPos, updateMode)) return true;
                }
            }
            else
            {
                for (int i = 0; i < sequencedObjs.Count; i++)
                {
                    if (!active) return true;
                    ABSSequentiable s = sequencedObjs[i];
                    if (s.sequencedPosition > toPos || s.sequencedEndPosition < fromPos) continue;
                    Tween t = s as Tween;
                    if (t == null)
                    {
                        if (updateMode == UpdateMode.Update && !useInverse && !prevPosIsInverse) Fire(s.onStart);
                        continue;
                    }
                    float gotoPos = toPos - s.sequencedPosition;
                    if (gotoPos < 0) gotoPos = 0;
                    // On the forward pass too, a failed nested tween kills the whole sequence,
                    // unlike DOTween's default.
                    if (t.Goto(gotoPos, updateMode)) return true;
                }
            }
            return false;
        }
    }

    internal sealed class SequenceCallback : ABSSequentiable
    {
    }
}
