/*
 * Enums naming the kind of ad slot requested and whether an ad is laid out vertically or
 * horizontally.
 */
namespace ByteDance.Union
{
    public enum AdSlotType // AdSlotType
    {
        Banner = 0,
        InteractionAd = 1,
        Splash = 2,
        CachedSplash = 3,
        Feed = 4,
        RewardVideo = 5,
        FullScreenVideo = 6,
        DrawFeed = 7,
    }

    public enum AdOrientation
    {
        Vertical,
        Horizontal
    }
}
