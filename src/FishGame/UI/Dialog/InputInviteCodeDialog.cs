/*
 * Dialog for entering an invite code. Each time it is enabled it clears the field and plays the
 * dialog sound. It posts a non-empty code to the server and reports the outcome with toasts.
 * Success runs the success callback and hides the dialog; a no-bound-account error runs the second
 * callback and hides the dialog when that callback is set.
 */
using System;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using FishGame.Manager;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class InputInviteCodeDialog : BaseUIForm
    {
        public InputField InputField;
        private Action updateInviteCodeSuccessAction;
        private Action noBindAccountAction;
        /// <summary>
        /// Both Add methods replace the stored callback rather than adding to it.
        /// </summary>
        public void AddUpdateInviteCodeSuccessAction(Action updateInviteCodeSuccessAction)
        {
            this.updateInviteCodeSuccessAction = updateInviteCodeSuccessAction;
        }
        public void AddNoBindAccountActionAction(Action noBindAccountAction)
        {
            this.noBindAccountAction = noBindAccountAction;
        }

        private void OnEnable()
        {
            InputField.text="";
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
        }

        public void OnSubmitBtnClickEvent()
        {
            var inviteCode = InputField.text;
            // Empty input is rejected before any request; input made only of spaces is still sent.
            if (string.IsNullOrEmpty(inviteCode))
            {
                ToastManager.GetInstance().CreatToast("请填写正确的邀请码");
                return;
            }

            ApiRepository.Instance.PostInviteCode(inviteCode, s =>
            {
                ToastManager.GetInstance().CreatToast("提交成功");
                updateInviteCodeSuccessAction?.Invoke();
                CloseDialog();
            }, (c, m) =>
            {
                if (ERROR_TYPE.INVITE_CODE_INVALID == c)
                {
                    ToastManager.GetInstance().CreatToast("请填写正确的邀请码");
                }else if (ERROR_TYPE.INVITE_CODE_WRONG == c)
                {
                    ToastManager.GetInstance().CreatToast("请填写有效的邀请码");
                }else if (ERROR_TYPE.NO_BIND_ACCOUNT == c)
                {
                    // Without a callback the dialog stays open, and only a toast asks the player
                    // to bind an account.
                    if (null!=noBindAccountAction)
                    {
                        noBindAccountAction.Invoke();
                        CloseDialog();
                    }
                    else
                    {
                        ToastManager.GetInstance().CreatToast("请绑定账号");
                    }
                    
                }else{
                    
                    ToastManager.ShowNetError();
                }

            });
        }

        public void OnCloseBtnClickEnvent()
        {
            CloseDialog();
        }

        /// <summary>
        /// The dialog is hidden rather than destroyed, so the registered callbacks remain for the
        /// next opening, while OnEnable clears the text.
        /// </summary>
        private void CloseDialog()
        {
            gameObject.SetActive(false);
        }
    }
}
