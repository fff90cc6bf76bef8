using UnityEngine;
using UnityEngine.UI;

public enum UniWebViewToolbarPosition
{
    Top = 0,
    Bottom
}

public enum UniWebViewTransitionEdge
{
    None = 0,
    Top,
    Left,
    Bottom,
    Right
}

/// <summary>
/// The interaction content inset adjustment behavior in the view.
/// </summary>
/// <remarks>
/// Sync with the `UIScrollViewContentInsetAdjustmentBehavior` in iOS.
/// </remarks>
public enum UniWebViewContentInsetAdjustmentBehavior
{
    /// <summary>
    /// Automatic adjustment
    /// </summary>
    Automatic = default,
    /// <summary>
    /// Automatic is 0, so these are 1, 2 and 3, and the order must stay in step with iOS.
    /// </summary>
    ScrollableAxes,
    Never,
    Always
}
