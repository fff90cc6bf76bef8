// Stand-in for the ByteDance.Union (Pangle) ad SDK's entry: every load succeeds on the next frame.
using System.Collections.Generic;
using Sdk;

namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }
    }

    /// <summary>
    /// Each load answers through the listener's load callback on the next frame, never through OnError.
    /// </summary>
    public sealed class AdNative
    {
        public void LoadSplashAd(AdSlot adSlot, ISplashAdListener listener)
        {
            SdkCallbacks.Post(() => listener.OnSplashAdLoad(new SplashAd()));
        }

        public void LoadInteractionAd(AdSlot adSlot, IInteractionAdListener listener)
        {
            SdkCallbacks.Post(() => listener.OnInteractionAdLoad(new InteractionAd()));
        }

        public void LoadBannerAd(AdSlot adSlot, IBannerAdListener listener)
        {
            SdkCallbacks.Post(() => listener.OnBannerAdLoad(new BannerAd()));
        }

        /// <summary>
        /// There is no Android side, so the raw list passed with the ad is null.
        /// </summary>
        public void LoadNativeAd(AdSlot adSlot, INativeAdListener listener)
        {
            SdkCallbacks.Post(() => listener.OnNativeAdLoad(null, new NativeAd()));
        }

        public void LoadNativeExpressAd(AdSlot adSlot, IExpressAdListener listener)
        {
            SdkCallbacks.Post(() =>
            {
                var ads = new List<ExpressAd>();
                for (var i = 0; i < adSlot.AdCount; i++)
                {
                    ads.Add(new ExpressAd(adSlot));
                }
                listener.OnExpressAdLoad(ads);
            });
        }

        public void LoadFeedAd(AdSlot adSlot, IFeedAdListener listener)
        {
            SdkCallbacks.Post(() =>
            {
                var ads = new List<FeedAd>();
                for (var i = 0; i < adSlot.AdCount; i++)
                {
                    ads.Add(new FeedAd());
                }
                listener.OnFeedAdLoad(ads);
            });
        }

        public void LoadDrawFeedAd(AdSlot adSlot, IDrawFeedAdListener listener)
        {
            SdkCallbacks.Post(() =>
            {
                var ads = new List<DrawFeedAd>();
                for (var i = 0; i < adSlot.AdCount; i++)
                {
                    ads.Add(new DrawFeedAd());
                }
                listener.OnDrawFeedAdLoad(ads);
            });
        }

        /// <summary>
        /// Reports the ad loaded, then its video cached.
        /// </summary>
        public void LoadRewardVideoAd(AdSlot adSlot, IRewardVideoAdListener listener)
        {
            SdkCallbacks.Post(() =>
            {
                listener.OnRewardVideoAdLoad(new RewardVideoAd(adSlot));
                listener.OnRewardVideoCached();
            });
        }
    }
}
