// Stand-in for the ByteDance.Union (Pangle) loaded ads: a show reports on the next frames what a person watching
// it to the end would cause; a disposed ad reports nothing more.
using System;
using Sdk;

namespace ByteDance.Union
{
    // The ad types that the listener interfaces of src/ByteDance/Union/AdEvent.cs name; nothing loads them here.
    public sealed class SplashAd
    {
    }

    public sealed class InteractionAd
    {
    }

    public sealed class BannerAd
    {
    }

    public sealed class NativeAd
    {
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

    public sealed class FeedAd
    {
    }

    public sealed class DrawFeedAd
    {
    }
}
