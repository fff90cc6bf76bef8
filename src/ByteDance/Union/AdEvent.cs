/*
 * Callback contracts for an ad SDK bridge. Interaction listeners report clicks, shows, skips,
 * time-outs, dismissals or dislike choices on an ad already shown. The seven load listeners each
 * pair OnError(code, message) with one success callback that hands over the loaded ad or list of
 * ads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
    public interface ISplashAdInteractionListener
    {
        void OnAdClicked(int var2);

        void OnAdShow(int var2);

        void OnAdSkip();

        void OnAdTimeOver();
    }

    public interface IInteractionAdInteractionListener
    {
        void OnAdClicked();

        void OnAdShow();

        void OnAdDismiss();
    }

    public interface IDislikeInteractionListener
    {
        void OnSelected(int var1, string var2);

        void OnCancel();
    }

    public interface IBannerAdInteractionListener
    {
        void OnAdClicked(int var2);

        void OnAdShow(int var2);
    }
    public interface IDrawFeedAdListener
    {
        void OnError(int code, string message);
        void OnDrawFeedAdLoad(IList<DrawFeedAd> ads);
    }

    public interface IBannerAdListener
    {
        void OnError(int code, string message);

        void OnBannerAdLoad(BannerAd ad);
    }

    public interface INativeAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// Besides the wrapped NativeAd, this also passes a raw AndroidJavaObject, so implementers
        /// work directly with Unity's Android Java wrapper.
        /// </summary>
        void OnNativeAdLoad(AndroidJavaObject list, NativeAd ad);
    }

    public interface ISplashAdListener
    {
        void OnError(int code, string message);

        void OnSplashAdLoad(SplashAd ad);
    }

    public interface IInteractionAdListener
    {
        void OnError(int code, string message);

        void OnInteractionAdLoad(InteractionAd ad);
    }
    public interface IExpressAdListener
    {
        void OnError(int code, string message);

        /// <summary>
        /// Takes the concrete List type, unlike the draw-feed and feed listeners, which take IList.
        /// </summary>
        void OnExpressAdLoad(List<ExpressAd> ads);
    }
    public interface IFeedAdListener
    {
        void OnError(int code, string message);

        void OnFeedAdLoad(IList<FeedAd> ads);
    }
}
