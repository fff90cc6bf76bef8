/*
 * Plays a rewarded ad through TGSDK after four checks in order: a throttle check, an empty-id
 * check, the AppConst.hasAds flag and SDK readiness. It stops with a popup at the first check that
 * fails. When the ad closes, the caller's action runs and the server is asked again whether ads
 * may be shown, which rewrites AppConst.hasAds for the next call.
 */
using LitJson;
using UnityEngine;
using System;
using Together;

using UnityEngine.Networking;
using UnityEngine.UI;

public class AdsManager : SingletonTemplate<AdsManager>
{
    private long lastUpdateTaskTime;
    /// <summary>
    /// Returns true when fewer than 15000 ms have passed since lastUpdateTaskTime. The current time
    /// is in milliseconds counted from DateTime ticks, so lastUpdateTaskTime must be stored in that
    /// same unit.
    /// </summary>
    private bool CheckFastDouble()
    {
        if (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - lastUpdateTaskTime < 15000)
        {
            return true;
        }
        return false;
    }

    //看广告
    public void ShowAds(string sceneId, Action closeAction)
    {
        if (CheckFastDouble())
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("不能频繁观看视频", 1f);
            return;
        }
        if (string.IsNullOrEmpty(sceneId))
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("广告id错误", 1f);
            return;
        }
        if (AppConst.hasAds)
        {
            if (TGSDK.CouldShowAd(sceneId))
            {
                // These callbacks are static members of TGSDK, so each call replaces the handlers
                // set by the previous call. Only the close handler does any work, and closeAction
                // must be non-null because it is invoked there.
                TGSDK.AdShowSuccessCallback = (scene, name) =>
                {

                };

                TGSDK.AdShowFailedCallback = (scene, name, error) =>
                {

                };

                TGSDK.AdCloseCallback = (scene, name, award) =>
                {
                    closeAction();
                    AdsClose();
                };

                TGSDK.AdClickCallback = (scene, name) =>
                {

                };
                //播放AD 
                TGSDK.ShowAd(sceneId);
            }
            else
            {
                SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("广告未准备好，请稍后再试", 1f);
            }
        }
        else
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("广告未准备好，请稍后再试", 1f);
        }
    }
    private void AdsClose()
    {
        ApiRepository.Instance.CheckCanShowAd(
        (bool canShowAds) =>
        {
            AppConst.hasAds = canShowAds;
        }, 
        (int c, string m) =>
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("今日广告次数已用完～", 1f);
        });
    }
}
