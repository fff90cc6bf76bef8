/*
 * Reward popup that plays the dialog sound and shows a feed ad while enabled, releases that ad
 * when destroyed, and routes its two buttons to callbacks set by InitInfo. A non-negative amount
 * marks a coin reward and shows the balance. The double-reward button goes through an ad and is
 * guarded by isRequesting until ResetRequestingTag clears it.
 */
using System;
using Constant;
using CommonLibrary.Utils;
using FishGame.Manager;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class FlyBoxAwardDialog : MonoBehaviour
    {
        public Text titleText;
        public Text awardText;
        public Text coinsText;
        private Action _onDialogCloseAction;
        private Action _onDialogOKAction;
        private bool isCoinDialog = false;
        private bool isRequesting = false;
        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            //动态信息流广告
            XADShowUtils.Instance.ShowFeedAd();
        }

        public void InitInfo(string contentStr, double amount, Action onDialogCloseAction, Action onDialogOKAction, string titleStr = "任务奖励")
        {
            _onDialogCloseAction = onDialogCloseAction;
            _onDialogOKAction = onDialogOKAction;
            titleText.text =titleStr;
            awardText.text = contentStr;
            // A negative amount replaces the balance with the fish-pool note, skips the coin popup
            // counter and leaves isCoinDialog false, so the double-reward counter is skipped too.
            if (amount >= 0)
            {
                coinsText.text = "我的金币：" + CoinsConvertUtils.TransUnit(amount);
                CommonLibrary.Utils.CounterUtils.CounterUtils.SendPopupUpCounter((int)Constant.Constant.PopupUpID.ShowCoinBox);
                this.isCoinDialog = true;
            }
            else
            {
                this.isCoinDialog = false;
                coinsText.text = "若鱼池已满，奖励的鱼待有空位时补充";
            }
        }

        public void ResetRequestingTag()
        {
            isRequesting = false;
        }

        public void OnCloseBtnClickEvent()
        {
            // Logs OPEN_BOX with 0 for the close path; closing itself is left to the callback.
            CommonLibrary.Utils.CounterUtils.CounterUtils.SendAdActionCounter((int)CommonLibrary.Utils.CounterUtils.CounterUtils.AdID.OPEN_BOX,0);
            _onDialogCloseAction?.Invoke();
        }

        public void OnDoubleAwardBtnClickEvent()
        {
            // Repeat taps are ignored while the flag is set; it stays set until ResetRequestingTag
            // runs, which is handed to ShowAD as its third argument.
            if(isRequesting) return;
            isRequesting = true;
            // Logs OPEN_BOX with 1 for the double-reward path.
            CommonLibrary.Utils.CounterUtils.CounterUtils.SendAdActionCounter((int)CommonLibrary.Utils.CounterUtils.CounterUtils.AdID.OPEN_BOX,1);
            ADShowUtils.Instance.ShowAD(Constant.AppConst.GetFlyBoxADSceneID(),()=>
            {
                if (isCoinDialog)
                {
                    CommonLibrary.Utils.CounterUtils.CounterUtils.SendPopupUpDoubleCounter((int)Constant.Constant.PopupUpID.ShowCoinBox);
                }
                _onDialogOKAction?.Invoke();
            },ResetRequestingTag);
        }

        private void CloseDialog()
        {
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            // 提示框消失的时候, 释放广告资源
            XADShowUtils.Instance.DestroyFeedAd();
        }
    }
}
