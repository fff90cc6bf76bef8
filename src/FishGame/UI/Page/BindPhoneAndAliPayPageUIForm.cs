/*
 * Provides a form for binding an Alipay account, real name and phone number, with an SMS code
 * step. The send-code button asks the server for a code; on success it starts a 60-second
 * coroutine countdown that hides the button until the countdown ends. The OK button checks the
 * four fields and submits them. Awake makes this a normal form that hides other forms while it is
 * shown, and closing sends a refresh message through MessageManager before the form closes.
 */
using System.Collections;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using FishGame.Entity;
using FishGame.Message;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class BindPhoneAndAliPayPageUIForm : BaseUIForm
    {
        public InputField inputAliPay;
        public InputField inputName;
        public InputField inputPhone;
        public InputField inputPhoneCode;
        public Text btnCode;
        public Text txtCode;
        /// <summary>
        /// Holds the seconds left on the code countdown. The coroutine puts it back to 60 only when
        /// it reaches zero, so a countdown stopped partway resumes from its current value; for
        /// example, a form closed at 42 shows 42s when it is reopened.
        /// </summary>
        private int _codeCountDownTime = 60;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
        }

        private void OnEnable()
        {
            // A countdown stopped by closing the form goes on when it opens again.
            if (!btnCode.gameObject.activeSelf)
            {
                StartCoroutine(nameof(StartCodeCountDown));
            }
        }

        /// <summary>
        /// Fields are checked in screen order, and only the first empty one gets a toast; the
        /// request is sent only when all four fields hold text.
        /// </summary>
        public void OnOKBtnClickEvent()
        {
            if (string.IsNullOrEmpty(inputAliPay.text))
            {
                ToastManager.GetInstance().CreatToast("请填写支付宝账号");
                return;
            }

            if (string.IsNullOrEmpty(inputName.text))
            {
                ToastManager.GetInstance().CreatToast("请填写真实姓名");
                return;
            }

            if (string.IsNullOrEmpty(inputPhone.text))
            {
                ToastManager.GetInstance().CreatToast("请填写手机号码");
                return;
            }

            if (string.IsNullOrEmpty(inputPhoneCode.text))
            {
                ToastManager.GetInstance().CreatToast("请填写手机验证码");
                return;
            }

            SubmitUserInfo();
        }

        private void SubmitUserInfo()
        {
            // The loading indicator appears at once and is dismissed in both the success callback
            // and the error callback.
            ShowLoadingAfterSeconds(0f);
            var apiService = ApiRepository.Instance;
            apiService.BindPhoneAndAliPay(inputAliPay.text, inputName.text, inputPhone.text, inputPhoneCode.text, 2,
                (s) => { DismissLoading(); ToastManager.GetInstance().CreatToast("绑定成功"); ClosePage(); },
                (code, msg) =>
                {
                    DismissLoading();
                    // Three server error codes each have their own toast; any other code falls
                    // back to the generic network error toast.
                    switch (code)
                    {
                        case 68:
                            ToastManager.GetInstance().CreatToast("请输入正确的手机号");
                            break;
                        case 69:
                            ToastManager.GetInstance().CreatToast("该手机号已绑定其他账号");
                            break;
                        case 5:
                            ToastManager.GetInstance().CreatToast("请输入正确的验证码");
                            break;
                        default:
                            ToastManager.ShowNetError();
                            break;
                    }
                });
        }

        public void OnSendCodeBtnClickEvent()
        {
            // Requesting a code needs only the phone field. A failed send shows the network error
            // and leaves the button as it was.
            if (string.IsNullOrEmpty(inputPhone.text))
            {
                ToastManager.GetInstance().CreatToast("请填写手机号码");
                return;
            }

            var apiService = ApiRepository.Instance;
            apiService.SendPhoneCode(inputPhone.text,
                s =>
                {
                    StopCoroutine(nameof(StartCodeCountDown));
                    StartCoroutine(nameof(StartCodeCountDown));
                },
                (code, msg) => { ToastManager.ShowNetError(); });
        }

        IEnumerator StartCodeCountDown()
        {
            // The send button stays hidden while the countdown runs; a second send reply stops
            // this countdown before it starts another, so the two never overlap.
            btnCode.gameObject.SetActive(false);
            while (_codeCountDownTime > 0)
            {
                txtCode.text = _codeCountDownTime + "s";
                yield return new WaitForSeconds(1);
                _codeCountDownTime--;
            }

            btnCode.gameObject.SetActive(true);
            txtCode.text = "";
            _codeCountDownTime = 60;
        }

        public void ClosePage()
        {
            MessageManager.SendRefreshWithdrawLimit();
            CloseUIForm();
        }
    }
}
