/*
 * Shows a generic prompt with a title, message and OK label, and forwards the close and OK taps to
 * callbacks supplied by InitInfo. It never dismisses itself from these taps, so each callback
 * decides whether the dialog closes.
 */
using Constant;
using FishGame.Manager;
using FishGame.Utils;

using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    /// <summary>
    /// 通用提示Dialog相关逻辑
    /// </summary>
    public class CommonTipsDialog : MonoBehaviour
    {
        public Text titleText;

        public Text contentText;

        public Text okBtnText;

        public GameObject closeBtn;

        private System.Action _onDialogCloseAction;

        private System.Action _onDialogOKAction;

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
        }

        /// <summary>
        /// isShowCloseBtn hides the close button for prompts that must be answered with OK.
        /// InitInfo must run before either button is tapped, or the taps do nothing.
        /// </summary>
        public void InitInfo(string titleStr,string contentStr,string okBtnStr, System.Action onDialogCloseAction, System.Action onDialogOKAction,bool isShowCloseBtn=true)
        {
            _onDialogCloseAction = onDialogCloseAction;
            _onDialogOKAction = onDialogOKAction;
            titleText.text = titleStr;
            contentText.text = contentStr;
            okBtnText.text = okBtnStr;
            closeBtn.SetActive(isShowCloseBtn);
        }

        /// <summary>
        /// 关闭按钮事件
        /// </summary>
        public void OnCloseBtnClickEvent()
        {
            _onDialogCloseAction?.Invoke();
        }

        /// <summary>
        /// 确定按钮事件
        /// </summary>
        public void OnOkBtnClickEvent()
        {
            _onDialogOKAction?.Invoke();
        }

        private void CloseDialog()
        {
            Destroy(gameObject);
        }
    }
}
