/*
 * Drives the withdrawal screen: it shows the diamond balance, the amount options from the server
 * and whether a WeChat account is bound, and it places orders. RequestWithdrawLimit runs on enable
 * and on the RefreshWithdrawLimit message. It hides every option row, clears the selection and
 * fills rows from limitAndCountList, then selects the first. Option buttons call
 * ChangeWithdrawSelectedUI, which stores the choice for CreateWithdrawOrder. Binding goes through
 * the WeChat login and then BindThirdParty, which sets isBindWeChat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SUIFW;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CarGame.Utils.Toast;
using CommonLibrary.Utils.LoginUtils;
using CommonLibrary.Utils;
using FishGame.Utils;
using FishGame.Message;

namespace CarGame.UI.Page
{
    public class WithdrawPageUIForm : BaseUIForm
    {
        public Text textDiamonds;
        public Transform taskGradLayout;
        public Text txtAccountName;
        public Text txtWithdrawType;
        public Image imgWithdrawType;
        public GameObject txtTipsAliPay;
        public GameObject txtTipsWechat;
        public ScrollRect scrollParent;
        /// <summary>
        /// Set from each limit reply's weChatPay flag or after a successful bind.
        /// CreateWithdrawOrder refuses to place an order while it is false.
        /// </summary>
        private bool isBindWeChat;
        /// <summary>
        /// Holds the latest reply's options, index-aligned with the rows under taskGradLayout.
        /// </summary>
        List<LimitAndCountListItem> amountList = new List<LimitAndCountListItem>();
        /// <summary>
        /// Null until an option is chosen. It is cleared at the start of every limit request, so an
        /// order cannot use an option from an earlier reply.
        /// </summary>
        private LimitAndCountListItem selectedWithdrawEntity;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            // Lets other code reload the options by sending this message.
            ReceiveMessage("RefreshWithdrawLimit", (KeyValuesUpdate p) =>
            {
                RequestWithdrawLimit();
            });
            txtTipsWechat.SetActive(true);
        }
        private void ClosePage()
        {
            CloseUIForm();
        }
        public void OnWithdrawHistoryBtnClickEvent()
        {
            OpenUIForm("WithdrawHistoryPageUIForm");
        }
        public void OnCloseBtnClickEvent()
        {
            ClosePage();
        }
        void OnEnable()
        {
            if (checkFastDouble())
            {//防止双击
                return;
            }
            scrollParent.verticalNormalizedPosition = 1;
            // Only WeChat is offered as the method, matching the payType of 1 sent when ordering.
            txtWithdrawType.text = "微信";
            imgWithdrawType.sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_wechat", false);
            RequestWithdrawLimit();
        }
        void RequestWithdrawLimit()
        {
            int childCount = taskGradLayout.childCount;
            for (int i = 0; i < childCount; i++)
            {
                taskGradLayout.GetChild(i).gameObject.SetActive(false);
            }
            selectedWithdrawEntity = null;
            ApiRepository.Instance.WithdrawLimit((data) =>
            {
                // When the list is null or empty, the rows stay hidden and the balance and account
                // text keep their previous values.
                if (data.limitAndCountList != null && data.limitAndCountList.Count > 0)
                {
                    // The balance shows diamonds, then the amount converted by
                    // DiamondsConvertUtils.ToRMB in smaller rich text.
                    textDiamonds.text = data.diamond + "<size=40> = " + DiamondsConvertUtils.ToRMB(data.diamond) + "元</size>";
                    if (data.weChatPay == false)
                    {
                        isBindWeChat = false;
                        txtAccountName.text = "去绑定>";
                    }
                    else
                    {
                        isBindWeChat = true;
                        txtAccountName.text = PlayerPrefsUtils.GetUserName();
                    }
                    amountList.Clear();
                    amountList.AddRange(data.limitAndCountList);
                    // Row i shows option i, so the layout needs at least as many children as
                    // options. The six click handlers cover indexes 0 to 5.
                    for (int i = 0; i < amountList.Count; i++)
                    {
                        GameObject child = taskGradLayout.GetChild(i).gameObject;
                        LimitAndCountListItem item = amountList[i];
                        Image imgSelected = child.transform.Find("ImgSelected").GetComponent<Image>();
                        Image imgWithdraw = child.transform.Find("ImgNovice").GetComponent<Image>();
                        Text textAmount = child.transform.Find("TextAmount").GetComponent<Text>();
                        Text textTileDiamonds = child.transform.Find("TextDiamonds").GetComponent<Text>();

                        imgWithdraw.gameObject.SetActive(false);
                        imgSelected.gameObject.SetActive(false);
                        textAmount.text = item.limit + "元";
                        // The diamond cost is the limit times 10000, so a limit of 5 shows 50000.
                        textTileDiamonds.text = "兑换" + (item.limit * 10000) + "钻石";
                        // The badge is hidden above and shown only for this type, so a reused row
                        // never keeps a badge from an earlier reply.
                        if (item.type == 0)//新手提现0 正常提现1
                        {
                            imgWithdraw.gameObject.SetActive(true);
                        }

                        child.SetActive(true);
                    }
                    // Preselects the first option after every filled reply, so
                    // selectedWithdrawEntity is set again right after being cleared.
                    ChangeWithdrawSelectedUI(0, false);
                }
            }, (c, m) =>
            {
                ToastManager.ShowNetError();
            });
        }
        public void OnWithdrawAmountClick0()
        {
            ChangeWithdrawSelectedUI(0);
        }
        public void OnWithdrawAmountClick1()
        {
            ChangeWithdrawSelectedUI(1);
        }
        public void OnWithdrawAmountClick2()
        {
            ChangeWithdrawSelectedUI(2);
        }
        public void OnWithdrawAmountClick3()
        {
            ChangeWithdrawSelectedUI(3);
        }
        public void OnWithdrawAmountClick4()
        {
            ChangeWithdrawSelectedUI(4);
        }
        public void OnWithdrawAmountClick5()
        {
            ChangeWithdrawSelectedUI(5);
        }
        public void ChangeWithdrawSelectedUI(int index, bool isAudio= true)
        {
            // With no options loaded, clicks do nothing and the current selection stays.
            if (amountList.Count <= 0)
            {
                return;
            }
            // This walks every child, hidden ones included. index must point to an entry in
            // amountList, or amountList[i] throws when it reaches that child.
            for (int i = 0; i < taskGradLayout.childCount; i++)
            {
                GameObject child = taskGradLayout.GetChild(i).gameObject;
                Image imgSelected = child.transform.Find("ImgSelected").GetComponent<Image>();
                if (index == i)
                {
                    imgSelected.gameObject.SetActive(true);
                    selectedWithdrawEntity = amountList[i];
                }
                else
                {
                    imgSelected.gameObject.SetActive(false);
                }
            }
        }
        public void CreateWithdrawOrder()
        {
            if (selectedWithdrawEntity == null)
            {
                ToastManager.GetInstance().CreatToast("请选择提现金额");
                return;
            }
            if (isBindWeChat == false)
            {
                ToastManager.GetInstance().CreatToast("请先绑定微信账号");
                return;
            }
            // Both result callbacks dismiss the loading view.
            ShowLoadingAfterSeconds(1.5f);
            // 提现方式 0支付宝 1微信 2钱包(只有微信不用传钱包) 3支付宝+钱包
            int payType;
            payType = 1;
            // The limit is sent as a string together with the option's type. On success, other
            // pages' balances are refreshed and the options reload, which also clears the
            // selection.
            ApiRepository.Instance.CreateWithdrawOrder(selectedWithdrawEntity.limit.ToString(), selectedWithdrawEntity.type, payType, s =>
            {
                DismissLoading();
                ToastManager.GetInstance().CreatToast("提交成功~");
                MessageManager.SendRefreshMainPageCurrencyMsg(2, 0, true);
                MessageManager.SendRefreshUserCenterPageCurrencyMsg();
                RequestWithdrawLimit();
            }, (c, m) =>
            {
                DismissLoading();
                // Known error codes map to fixed toasts. Code 81 shows the server's message m, and
                // any other code shows a generic failure.
                if (47 == c)
                {
                    ToastManager.GetInstance().CreatToast("余额不足");
                }
                else if (66 == c)
                {
                    ToastManager.GetInstance().CreatToast("未绑定支付宝账号");
                }
                else if (67 == c)
                {
                    ToastManager.GetInstance().CreatToast("未绑定微信账号");
                }
                else if (49 == c)
                {
                    ToastManager.GetInstance().CreatToast("该额度只能提现一次");
                }
                else if (81 == c)
                {
                    ToastManager.GetInstance().CreatToast(m);
                }
                else
                {
                    ToastManager.GetInstance().CreatToast("创建订单失败");
                }
            });
        }
        public void OnBindWeChatBtnClickEvent()
        {
            // An account that is already bound skips the login flow.
            if (isBindWeChat) return;
            DoBindThirdParty();
        }
        private void DoBindThirdParty()
        {
            // The loading view appears at once, and every exit from the login and bind callbacks
            // dismisses it.
            ShowLoadingAfterSeconds(0f);
            WeChatSDKManager.Instance.Login(
                (userInfoEntity) =>
                {
                     ApiRepository.Instance.BindThirdParty(userInfoEntity.thirdPartyId, userInfoEntity.thirdPartyNickname, userInfoEntity.thirdPartyAvatar, (data) =>
                    {
                        // The nickname is saved first, so the label read back through
                        // PlayerPrefsUtils shows the new name.
                        PlayerPrefsUtils.SaveUserName(userInfoEntity.thirdPartyNickname);
                        isBindWeChat = true;
                        txtAccountName.text = PlayerPrefsUtils.GetUserName();
                        MessageManager.SendUpdateMainPageAvatar(userInfoEntity.thirdPartyAvatar);
                        DismissLoading();
                    }, (c, m) =>
                    {
                        // Code 4 gets its own toast, and any other bind failure shows the network
                        // error.
                        if (4 == c)
                        {
                            ToastManager.GetInstance().CreatToast("该微信账号已绑定\n其他账号");
                        }
                        else
                        {
                            ToastManager.ShowNetError();
                        }
                        DismissLoading();
                    });
                },
                () =>
                {
                    ToastManager.ShowNetError();
                    DismissLoading();
                });
        }
    }
}
