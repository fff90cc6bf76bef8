/*
 * Shows a coin reward dialog with two reward paths: a single-reward button that appears only after
 * a countdown, and a double-reward button that first plays a rewarded ad. InitInfo must be called
 * to load the texts, callbacks and ad scene, and each call restarts the countdown coroutine. Both
 * reward buttons share the isRequesting flag, so a second tap is ignored until ResetRequestingTag
 * clears it. DailyTask calls ResetRequestingTag after a failed claim, and the ad call receives it
 * as its extra callback. A feed ad is shown while the dialog is enabled and destroyed along with
 * it.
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
    /// <summary>
    /// 领取鱼币奖励相关Dialog
    /// </summary>
    public class CoinsAwardDialog : MonoBehaviour
    {
        public Text titleText;

        public Text awardText;

        public Text coinsText;

        public Text closeBtnText;

        public GameObject btnGetOne;

        /// <summary>
        /// Seconds left before btnGetOne appears. The countdown decrements this to zero, so
        /// InitInfo has to set it again.
        /// </summary>
        private int _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;

        private System.Action _onDialogCloseAction;

        private System.Action _onDialogOKAction;

        private string adSceneId = AppConst.GetADSceneID();
        
        private RewardChannel rewardChannel;

        private int counterActionSceneId;
        
        /// <summary>
        /// Set when either reward button starts a claim, and blocks further taps until
        /// ResetRequestingTag runs.
        /// </summary>
        private bool isRequesting;

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            XADShowUtils.Instance.ShowFeedAd("");
            // Popup counter 1 marks the coin dialog; the diamond dialog sends 2.
            CounterUtils.SendPopupUpCounter(1);
        }

        public void InitInfo(string adSceneId, int counterActionSceneId, string contentStr, double amount, RewardChannel rewardChannel, System.Action onDialogCloseAction, System.Action onDialogOKAction, string titleStr = "任务奖励")
        {
            this.adSceneId = adSceneId;
            this.counterActionSceneId = counterActionSceneId;
            // This reset is needed because an earlier countdown leaves the value at zero. Without
            // it, a repeated InitInfo would show btnGetOne at once.
            _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;
            _onDialogCloseAction = onDialogCloseAction;
            _onDialogOKAction = onDialogOKAction;
            this.rewardChannel = rewardChannel;
            titleText.text = titleStr;
            awardText.text = contentStr;
            coinsText.text = "我的鱼币：" + CoinsConvertUtils.TransUnit(amount);
            // Stopping by name ends a countdown started by an earlier InitInfo, so two coroutines
            // never decrement the same counter. This works only because the coroutine is also
            // started by name.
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
            // With a value of 3, the loop waits three one-second steps before the button shows. A
            // value of zero or less shows it on the first run.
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
            // Closing records a declined ad and dismisses the dialog without running either
            // callback.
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
            // The single reward goes through the close callback, and the dialog is not dismissed
            // here. In DailyTask, the claim response dismisses it on success or clears the flag on
            // failure.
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
            // The OK callback runs only from the ad's success callback. ResetRequestingTag is
            // passed as the other callback so the buttons can be used again when the ad layer
            // calls it.
            ADShowUtils.Instance.ShowAD(adSceneId,
                () =>
                {
                    CounterUtils.SendPopupUpDoubleCounter(1);
                    _onDialogOKAction?.Invoke();
                }, ResetRequestingTag, "");
        }
        private void OnDestroy()
        {
            XADShowUtils.Instance.DestroyFeedAd();
        }
    }
}
