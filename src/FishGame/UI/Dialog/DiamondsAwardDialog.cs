/*
 * Shows a diamond reward dialog that works like the coin version. InitInfo loads texts, callbacks
 * and the ad scene, and restarts a countdown after which btnGetOne appears. The single button runs
 * the close callback, and the double button runs the OK callback only after a rewarded ad
 * succeeds. isRequesting is shared by both reward buttons and is cleared only by
 * ResetRequestingTag, which DailyTask calls after a failed claim and the ad call receives as its
 * other callback. The popup counters here use 2, and the feed ad shown on enable is destroyed with
 * the dialog.
 */
using System.Collections;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.Manager;
using FishGame.Utils;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class DiamondsAwardDialog : MonoBehaviour
    {
        public Text titleText;

        public Text awardText;

        public Text diamondsText;
        
        public GameObject btnGetOne;

        /// <summary>
        /// Starts at the configured length and counts down to zero, so InitInfo sets it again
        /// before each restart.
        /// </summary>
        private int _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;

        private System.Action _onDialogCloseAction;

        private System.Action _onDialogOKAction;
        
        private string adSceneId = AppConst.GetADSceneID();

        private int counterActionSceneId;
        
        private bool isRequesting;

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            XADShowUtils.Instance.ShowFeedAd("");
            CounterUtils.SendPopupUpCounter(2);
        }

        public void InitInfo(string adSceneId, int counterActionSceneId, string contentStr,double currentDiamondsAmount,RewardChannel rewardChannel,System.Action onDialogCloseAction, System.Action onDialogOKAction,string titleStr = "任务奖励")
        {
            this.adSceneId = adSceneId;
            this.counterActionSceneId = counterActionSceneId;
            _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;
            titleText.text = titleStr;
            awardText.text = contentStr;
            _onDialogCloseAction = onDialogCloseAction;
            _onDialogOKAction = onDialogOKAction;
            // The amount is shown as passed in, without the unit conversion the coin dialog
            // applies.
            diamondsText.text = "我的钻石："+currentDiamondsAmount;
            // A name-based stop matches the name-based start, so re-initialising replaces the
            // running countdown instead of adding a second one.
            StopCoroutine("StartCloseBtnTextCountDown");
            btnGetOne.SetActive(false);
            StartCoroutine("StartCloseBtnTextCountDown");
        }

        /// <summary>
        /// 关闭按钮倒计时
        /// </summary>
        /// <returns></returns>
        IEnumerator StartCloseBtnTextCountDown()
        {
            // Each pass waits one second and then decrements, so a length of 5 shows btnGetOne
            // after about five seconds.
            while (_closeBtnCountDownTime > 0)
            {
                yield return new WaitForSeconds(1f);

                _closeBtnCountDownTime--;
            }

            btnGetOne.SetActive(true);
        }

        public void ResetRequestingTag()
        {
            isRequesting = false;
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        public void OnCloseBtnClickEvent()
        {
            // Records a declined ad and dismisses the dialog without running either callback.
            CounterUtils.SendAdActionCounter(counterActionSceneId, CounterUtils.WatchedAdFlag.watched_ad_no);
            DialogHelper.Dismiss(this.gameObject, true);
        }

        /// <summary>
        /// 单倍奖励事件
        /// </summary>
        public void OnOneAwardBtnClickEvent()
        {
            if (isRequesting)
            {
                return;
            }
            isRequesting = true;
            // The flag stays set after this call. In DailyTask, the claim handler clears it on
            // failure or dismisses the dialog on success.
            _onDialogCloseAction?.Invoke();
            CounterUtils.SendAdActionCounter(counterActionSceneId, CounterUtils.WatchedAdFlag.watched_ad_no);
        }

        /// <summary>
        /// 双倍奖励事件
        /// </summary>
        public void OnDoubleAwardBtnClickEvent()
        {
            if (isRequesting)
            {
                return;
            }
            isRequesting = true;
            CounterUtils.SendAdActionCounter(counterActionSceneId, CounterUtils.WatchedAdFlag.watched_ad_yes);
            // The OK callback is reached only through the ad's success callback, and
            // ResetRequestingTag goes to the ad call as its other callback.
            ADShowUtils.Instance.ShowAD(adSceneId,
                () =>
                {
                    CounterUtils.SendPopupUpDoubleCounter(2);
                    _onDialogOKAction?.Invoke();
                }, ResetRequestingTag, "");
        }

        private void CloseDialog()
        {
            Destroy(gameObject);
        }
        
        private void OnDestroy()
        {
            XADShowUtils.Instance.DestroyFeedAd();
        }
    }
}
