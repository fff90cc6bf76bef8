// Stand-in for the ByteDance.Union (Pangle) loaded ads: a show reports on the next frames what a person watching
// it to the end would cause; a disposed ad reports nothing more.
using System;
using Sdk;

namespace ByteDance.Union
{
    internal static class AdInteraction
    {
        // The interaction type the show callbacks pass: 3, an ad that opens a landing page.
        internal const int LandingPage = 3;
    }

    /// <summary>
    /// Shows, then runs out its time.
    /// </summary>
    public sealed class SplashAd : IDisposable
    {
        private ISplashAdInteractionListener _listener;
        private bool _disposed;

        public void SetSplashInteractionListener(ISplashAdInteractionListener listener)
        {
            _listener = listener;
        }

        public void ShowSplashAd()
        {
            SdkCallbacks.Post(() =>
            {
                if (_disposed) return;
                _listener?.OnAdShow(AdInteraction.LandingPage);
                SdkCallbacks.Post(() =>
                {
                    if (!_disposed) _listener?.OnAdTimeOver();
                });
            });
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    /// <summary>
    /// Shows, then is dismissed.
    /// </summary>
    public sealed class InteractionAd : IDisposable
    {
        private IInteractionAdInteractionListener _listener;
        private bool _disposed;

        public void SetAdInteractionListener(IInteractionAdInteractionListener listener)
        {
            _listener = listener;
        }

        public void ShowInteractionAd()
        {
            SdkCallbacks.Post(() =>
            {
                if (_disposed) return;
                _listener?.OnAdShow();
                SdkCallbacks.Post(() =>
                {
                    if (!_disposed) _listener?.OnAdDismiss();
                });
            });
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    /// <summary>
    /// Shows and stays until disposed.
    /// </summary>
    public sealed class BannerAd : IDisposable
    {
        private IBannerAdInteractionListener _listener;
        private bool _disposed;

        public void SetBannerInteractionListener(IBannerAdInteractionListener listener)
        {
            _listener = listener;
        }

        // No one marks the ad as disliked here, so this listener is never called.
        public void SetDislikeCallback(IDislikeInteractionListener dislikeListener)
        {
        }

        public void ShowBannerAd()
        {
            SdkCallbacks.Post(() =>
            {
                if (!_disposed) _listener?.OnAdShow(AdInteraction.LandingPage);
            });
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    /// <summary>
    /// Shows and stays until disposed.
    /// </summary>
    public sealed class NativeAd : IDisposable
    {
        private IInteractionAdInteractionListener _listener;
        private bool _disposed;

        public void SetNativeAdInteractionListener(IInteractionAdInteractionListener listener)
        {
            _listener = listener;
        }

        public void ShowNativeAd(AdSlotType type, float x, float y)
        {
            SdkCallbacks.Post(() =>
            {
                if (!_disposed) _listener?.OnAdShow();
            });
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    /// <summary>
    /// Renders at the size the slot accepted, shows, and stays until disposed.
    /// </summary>
    public sealed class ExpressAd : IDisposable
    {
        private readonly AdSlot _slot;
        private IExpressAdInteractionListener _listener;
        private bool _disposed;

        internal ExpressAd(AdSlot slot)
        {
            _slot = slot;
        }

        public void SetExpressInteractionListener(IExpressAdInteractionListener listener)
        {
            _listener = listener;
        }

        // No one marks the ad as disliked here, so this listener is never called.
        public void SetDislikeCallback(IDislikeInteractionListener dislikeListener)
        {
        }

        public void ShowExpressAd(float x, float y)
        {
            SdkCallbacks.Post(() =>
            {
                if (_disposed) return;
                _listener?.OnAdViewRenderSucc(this, _slot.ExpressViewWidth, _slot.ExpressViewHeight);
                _listener?.OnAdShow(this);
            });
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }

    public sealed class FeedAd : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public sealed class DrawFeedAd : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Shows, then the video completes, the reward (name and amount from the slot) is verified and the ad closes.
    /// </summary>
    public sealed class RewardVideoAd : IDisposable
    {
        private readonly AdSlot _slot;
        private IRewardAdInteractionListener _listener;
        private bool _disposed;

        internal RewardVideoAd(AdSlot slot)
        {
            _slot = slot;
        }

        public void SetRewardAdInteractionListener(IRewardAdInteractionListener listener)
        {
            _listener = listener;
        }

        public void ShowRewardVideoAd()
        {
            SdkCallbacks.Post(() =>
            {
                if (_disposed) return;
                _listener?.OnAdShow();
                SdkCallbacks.Post(() =>
                {
                    if (_disposed) return;
                    _listener?.OnVideoComplete();
                    _listener?.OnRewardVerify(true, _slot.RewardAmount, _slot.RewardName);
                    _listener?.OnAdClose();
                });
            });
        }

        public void Dispose()
        {
            _disposed = true;
        }
    }
}
