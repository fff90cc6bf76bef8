/*
 * Treasure-box reward popup that shows a feed ad while it exists: OnEnable shows the ad and
 * OnDestroy removes it. InitInfo stores the close and OK callbacks and records whether the amount
 * marks a coin reward. The close button runs the close callback, and the double button plays a
 * rewarded ad and then runs the OK callback.
 */
using System;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.Manager;
using FishGame.Utils;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class PitBoxAwardDialog : MonoBehaviour
    {
        public Text titleText;
        public Text awardText;
        public Text coinsText;

        private Action _onDialogCloseAction;
        private Action _onDialogOKAction;
        private bool isCoinDialog;
        private bool isRequesting;

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            XADShowUtils.Instance.ShowFeedAd();
        }

        //打开弹窗，初始化信息
        public void InitInfo(string contentStr, double amount, Action onDialogCloseAction, Action onDialogOKAction, string titleStr = "宝箱奖励")
        {
            _onDialogCloseAction = onDialogCloseAction;
            _onDialogOKAction = onDialogOKAction;
            titleText.text = titleStr;
            // The award text is fixed here; contentStr is not used for it.
            awardText.text = "恭喜获得4条鱼或300钻石奖励";
            // An amount of zero or more counts as a coin dialog and logs a popup counter. A
            // negative amount clears the flag, which later suppresses the double counter.
            if (amount >= 0)
            {
                CounterUtils.SendPopupUpCounter(1);
                isCoinDialog = true;
            }
            else
            {
                isCoinDialog = false;
            }
        }
        
        //1s内请求防误触
        public void ResetRequestingTag()
        {
            isRequesting = false;
        }
        
        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        public void OnCloseBtnClickEvent()
        {
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.pit_box_award, CounterUtils.WatchedAdFlag.watched_ad_no);
            // Only the callback runs; removing the dialog is left to whoever supplied the
            // callback.
            _onDialogCloseAction?.Invoke();
        }
        

        /// <summary>
        /// 双倍领取奖励按钮事件
        /// </summary>
        public void OnDoubleAwardBtnClickEvent()
        {
            // isRequesting is cleared only through ResetRequestingTag, which is passed to ShowAD
            // as its further callback.
            if (isRequesting) return;
            isRequesting = true;
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.pit_box_award, CounterUtils.WatchedAdFlag.watched_ad_yes);
            ADShowUtils.Instance.ShowAD(AppConst.GetPitBoxADSceneID(),
                (() =>
                {
                    if (isCoinDialog)
                    {
                        CounterUtils.SendPopupUpDoubleCounter(1);
                    }
                    _onDialogOKAction?.Invoke();
                }), ResetRequestingTag);
        }
        
        private void CloseDialog()
        {
            // Destroying the object triggers OnDestroy, which removes the feed ad.
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            // Pairs with the feed ad shown in OnEnable.
            XADShowUtils.Instance.DestroyFeedAd();
        }
    }
}
