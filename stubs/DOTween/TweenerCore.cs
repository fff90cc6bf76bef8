// Stand-in for DOTween's TweenerCore, getter/setter delegates and DOTweenComponent (DG.Tweening.Core).
using System;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A Tweener of a value of type T1, kept as T2 (start, end and change), with the options of its
    /// plugin. The start value is read from the getter when the tween starts (after any delay).</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> tweenPlugin;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter,
            T2 endValue, float duration)
        {
            tweenPlugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool Startup()
        {
            startupDone = true;
            try
            {
                if (specialStartupMode != SpecialStartupMode.None) tweenPlugin.SpecialStartup(this);
                startValue = tweenPlugin.ConvertToStartValue(this, getter());
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: tween startup failed (missing target or property), the tween will now be killed ► "
                                 + e.Message);
                return false;
            }
            if (isRelative) tweenPlugin.SetRelativeEndValue(this);
            tweenPlugin.SetChangeValue(this);
            return true;
        }

        internal override bool ApplyTween(float prevPosition, int prevCompletedLoops, int newCompletedSteps,
            bool useInversePosition, UpdateMode updateMode)
        {
            float updatePosition = useInversePosition ? duration - position : position;
            try
            {
                tweenPlugin.EvaluateAndApply(this, updatePosition);
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: target or field is missing/null, the tween will now be killed ► " + e.Message);
                return true;
            }
            return false;
        }
    }

    /// <summary>The hidden object DOTween makes on first use; each frame it advances every live tween by the
    /// game time.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        private bool isQuitting;

        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        // As in DOTween, losing this object clears every tween (firing OnKill unless the game is quitting).
        private void OnDestroy()
        {
            if (DOTween.instance != this) return;
            DOTween.instance = null;
            DOTween.Clear(!isQuitting);
        }

        private void OnApplicationQuit()
        {
            isQuitting = true;
        }
    }
}
