/*
 * Handles the login page's two routes, WeChat and guest, and on success stores the session and
 * swaps this page for the loading page. The WeChat route gets a third-party identity from the SDK
 * and checks whether it is already registered. When the server answers with code 42, it registers
 * that identity with an empty invite code. The guest route logs in directly and sends the
 * registration reports itself. Both routes end in LoginSuccess, which saves the token, name and
 * user id.
 */
using SUIFW;
using CommonLibrary.Http;
using UnityEngine;
using CommonLibrary.Entity;
using CommonLibrary.Utils;
using CommonLibrary.Utils.LoginUtils;
using CarGame.Utils.Toast;
using FishGame.Entity;
using CommonLibrary.Utils.CounterUtils;

namespace FishGame.UI.Page
{
    public class LoginPageUIForm : BaseUIForm
    {

        public GameObject loadingPage;
        public GameObject InviteCodeDialog;
        public GameObject loadingDialog;
        public GameObject weChatLoginManager;

        /// <summary>
        /// Identity returned by the WeChat SDK. It is kept in fields because CheckLogin and
        /// RegisterWithoutCode run later, from callbacks, and read it.
        /// </summary>
        private string _thirdPartyId = "";
        private string _thirdPartyNickname = "";
        private string _thirdPartyAvatar = "";




        /// <summary>
        /// 微信登录
        /// </summary>
        public void LoginWithWeChat()
        {
            ShowLoadingDialog();
            // Cleared so an attempt never reuses the identity from a previous login.
            _thirdPartyId = "";
            _thirdPartyNickname = "";
            _thirdPartyAvatar = "";
            DoWeChatLogin();
        }

        /// <summary>
        /// 游客登录
        /// </summary>
        public void LoginWithGuest()
        {
            ShowLoadingDialog();
            DoGuestLogin();
        }


        /// <summary>
        /// 显示登录loading
        /// </summary>
        private void ShowLoadingDialog()
        {
            if (loadingDialog != null)
            {
                loadingDialog.SetActive(true);                
            }
        }

        /// <summary>
        /// 隐藏登录loading
        /// </summary>
        private void HideLoadingDialog()
        {
            if (loadingDialog != null)
            {
                loadingDialog.SetActive(false);
            }
        }

        /// <summary>
        /// 执行微信登录
        /// </summary>
        private void DoWeChatLogin()
        {
            WeChatSDKManager.Instance.Login(userInfoEntity=>
            {
                _thirdPartyId = userInfoEntity.thirdPartyId;
                _thirdPartyNickname = userInfoEntity.thirdPartyNickname;
                _thirdPartyAvatar = userInfoEntity.thirdPartyAvatar;
                CheckLogin();
            },HideLoadingDialog);
        }

        /// <summary>
        /// 执行游客登录
        /// </summary>
        private void DoGuestLogin()
        {
            ApiRepository.Instance.GuestLogin(loginEntity => 
            {
                if (loginEntity != null)
                {
                    //计数器上报登录注册统计
                    CounterUtils.SendRegisterCounter(loginEntity.userId);
                    //统计上报
                    TrackingUtils.Register(loginEntity.userId);
                    //游戏内上报注册
                    SendGameRegisterLog();
                    //保存游客信息
                    PlayerPrefsUtils.SaveIsGuest(loginEntity.isGuest == 1);
                    PlayerPrefsUtils.SaveGuestId(loginEntity.guestId);
                    //直接登录
                    LoginEntity userInfo = new LoginEntity()
                    {
                        token = loginEntity.token,
                        userId = loginEntity.userId,
                        inviteCode = loginEntity.inviteCode
                    };
                    // The new entity carries only token, userId and inviteCode, so the nickname
                    // that LoginSuccess saves is the entity's default and not a server value.
                    LoginSuccess(userInfo, 1);
                }
                else
                {
                    // A null response is handled like a network error: a toast is shown, the
                    // spinner is hidden, and the user stays on this page.
                    ToastManager.ShowNetError();
                    HideLoadingDialog();
                }
             }, (code, msg) =>
               {
                   ToastManager.ShowNetError();
                   HideLoadingDialog();
               }
             );
        }

        /// <summary>
        /// 检查是否已经是注册用户
        /// </summary>
        private void CheckLogin()
        {
            ApiRepository.Instance.CheckLogin(_thirdPartyId, data =>
            {
                LoginSuccess(data, 2);
            }, (code, msg) =>
            {
                // Only code 42 leads to registration. Any other error just hides the spinner,
                // without a toast.
                if (code == 42)//没填邀请码
                {
                    RegisterWithoutCode();
                }
                else
                {
                    HideLoadingDialog();
                }
            });
        }


        private void RegisterWithoutCode()
        {
            // Registers with an empty invite code string. It then sends the same registration
            // reports as the guest route before logging in.
            ApiRepository.Instance.register(_thirdPartyId, _thirdPartyNickname, _thirdPartyAvatar, "", userInfo =>
            {
                CounterUtils.SendRegisterCounter(userInfo.userId);
                TrackingUtils.Register(userInfo.userId);
                SendGameRegisterLog();
                LoginSuccess(userInfo, 2);
            }, (c, msg) =>
            {
                HideLoadingDialog();
                ToastManager.ShowNetError();
            });
        }

        /// <summary>
        /// 登录成功
        /// </summary>
        private void LoginSuccess(LoginEntity userInfo, int type)
        {
            // Saves the session first. The type value then goes to SendLoginCounter: 1 from the
            // guest route and 2 from both WeChat paths.
            PlayerPrefsUtils.SaveToken(userInfo.token);
            PlayerPrefsUtils.SaveUserName(userInfo.nickname);
            PlayerPrefsUtils.SaveUserId(userInfo.userId);
            //计数器上报登录
            CounterUtils.SendLoginCounter(type);
            TrackingUtils.Login(userInfo.userId);
            print("Token--->" + userInfo.token);
            StartToLoadingPage();
        }

        /// <summary>
        /// 开始进入加载界面
        /// </summary>
        private void StartToLoadingPage()
        {
            // Shows the loading page before this page deactivates itself. The invite code dialog
            // is also hidden in case it was left open.
            HideLoadingDialog();
            loadingPage.SetActive(true);
            gameObject.SetActive(false);
            InviteCodeDialog.SetActive(false);
        }
        public void SendGameRegisterLog()
        {
            // Calls a static Java method through AndroidJavaClass, which works only in an Android
            // player. The channel argument is always the string WeChat, including on the guest
            // route.
            new AndroidJavaClass("com.dranevex.fish.AppLogReportHelper").CallStatic("onEventRegister", "WeChat", true);
        }
    }
}
