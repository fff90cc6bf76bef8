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
    }
}
