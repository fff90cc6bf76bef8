/*
 * Loads and shows one template-rendered feed ad through the ByteDance Union SDK. ShowFeedAd first
 * releases the current ad, which also advances a request counter. It then starts an asynchronous
 * load tagged with the counter's value. The listener passes the result to OnFeedAdLoad, which
 * shows the first ad only if its tag still matches the counter and otherwise disposes of
 * everything returned. The AdNative is created once and reused.
 */
using System.Collections.Generic;
using Base;
using ByteDance.Union;
using CommonLibrary.Utils;
using UnityEngine;

namespace FishGame.Utils.Ad
{
    /// <summary>
    /// 信息流（模板渲染）广告：奖励弹窗打开时 ShowFeedAd 显示在屏幕下半部分，弹窗销毁时 DestroyFeedAd 释放。
    /// 同一时间只有一条信息流广告：新的 ShowFeedAd 和 DestroyFeedAd 都会释放当前的广告，
    /// 还在加载中的请求回来后直接释放，不再显示。
    /// </summary>
    public class XADShowUtils : SingletonTemplateObj<XADShowUtils>
    {
        // 没有指定时使用的信息流广告位 id
        private const string FeedAdCodeId = "FEED_AD_CODE_ID_PLACEHOLDER";

        // 模板宽度（dp），高度 0 为自适应
        private const float FeedAdWidth = 350f;
        private const float FeedAdHeight = 0f;

        private AdNative _adNative;
        private ExpressAd _feedAd;

        // 每次显示或释放加一，加载回来时不一致说明这次请求已经作废
        private int _requestId;

        public void ShowFeedAd(string codeId = "")
        {
            // Besides freeing the shown ad, this advances _requestId, so any load still pending
            // from an earlier call will be discarded on arrival.
            DestroyFeedAd();

            if (_adNative == null)
            {
                _adNative = SDK.CreateAdNative();
            }

            AdSlot adSlot = new AdSlot.Builder()
                .SetCodeId(string.IsNullOrEmpty(codeId) ? FeedAdCodeId : codeId)
                .SetSupportDeepLink(true)
                .SetExpressViewAcceptedSize(FeedAdWidth, FeedAdHeight)
                .SetAdCount(1)
                .SetOrientation(AdOrientation.Vertical)
                .Build();
            // The listener keeps the current _requestId. For example, after two quick ShowFeedAd
            // calls the first load carries 1 while _requestId is 2, so its ads are disposed of.
            _adNative.LoadNativeExpressAd(adSlot, new FeedAdListener(this, _requestId));
        }

        public void DestroyFeedAd()
        {
            _requestId++;
            if (_feedAd != null)
            {
                _feedAd.Dispose();
                _feedAd = null;
            }
        }

        private void OnFeedAdLoad(int requestId, List<ExpressAd> ads)
        {
            // An empty result just returns; load errors arrive through OnError instead and are
            // only logged.
            if (ads == null || ads.Count == 0)
            {
                return;
            }

            if (requestId != _requestId)
            {
                foreach (ExpressAd ad in ads)
                {
                    ad.Dispose();
                }

                return;
            }

            _feedAd = ads[0];
            // A fresh listener with the same request id is used for interaction events, which are
            // only logged.
            _feedAd.SetExpressInteractionListener(new FeedAdListener(this, requestId));
            // This places the ad at x 0 and at half the screen height in pixels, for example y 960
            // on a screen 1920 pixels tall.
            _feedAd.ShowExpressAd(0, Screen.height / 2f);
        }

        /// <summary>
        /// One class serves as both the load listener and the interaction listener; in the load
        /// role it forwards the request id it was created with.
        /// </summary>
        private class FeedAdListener : IExpressAdListener, IExpressAdInteractionListener
        {
            private readonly XADShowUtils _owner;
            private readonly int _requestId;

            public FeedAdListener(XADShowUtils owner, int requestId)
            {
                _owner = owner;
                _requestId = requestId;
            }

            public void OnError(int code, string message)
            {
                LogUtils.Log("XAD->feed load error->" + code + "->" + message);
            }

            public void OnExpressAdLoad(List<ExpressAd> ads)
            {
                _owner.OnFeedAdLoad(_requestId, ads);
            }

            public void OnAdShow(ExpressAd ad)
            {
                LogUtils.Log("XAD->feed show");
            }

            public void OnAdViewRenderSucc(ExpressAd ad, float width, float height)
            {
            }
        }
    }
}
