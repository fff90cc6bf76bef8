/*
 * Shows the withdraw web page in a UniWebView placed below an optional top container and connects
 * that page to the game. Load stores three caller callbacks, wires the view's events and calls
 * LoadUrl, which builds the address from the saved token, OS and user name, shows the loading
 * indicator and fires the start callback. When the page finishes or fails, the indicator is
 * dismissed; a failure also hides the view and fires the error callback. Messages from the page
 * either close it or bind a WeChat account and then reload it.
 */
using System;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.LoginUtils;
using FishGame.Utils;
using UnityEngine;
using UnityEngine.UI;
using CarGame.Utils.Toast;
using FishGame.Message;
using Object = UnityEngine.Object;

namespace CarGame.UI.Page
{
    public class WithdrawWebViewUIForm : MonoBehaviour
    {
        /// <summary>
        /// Set by Load and set to null by CloseWithDrawPage; LoadUrl uses it without a null check,
        /// so LoadUrl must run after Load and before any close.
        /// </summary>
        private UniWebView _webView;
        private Action startLoadAction;
        private Action closeAction;
        private Action errorAction;

        public void Load(RectTransform topContainer, Action startLoadAction, Action errorAction, Action closeAction)
        {
            this.startLoadAction = startLoadAction;
            this.closeAction = closeAction;
            this.errorAction = errorAction;
            _webView = CreateWebView();
            // The frame starts below the top container so the page does not cover it, and ends at
            // the bottom of the screen. With a null container it starts at the top of the screen.
            int top = null != topContainer ? (int) topContainer.rect.height : 0;
            _webView.Frame = new Rect(0, top, Screen.width, Screen.height - top);
            
            LoadUrl();
            _webView.Show();
        }

        public void LoadUrl()
        {
            _webView.CleanCache();
            // The token and OS are read when the address is built, and the user name is escaped
            // with Uri.EscapeDataString so it stays one query value.
            string url = "https://carsbeta.withdraw-host.example/h5/#/withdraw?token=" + PlayerPrefsUtils.GetToken() + "&os=" +
                         WebManager.GetOS() + "&appId=APP_ID_PLACEHOLDER&appSecret=APP_SECRET_PLACEHOLDER" +
                         "&userName=" + Uri.EscapeDataString(PlayerPrefsUtils.GetUserName());

            LoadingUtils.ShowLoading();
            _webView.Load(url);
            _webView.Show();
            // This fires as soon as the request is issued, before the page finishes, and again on
            // every reload after a bind.
            startLoadAction?.Invoke();
        }

        private UniWebView CreateWebView()
        {
            // A UniWebView component must already be on this GameObject; if it is not, the event
            // subscriptions below throw.
            var webView = GetComponent<UniWebView>();
            webView.OnShouldClose += (view) =>
            {
                webView = null;
                return true;
            };

            webView.OnMessageReceived += OnReceivedMessage;
            webView.OnPageErrorReceived += OnPageErrorReceived;
            webView.OnPageFinished += OnPageFinished;
            return webView;
        }

        private void OnPageErrorReceived(UniWebView webView, int errorCode, string errorMessage)
        {
            Debug.Log("OnPageErrorReceived ：" + $"errorCode:{errorCode},errorMessage{errorMessage}");
            LoadingUtils.DismissLoading();
            if (null != webView)
            {
                webView.Hide();
            }
            errorAction?.Invoke();
        }

        private void OnPageFinished(UniWebView webView, int statusCode, string url)
        {
            Debug.Log("OnPageFinished statusCode:" + $"statusCode:{statusCode},url{url}");
            LoadingUtils.DismissLoading();
            if (null != webView)
            {
                webView.Show();
            }
        }

        private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
            var path = message.Path;
            // Any path other than these two is ignored.
            switch (path)
            {
                case "bindAccount":
                    BindAccount();
                    break;
                case "ClosePage":
                    CloseWithDrawPage();
                    break;
            }
        }

        public void CloseWithDrawPage()
        {
            if (null != _webView)
            {
                // If the page has history it goes back one step, and otherwise its cache is
                // cleared; in both cases the component is then destroyed.
                if (_webView.CanGoBack)
                {
                    _webView.GoBack();
                }
                else
                {
                    _webView.CleanCache();
                }
            }

            Destroy(_webView);
            _webView = null;
            closeAction?.Invoke();
        }

        private void BindAccount()
        {
            DoBindThirdParty();
        }

        private void DoBindThirdParty()
        {
            LoadingUtils.ShowLoading();
            WeChatSDKManager.Instance.Login(userInfoEntity =>
            {
                ApiRepository.Instance.BindThirdParty(userInfoEntity.thirdPartyId,
                    userInfoEntity.thirdPartyNickname, userInfoEntity.thirdPartyAvatar, s =>
                    {
                        LoadingUtils.DismissLoading();
                        PlayerPrefsUtils.SaveUserName(userInfoEntity.thirdPartyNickname);
                        MessageManager.SendUpdateMainPageAvatar(userInfoEntity.thirdPartyAvatar);
                        // Reloading builds the address again, so the page receives the nickname
                        // that was just saved as the user name.
                        LoadUrl();
                    }, (code, message) =>
                    {
                        LoadingUtils.DismissLoading();
                        // Error code 4 gets a toast saying the WeChat account is already bound to
                        // another account; every other code shows the generic network error.
                        if (code == 4)
                        {
                            ToastManager.GetInstance().CreatToast("该微信账号已绑定\n其他账号");
                        }
                        else
                        {
                            ToastManager.ShowNetError();
                        }
                    });
            }, () =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.ShowNetError();
            });
        }
    }
}
