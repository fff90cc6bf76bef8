// Stand-in for DOTween's public enums and callback delegate (DG.Tweening).
namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Ease types, named and ordered as in DOTween. Only some have a formula here (see EaseManager);
    /// the rest behave like OutQuad, DOTween's default ease.</summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash,
        INTERNAL_Zero
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>Shortest route, never beyond 360°.</summary>
        Fast,
        /// <summary>Goes to the exact end value, turning beyond 360° if needed.</summary>
        FastBeyond360
    }

    public enum AxisConstraint
    {
        X = 2,
        Y = 4,
        Z = 8
    }
}

namespace DG.Tweening.Core.Enums
{
    /// <summary>Update goes through the tween as time passes (fires OnStart, step and sequence callbacks);
    /// Goto jumps to a position (used when completing a tween).</summary>
    internal enum UpdateMode
    {
        Update,
        Goto
    }

    internal enum SpecialStartupMode
    {
        None,
        SetPunch,
        SetShake
    }
}
