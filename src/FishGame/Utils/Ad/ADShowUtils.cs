/*
 * Wraps TGSDK rewarded-video playback in per-call reward and failure actions. ShowAD first checks
 * the scene id and ad readiness; either failure shows a toast and calls onFailed without starting
 * playback. Otherwise it installs fresh SDK callbacks that capture this call's actions and then
 * asks the SDK to show the ad. The three-argument overload passes no failure action.
 */
using System;
using Base;
using CarGame.Utils.Toast;
using CommonLibrary.Utils;
using Together;

namespace FishGame.Utils.Ad
{
    /// <summary>
    /// 激励视频广告：通过 TGSDK 播放 adSceneId 的广告，看完关闭后发奖励（onRewarded）。
    /// 广告没准备好、播放失败或没看完就关闭时调用 onFailed，调用方用它恢复按钮或关闭加载框。
    /// TGSDK 的回调是静态字段，每次播放都重新赋值，所以只有最后一次 ShowAD 的回调会被调用。
    /// </summary>
    public class ADShowUtils : SingletonTemplateObj<ADShowUtils>
    {
        public void ShowAD(string adSceneId, Action onRewarded, string trackEvent = "")
        {
            ShowAD(adSceneId, onRewarded, null, trackEvent);
        }

        /// <summary>
        /// trackEvent 为统计事件名（如 TrackingEventUtils.ZHUANPAN），空串表示不统计。
        /// </summary>
        public void ShowAD(string adSceneId, Action onRewarded, Action onFailed, string trackEvent = "")
        {
            if (string.IsNullOrEmpty(adSceneId))
            {
                ToastManager.GetInstance().CreatToast("广告id错误");
                onFailed?.Invoke();
                return;
            }

            if (!TGSDK.CouldShowAd(adSceneId))
            {
                ToastManager.GetInstance().CreatToast("广告未准备好，请稍后再试");
                onFailed?.Invoke();
                return;
            }

            // Show success and click only log or do nothing, because the reward is decided when
            // the ad closes.
            TGSDK.AdShowSuccessCallback = (scene, name) => { LogUtils.Log("AD->show->" + scene); };

            // A playback failure gives the same toast and onFailed as an ad that was not ready.
            TGSDK.AdShowFailedCallback = (scene, name, error) =>
            {
                LogUtils.Log("AD->show failed->" + scene + "->" + error);
                ToastManager.GetInstance().CreatToast("广告未准备好，请稍后再试");
                onFailed?.Invoke();
            };

            // award 为 false 表示广告没看完就关闭了，不发奖励
            TGSDK.AdCloseCallback = (scene, name, award) =>
            {
                LogUtils.Log("AD->close->" + scene + "->" + award);
                // trackEvent is only logged here, and only when the reward is granted.
                if (award)
                {
                    if (!string.IsNullOrEmpty(trackEvent))
                    {
                        LogUtils.Log("Tracking->" + trackEvent);
                    }

                    onRewarded?.Invoke();
                }
                else
                {
                    onFailed?.Invoke();
                }
            };

            TGSDK.AdClickCallback = (scene, name) => { };

            //播放AD
            TGSDK.ShowAd(adSceneId);
        }
    }
}
