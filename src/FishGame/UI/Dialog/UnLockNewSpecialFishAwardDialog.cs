/*
 * Shows the picture and name of an unlocked special fish and hands control back through a
 * parameterless callback when closed. InitInfo must be called before the close button is tapped,
 * since the callback is unset until then. Enabling plays the dialog sound, sends the popup counter
 * with 2 and removes any feed ad.
 */
using CommonLibrary.Utils.CounterUtils;
using DG.Tweening;
using FishGame.Manager;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    /// <summary>
    /// Shown for special fish; the level label is fixed at 50 and specialFishType indexes the
    /// special tables.
    /// </summary>
    public class UnLockNewSpecialFishAwardDialog : MonoBehaviour
    {
        public Image fishImg;
        public Image bgLight;
        public Text txtFishName;

        private System.Action _onDialogCloseAction;

        public void InitInfo(int specialFishType, System.Action onDialogCloseAction)
        {
            _onDialogCloseAction = onDialogCloseAction;

            // specialFishType must be a valid index into both fishPicSpecial and fishNameSpecial.
            fishImg.sprite = Resources.Load<Sprite>(Constant.AppConst.fishPicSpecial[specialFishType]);
            txtFishName.text = "Lv.50 " + Constant.AppConst.fishNameSpecial[specialFishType];
        }

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CounterUtils.SendPopupUpCounter(2);
            XADShowUtils.Instance.DestroyFeedAd();
        }

        public void OnCloseBtnClickEvent()
        {
            _onDialogCloseAction();
        }
    }
}
