/*
 * Shows the wallet: the diamond balance with its RMB value, today's and cumulative diamonds, and a
 * list of diamond history entries. Each enable and each currency refresh message calls the wallet
 * request. That request scrolls the history to the top and, on a non-null reply, fills the texts
 * and rebuilds the list. UpdateWalletList removes all old rows before it creates one prefab row
 * per entry.
 */
using System.Collections.Generic;
using CommonLibrary.Http;
using FishGame.Entity;
using FishGame.Message;
using FishGame.UI.Dialog;
using FishGame.Utils;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class WalletPageUIForm : BaseUIForm
    {
        public Text txtDiamonds;
        public Text txtDiamondsToday;
        public Text txtDiamondsCumulative;
        public GameObject emptyView;
        public GameObject historyItemPrefabs;
        public Transform gridContent;
        public ScrollRect historyScroll;
        private void Awake()
        {
            ReceiveMessage("RefreshUserCenterPageCurrency",p =>
            {
                RequestWalletInfo();
            });
        }
        
        
        private void OnEnable()
        {
            if(checkFastDouble())
            return;
            RequestWalletInfo();
        }

        public void OnWithdrawBtnClickEvent()
        {
            OpenUIForm("WithdrawPageUIForm");
        }
        
        public void OnBackBtnClickEvent()
        {
            ClosePage();
        }
        
        private void ClosePage()
        {
            CloseUIForm();
        }
        
        private void RequestWalletInfo()
        {
            historyScroll.verticalNormalizedPosition = 1f;
            var apiService = ApiRepository.Instance;
            apiService.GetWalletPage(data =>
                {
                    // A null reply or a failed request leaves the page as it was, apart from the
                    // scroll position.
                    if (data == null)
                    {
                        return;
                    }

                    // The RMB part is wrapped in a rich-text size tag so it shows smaller beside
                    // the diamond number.
                    txtDiamonds.text = data.diamond + "<size=40> = " +
                                       DiamondsConvertUtils.ToRMB(data.diamond) +
                                       "元</size>";
                    txtDiamondsToday.text = data.todayDiamond.ToString();
                    txtDiamondsCumulative.text = data.cumulative.ToString();
                    // A null or empty history shows the empty view and still calls
                    // UpdateWalletList with an empty list, so rows from an earlier request are
                    // removed.
                    if (data.awardHistoryList != null && data.awardHistoryList.Count > 0)
                    {
                        emptyView.SetActive(false);
                        UpdateWalletList(data.awardHistoryList);
                    }
                    else
                    {
                        emptyView.SetActive(true);
                        UpdateWalletList(new List<DiamondAwardHistoryListItem>());
                    }
                },
                (c, m) => { });
        }

        // 更新历史菜单列表
        private void UpdateWalletList(List<DiamondAwardHistoryListItem> dataAwardHistoryList)
        {
            // The child count is read once and index 0 is destroyed each time. DestroyImmediate
            // detaches the child at once, so the next child moves to index 0; for example, with 3
            // rows the loop runs 3 times.
            var count = gridContent.childCount;
            for (var i = 0; i < count; i++)
            {
                DestroyImmediate(gridContent.GetChild(0).gameObject);
            }

            foreach (var item in dataAwardHistoryList)
            {
                // The prefab must have children named TextTitle, TextTime and TextAmount;
                // otherwise Find returns null and the GetComponent call throws.
                var itemObj = Instantiate(historyItemPrefabs, gridContent.position, Quaternion.identity);
                itemObj.transform.SetParent(gridContent);
                // Scale is reset after parenting, because SetParent keeps the world transform and
                // could otherwise leave the row scaled by its parent.
                itemObj.transform.localScale = Vector3.one;
                var textTitle = itemObj.transform.Find("TextTitle").GetComponent<Text>();
                var textTime = itemObj.transform.Find("TextTime").GetComponent<Text>();
                var textAmount = itemObj.transform.Find("TextAmount").GetComponent<Text>();
                var title = "奖励";
                // An addOrSub of 1 marks a deduction and picks from the spending titles; any other
                // value picks from the reward titles. A type that is not listed keeps the default
                // reward title.
                if (item.addOrSub == 1)
                {
                    switch (item.type)
                    {
                        //购买鱼支出
                        case 1:
                            title = "购买鱼支出";
                            break;
                        //提现
                        case 2:
                            title = "提现支出";
                            break;
                    }
                }
                else
                {
                    switch (item.type)
                    {
                        //转盘抽奖获得钻石
                        case 1:
                            title = "抽奖奖励";
                            break;
                        //签到奖励
                        case 4:
                            title = "签到奖励";
                            break;
                        //等级升级
                        case 7:
                            title = "升级奖励";
                            break;
                        case 11:
                            title = "邀请奖励";
                            break;
                        //成功邀请
                        case 12:
                            title = "邀请奖励";
                            break;
                        case 17:
                            title = "游戏任务奖励";
                            break;
                        case 18:
                            title = "每日任务奖励";
                            break;
                        //气泡鱼领取
                        case 20:
                            title = "气泡鱼奖励";
                            break;
                    }
                }

                textTitle.text = title;
                textTime.text = item.createTime;
                // The amount's sign follows the same flag; for example, a deduction of 50 shows
                // -50 and a reward of 50 shows +50.
                textAmount.text = item.addOrSub == 1 ? "-" + item.diamond : "+" + item.diamond;
            }
        }
    }
}
