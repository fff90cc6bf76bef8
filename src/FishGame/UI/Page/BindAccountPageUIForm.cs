/*
 * Shows whether the player's account is bound to WeChat and lets an unbound player bind it. On
 * each enable it hides the phone and Alipay rows, asks the server for the binding state, and
 * allows the WeChat button only when no binding exists. A tap then runs the WeChat SDK login and
 * sends the returned id, nickname and avatar to the server to bind them.
 */
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;
using CommonLibrary.Utils.LoginUtils;
using CarGame.Utils.Toast;

namespace FishGame.UI.Page
{
    public class BindAccountPageUIForm : BaseUIForm
    {
        public Text weChatText;
        public GameObject icon;
        bool btnClickEnable;
        public GameObject weChatItem, phoneItem, alipayItem;

        void OnEnable()
        {
            if (checkFastDouble())
            {
                return;
            }

            phoneItem.SetActive(false);
            alipayItem.SetActive(false);
            
            

            ApiRepository.Instance.BindingState(
                data =>
                {
                    weChatText.text = data.WeChat ? "已绑定" : "未绑定";
                    // btnClickEnable is the only gate for the WeChat button; if the state request
                    // fails, it keeps its earlier value, which is false on the first open and
                    // after ClosePage.
                    btnClickEnable = !data.WeChat;
                    icon.SetActive(!data.WeChat);
                },
                (c, m) => { ToastManager.ShowNetError(); });
        }

        void ClosePage()
        {
            btnClickEnable = false;
            CloseUIForm();
        }

        public void OnCloseBtnClickEvent()
        {
            ClosePage();
        }

        public void OnWeChatBtnClickEvent()
        {
            if (!btnClickEnable)
            {
                return;
            }

            DoBindThirdParty();
        }

        private void DoBindThirdParty()
        {
            // Each of the three callbacks below, for bind success, bind error and login failure,
            // calls DismissLoading.
            ShowLoadingAfterSeconds(0);
            WeChatSDKManager.Instance.Login(userInfoEntity =>
            {
                ApiRepository.Instance.BindThirdParty(userInfoEntity.thirdPartyId, userInfoEntity.thirdPartyNickname,
                   userInfoEntity.thirdPartyAvatar, data =>
                    {
                        icon.SetActive(false);
                        weChatText.text = "已绑定";
                        btnClickEnable = false;
                        CommonLibrary.Utils.PlayerPrefsUtils.SaveUserName(userInfoEntity.thirdPartyNickname);
                        FishGame.Message.MessageManager.SendUpdateMainPageAvatar(userInfoEntity.thirdPartyAvatar);
                        DismissLoading();
                    }, (c, m) =>
                    {
                        // Error code 4 gets its own toast about the WeChat account being bound to
                        // another account; every other code shows the generic network error.
                        if (c == 4)
                        {
                            ToastManager.GetInstance().CreatToast("该微信账号已绑定\n其他账号");
                        }
                        else
                        {
                            ToastManager.ShowNetError();
                        }

                        DismissLoading();
                    });
            }, () => { DismissLoading(); });
        }
    }
}
