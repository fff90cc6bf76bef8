/*
 * Offline earnings popup. InitInfo fills the texts, stores the close and OK callbacks and starts a
 * countdown that reveals the single-claim button. The single-claim button runs the close callback.
 * The double-claim button plays a rewarded ad and runs the OK callback on success. isRequesting
 * blocks repeat taps on both claim buttons until ResetRequestingTag clears it.
 */
using System;
using System.Collections;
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
    public class OfflineAwardDialog : MonoBehaviour
    {
        public Text titleText;
        public Text awardText;
        public Text coinsText;
        public Text closeBtnText;
        public GameObject btnGetOne;
        
        private Action _onDialogCloseAction;
        private Action _onDialogOKAction;
        private RewardChannel rewardChannel;
        private int _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;    //关闭按钮倒计时
        private bool isRequesting;

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CounterUtils.SendPopupUpCounter(1);
        }

        //打开弹窗，初始化信息
        public void InitInfo(string contentStr, double amount, RewardChannel rewardChannel, Action onDialogCloseAction, Action onDialogOKAction, string titleStr = "任务奖励")
        {
            // Reset here so a reopened dialog counts down from the full value again.
            _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;
            _onDialogCloseAction = onDialogCloseAction;
            _onDialogOKAction = onDialogOKAction;
            this.rewardChannel = rewardChannel;
            titleText.text = titleStr;
            awardText.text = contentStr;
            coinsText.text = "我的鱼币："+CoinsConvertUtils.TransUnit(amount);
            // Started by name, so the string must match the coroutine method's name.
            StartCoroutine("StartCloseBtnTextCountDown");
        }
        
        /// <summary>
        /// 开始任务完成弹窗的关闭按钮倒数
        /// </summary>
        private IEnumerator StartCloseBtnTextCountDown()
        {
            // With a starting value of 3, the loop waits about three seconds before btnGetOne
            // appears.
            while (_closeBtnCountDownTime > 0)
            {
                yield return new WaitForSeconds(1);
                _closeBtnCountDownTime--;
            }

            btnGetOne.SetActive(true);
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
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.offline_award, CounterUtils.WatchedAdFlag.watched_ad_no);
            // Dismisses the dialog without invoking either stored callback.
            DialogHelper.Dismiss(gameObject, true);
        }

        /// <summary>
        /// 单倍领取奖励按钮事件
        /// </summary>
        public void OnOneAwardBtnClickEvent()
        {
            if (isRequesting) return;
            isRequesting = true;
            // isRequesting is not cleared on this path, so after one tap both claim buttons stay
            // blocked until ResetRequestingTag is called.
            _onDialogCloseAction?.Invoke();
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.offline_award, CounterUtils.WatchedAdFlag.watched_ad_no);
        }

        /// <summary>
        /// 双倍领取奖励按钮事件
        /// </summary>
        public void OnDoubleAwardBtnClickEvent()
        {
            if (isRequesting) return;
            isRequesting = true;
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.offline_award, CounterUtils.WatchedAdFlag.watched_ad_yes);
            // ResetRequestingTag is passed as ShowAD's further callback so the guard can be lifted
            // from there. The OK callback and the double counter run only from the first callback.
            ADShowUtils.Instance.ShowAD(AppConst.GetOfflineADSceneID(),
                (() =>
                {
                    CounterUtils.SendPopupUpDoubleCounter(1);
                    _onDialogOKAction?.Invoke();
                }), ResetRequestingTag);
        }

        private void OnDestroy()
        {
            
        }
    }
}
