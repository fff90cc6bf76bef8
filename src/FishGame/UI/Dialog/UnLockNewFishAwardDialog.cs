/*
 * Presents the reward for unlocking a new fish and reports the player's choice through a callback
 * that takes a bool. InitInfo must run first: it stores the callback, fills the texts and image,
 * and starts a coroutine that reveals btnGetOne after two one-second waits. The close and
 * single-award buttons call the callback with false. The double button first plays an ad and calls
 * the callback with true only from the ad's first callback. A shared isRequesting flag stops any
 * of the three buttons from firing while an earlier tap is still pending.
 */
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using DG.Tweening;
using FishGame.Manager;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class UnLockNewFishAwardDialog : MonoBehaviour
    {
        public Image fishImg;
        public Text awardText;
        public Text diamondsText;
        public Text closeBtnText;
        public Image bgLight;
        public GameObject btnGetOne;

        public Text txtFishName;
        private const int btnCountDownTime = 2;
        private int _closeBtnCountDownTime = btnCountDownTime;
        private System.Action<bool> _onDialogCloseAction;
        private bool isRequesting = false;

        public void InitInfo(int tag, int unlockFishLevel, int awardAmount, int currentDiamondsAmount,
            System.Action<bool> onDialogCloseAction)
        {
            // The countdown and the requesting flag are reset on every InitInfo so a reused dialog
            // waits the full 2 seconds again and its buttons answer.
            _closeBtnCountDownTime = btnCountDownTime;
            isRequesting = false;
            _onDialogCloseAction = onDialogCloseAction;
            StartCoroutine(nameof(StartCloseBtnTextCountDown));

            awardText.text = "并获得" + awardAmount + "钻石";
            diamondsText.text = "我的钻石：" + currentDiamondsAmount;
            // A positive tag selects the special tables indexed by tag; zero or a negative tag
            // uses the normal tables indexed by fish level, e.g. tag 0 and level 7 loads
            // fishPic[7] and fishName[7].
            fishImg.sprite = Resources.Load<Sprite>(tag > 0
                ? Constant.AppConst.fishPicSpecial[tag]
                : Constant.AppConst.fishPic[unlockFishLevel]);
            txtFishName.text = "Lv." + unlockFishLevel + " " + (tag > 0
                ? Constant.AppConst.fishNameSpecial[tag]
                : Constant.AppConst.fishName[unlockFishLevel]);
        }

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CounterUtils.SendPopupUpCounter(2);
            XADShowUtils.Instance.DestroyFeedAd();
        }

        private void OnDestroy()
        {
        }

        System.Collections.IEnumerator StartCloseBtnTextCountDown()
        {
            while (_closeBtnCountDownTime > 0)
            {
                // With btnCountDownTime at 2, the loop waits two seconds in total before btnGetOne
                // appears; only InitInfo resets the counter.
                yield return new WaitForSeconds(1f);
                _closeBtnCountDownTime--;
            }

            btnGetOne.SetActive(true);
        }

        public void ResetRequestingTag()
        {
            isRequesting = false;
        }

        public void OnCloseBtnClickEvent()
        {
            // isRequesting blocks a second tap from firing the close callback twice; only InitInfo
            // and ResetRequestingTag clear it.
            if (isRequesting)
            {
                return;
            }

            isRequesting = true;
            _onDialogCloseAction(false);
        }

        public void OnOneAwardBtnClickEvent()
        {
            if (isRequesting)
            {
                return;
            }

            isRequesting = true;
            _onDialogCloseAction(false);
        }

        public void OnDoubleAwardBtnClickEvent()
        {
            if (isRequesting)
            {
                return;
            }

            isRequesting = true;
            // The first callback runs on the ad's success path and closes with the doubled reward.
            // The second callback, ResetRequestingTag, is the other path handed to ShowAD and
            // clears the flag so all three buttons answer again.
            ADShowUtils.Instance.ShowAD(Constant.AppConst.GetUpgradeADSceneID(), () =>
            {
                CounterUtils.SendPopupUpDoubleCounter(2);
                _onDialogCloseAction(true);
            }, ResetRequestingTag, "");
        }

        private void CloseDialog()
        {
            DOTween.Kill(bgLight);
            Destroy(gameObject);
        }
    }
}
