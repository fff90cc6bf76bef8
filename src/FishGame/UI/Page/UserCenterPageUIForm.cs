/*
 * Shows the player's invite code, name, avatar, diamonds and their RMB value, all from one user
 * info request, and opens the other pages. The request runs each time the page is enabled, and
 * again whenever the currency refresh message arrives; that listener is registered once in Awake.
 * Each time the invite code dialog opens, its success and no-bind callbacks are set; the no-bind
 * callback shows a tips dialog that can lead to the bind account page.
 */
using CommonLibrary.Http;
using CommonLibrary.Utils;
using DG.Tweening;
using FishGame.Entity;
using FishGame.Manager;
using FishGame.Message;
using FishGame.UI.Dialog;
using FishGame.Utils;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class UserCenterPageUIForm : BaseUIForm
    {
        /// <summary>
        /// Stays empty until user info arrives; copying is skipped while it is empty.
        /// </summary>
        private string inviteCodeStr = "";

        public GameObject playRulesDialog;
        public GameObject inputInviteCodeDialog;
        public GameObject btnInputInviteCode;
        public Text txtInviteCode;
        public Text txtName;
        public Text txtDiamonds;
        public Text txtRMB;
        public RawImage imgAvatar;

        private void ClosePage()
        {
            CloseUIForm();
        }

        private void Awake()
        {
            ReceiveMessage("RefreshUserCenterPageCurrency",p =>
            {
                RequestUserInfo();
            });
        }


        private void OnEnable()
        {
            if(checkFastDouble())
            return;
            initUI();
        }

        private void initUI()
        {
            RequestUserInfo();
        }

        private void RequestUserInfo()
        {
            var apiService = ApiRepository.Instance;
            // A null reply or a failed request changes nothing, so the page keeps whatever it
            // showed before.
            apiService.UserInfo(data =>
                {
                    if (data == null)
                    {
                        return;
                    }

                    PlayerPrefsUtils.SaveUserName(data.name);

                    inviteCodeStr = data.inviteCode;

                    txtInviteCode.text = "邀请码：" + inviteCodeStr;
                    // The invite code entry button is shown only while the server reports that no
                    // code has been filled in.
                    btnInputInviteCode.SetActive(!data.fillInviteCode);
                    // An empty name falls back to a fixed prefix followed by the guest id.
                    txtName.text = string.IsNullOrEmpty(data.name) ? "游客" + data.guestId : data.name;
                    // The server value is divided by 100, and that same result feeds both the
                    // diamond text and the RMB conversion.
                    var diamond = data.diamond / 100;
                    txtDiamonds.text =
                        diamond.ToString();
                    txtRMB.text = DiamondsConvertUtils.ToRMB(diamond);
                    var webManager = CommonLibrary.Http.WebManager._instance;
                    webManager.RequestTexture(data.avatar, texture => { imgAvatar.texture = texture; });
                },
                (code, msg) => { });
        }
        
        public void OnBackBtnClickEvent()
        {
            ClosePage();
        }
        
        public void OnPlayRulesBtnClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            playRulesDialog.SetActive(true);
        }

        public void CloseRulesDialog()
        {
            playRulesDialog.SetActive(false);
        }

        public void OnSettingBtnClickEvent()
        {
            OpenUIForm("SettingPageUIForm");
        }

        public void OnInputInviteCodeBtnClickEvent()
        {
            // The callbacks are set just before the dialog is shown. A successful code entry hides
            // the entry button at once, without waiting for a new user info request.
            inputInviteCodeDialog.GetComponent<InputInviteCodeDialog>().AddUpdateInviteCodeSuccessAction(() =>
            {
                btnInputInviteCode.SetActive(false);
            });
            inputInviteCodeDialog.GetComponent<InputInviteCodeDialog>().AddNoBindAccountActionAction(() =>
            {
                var dialog = DialogFactory.CreateDialog(DialogFactory.DialogName.CommonTipsDialog,transform);
                // The first action only dismisses the tips dialog; the second opens the bind
                // account page and then dismisses the tips dialog.
                dialog.GetComponent<CommonTipsDialog>()?.InitInfo( "提示","请先绑定账号", "去绑定",
                    () => { DialogHelper.Dismiss(dialog, false); },
                    () =>
                    {
                        OpenUIForm("BindAccountPageUIForm");
                        DialogHelper.Dismiss(dialog, false);
                    }, true);
            });
            inputInviteCodeDialog.SetActive(true);
        }
        public void OnCopyInviteCodeBtnClickEvent()
        {
            if (string.IsNullOrEmpty(inviteCodeStr))
            {
                return;
            }

            GUIUtility.systemCopyBuffer = inviteCodeStr;
            CarGame.Utils.Toast.ToastManager.GetInstance().CreatToast("复制成功");
        }

        public void OnWithdrawBtnClickEvent()
        {
            OpenUIForm("WithdrawPageUIForm");
        }

        public void OnWalletBtnClickEvent()
        {
            OpenUIForm("WalletPageUIForm");
        }

        public void OnInviteBtnClickEvent()
        {
            OpenUIForm("InvitePageUIForm");
        }
    }
}
