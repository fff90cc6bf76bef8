/*
 * Hosts a web view page for withdrawals and cleans up when it closes. On each enable, unless
 * checkFastDouble flags a quick repeat, it clones the webView prefab under this form and calls
 * Load. The callbacks hide or show btnRetry and close the page. ClosePage destroys the clone,
 * sends messages to refresh currency on the main and user-center pages, then closes the form.
 */
using CommonLibrary.Http;
using CommonLibrary.Utils;
using FishGame.Message;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
namespace CarGame.UI.Page
{
    public class WithdrawPageIOSUIForm : BaseUIForm
    {
        /// <summary>
        /// 预设UI
        /// </summary>
        public GameObject webView;
        private GameObject withdrawWebView;
        public RectTransform topContainer;
        public GameObject btnRetry;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
        }
        void OnEnable()
        {
            if (checkFastDouble())
            {//防止双击
                return;
            }
            withdrawWebView = Object.Instantiate(webView, this.transform);
            if (null == withdrawWebView)
            {
                return;
            }
            // Passing ClosePage lets the web view close this page, so the clone is destroyed and
            // the refresh messages are sent.
            withdrawWebView.GetComponent<WithdrawWebViewUIForm>().Load(null, () =>
            {
                btnRetry.SetActive(false);
            }, () =>
            {
                btnRetry.SetActive(true);
            }, ClosePage);
        }
        public void OnBtnRetryClickEvent()
        {
            if (null == withdrawWebView)
            {
                return;
            }
            // Retry reloads the existing clone instead of creating a new one.
            withdrawWebView.GetComponent<WithdrawWebViewUIForm>().LoadUrl();
        }
        public void ClosePage()
        {
            if (null != withdrawWebView)
            {
                Object.DestroyImmediate(withdrawWebView);
            }
            MessageManager.SendRefreshMainPageCurrencyMsg(2, 0, false);
            MessageManager.SendRefreshUserCenterPageCurrencyMsg();
            CloseUIForm();
        }
    }
}
