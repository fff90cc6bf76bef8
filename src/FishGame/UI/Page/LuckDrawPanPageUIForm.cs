/*
 * Runs an eight-slot prize wheel page. On enable it loads the prize list, the cooldown countdown
 * and the fragment count from the server. A draw is gated by isDrawing and then goes through a
 * rewarded ad, an action report and the draw request. The returned prize id is matched to a list
 * entry, and the Move coroutine steps a highlight around the cards until it lands on that slot,
 * after which the award is shown. Countdown seconds from either the countdown request or a draw
 * result drive UpdateLuckDrawBtnState, which swaps the start button for a ticking timer.
 */
using System.Collections;
using System.Collections.Generic;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using FishGame.Utils;
using CommonLibrary.Http;
using FishGame.Entity;
using FishGame.UI.Dialog;
using CarGame.Utils.Toast;
using DG.Tweening;
using CommonLibrary.Utils.CounterUtils;
using FishGame.Utils.Ad;
using CommonLibrary.Utils;
using FishGame.Message;

namespace FishGame.UI.Page
{
    public class LuckDrawPanPageUIForm : BaseUIForm
    {
        public Text txtFragmentCount;
        public GameObject card1;
        public GameObject card2;
        public GameObject card3;
        public GameObject card4;
        public GameObject card5;
        public GameObject card6;
        public GameObject card7;
        public GameObject card8;
        public GameObject btnStartLuckDraw;
        public GameObject luckDrawCountDownPanel;
        public Text txtLuckDrawCountDown;
        /// <summary>
        /// Cards in the order the highlight travels. List entry i is drawn on panItem[i], so this
        /// order also decides where each prize appears.
        /// </summary>
        private GameObject[] panItem;
        /// <summary>
        /// Prize entries from the last successful list request. A draw result is looked up here by
        /// niceId.
        /// </summary>
        private List<LuckdrawPanListEntity> list = new List<LuckdrawPanListEntity>();
        public GameObject awardDialog;
        public Text txtAward;
        public GameObject imgAwardPhone;
        public GameObject imgAwardCoin;
        public GameObject imgAwardDiamond;

        /// <summary>
        /// True from the moment a draw starts until its animation ends or a step fails. While it is
        /// set, repeated button taps return early.
        /// </summary>
        private bool isDrawing = false;

        void OnEnable()
        {
            LoadingUtils.ShowLoading();
            RequestLuckDrawPanList();
            GetFragmentCount();
            // Rebuilt on every enable. UpdatePanUI and Move both index this array, so it must hold
            // eight cards to match the eight list entries.
            panItem = new GameObject[]{card1,card2,card3,card5,card8,card7,card6,card4};
        }

        private void GetFragmentCount() {
            ApiRepository.Instance.GetFragmentCount(data =>
            {
                // The fragment count is shown out of ten. A failed request leaves the old text in
                // place.
                txtFragmentCount.text = "当前已有"+data + "/10个碎片";
            }, (c, m) =>
            {
                //ignore
            });
        }

        /// <summary>
        /// 请求大转盘列表
        /// </summary>
        private void RequestLuckDrawPanList()
        {
            // Cleared before the request, so while it is pending or after a failure the list is
            // empty and a draw attempt only shows a network error.
            list.Clear();
            ApiRepository.Instance.NineCaseList(data =>
            {
                LoadingUtils.DismissLoading();
                // The countdown is requested whenever the list call succeeds, even when the list
                // is rejected just below.
                RequestLuckDrawCountDownTime();
                // Exactly eight entries are required, one per card. Any other count is treated as
                // a failure and offers a retry.
                if (data != null && data.Count == 8)
                {
                    list.AddRange(data);
                    UpdatePanUI(data);
                }
                else
                {
                    ShowPanListRetryDialog();
                }
            }
            ,(c,m)=> 
            {
                LoadingUtils.DismissLoading();
                ShowPanListRetryDialog();
            });
        }

        /// <summary>
        /// 刷新大转盘UI
        /// </summary>
        private void UpdatePanUI(List<LuckdrawPanListEntity> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                LuckdrawPanListEntity luckdrawPanListEntity = data[i];
                // Each card is looked up by its children named TextName, ImgPhone, ImgCoin,
                // ImgDiamond and ImgThank.
                Text txtName=panItem[i].transform.Find("TextName").GetComponent<Text>();
                GameObject phone = panItem[i].transform.Find("ImgPhone").gameObject;
                GameObject coin = panItem[i].transform.Find("ImgCoin").gameObject;
                GameObject diamond = panItem[i].transform.Find("ImgDiamond").gameObject;
                GameObject thank = panItem[i].transform.Find("ImgThank").gameObject;
                if (null != txtName)
                {
                    txtName.text = luckdrawPanListEntity.name;
                    // The type picks the icon: 1 for phone, 2 for coin, 3 for diamond and 4 for
                    // thank-you. Other values show no icon, and icons are only switched on here,
                    // never off.
                    switch (luckdrawPanListEntity.type)
                    {
                        case 1:
                            phone.SetActive(true);
                            break;
                        case 2:
                            coin.SetActive(true);
                            break;
                        case 3:
                            diamond.SetActive(true);
                            break;
                        case 4:
                            thank.SetActive(true);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 开始抽奖
        /// </summary>
        public void StartLuckDrawBtnClickEvent()
        {
            if (isDrawing)
            {
                return;
            }
            // The ad counter is sent before isDrawing is set and before the list is checked, so it
            // goes out on every tap that passes the guard.
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.luckDraw_zhuanpan, CounterUtils.WatchedAdFlag.watched_ad_yes);
            isDrawing = true;
            // An empty list means the prize list never loaded, so no ad is shown.
            if (list.Count > 0)
            {
                ADShowUtils.Instance.ShowAD(Constant.AppConst.GetZhuanPanADSceneID(), () =>
                {
                    // The draw request is made only after the ad completes and SendAction
                    // succeeds. A SendAction failure ends the draw with a network error toast.
                    ActionManager.Instance.SendAction(7, 6, ()=> {
                        ApiRepository.Instance.NineCaseLuckyDraw(
                            data =>
                        {
                            // If this page's object is no longer active when the result arrives,
                            // the result is dropped with no animation or award.
                            if (!WidgetUtils.CheckGameObjectIsActive(gameObject))
                            {
                                return;
                            }

                            if (data != null)
                            {
                                // The draw result carries the new cooldown, so the button switches
                                // to the countdown right away, before the animation plays.
                                UpdateLuckDrawBtnState(data.countDown);

                                // Ids 9 and 11 land on the slot with niceId 6, and ids 10 and 12
                                // on niceId 7. For example, a result id of 11 is rewritten to 6
                                // before the search below.
                                if (data.id == 9 || data.id == 11)
                                {
                                    data.id = 6;
                                }
                                else if (data.id == 10 || data.id == 12)
                                {
                                    data.id = 7;
                                }
                                bool findId = false;
                                for (int i = 0; i < list.Count; i++)
                                {
                                    LuckdrawPanListEntity luckdrawPanListEntity = list[i];
                                    if (luckdrawPanListEntity.niceId == data.id)
                                    {
                                        findId = true;
                                        // The lambda captures the loop variable i, which keeps its
                                        // value because the loop breaks straight after.
                                        // ShowAwardDialog therefore receives the matched entry.
                                        StartLuckDraw(i, () => {
                                            isDrawing = false;
                                            ShowAwardDialog(list[i], data.type,data.amount);
                                        });
                                        break;
                                    }
                                }
                                // A result with no matching slot ends the draw with no animation
                                // or message.
                                if (!findId)
                                {
                                    isDrawing = false;
                                }
                            }
                            else
                            {
                                isDrawing = false;
                            }
                        },
                        (c, m) =>
                        {
                            isDrawing = false;
                            // Error code 82 means the draw is still cooling down and gets its own
                            // toast; any other code shows the network error.
                            if (c == 82)
                            {
                                ToastManager.GetInstance().CreatToast("抽奖时间冷却中");
                            }
                            else
                            {
                                ToastManager.ShowNetError();
                            }
                        });
                    },()=> {
                        isDrawing = false;
                        ToastManager.ShowNetError();
                    });
                }, () => {
                    // The ad's failure callback only clears isDrawing.
                    isDrawing = false;
                }, TrackingEventUtils.ZHUANPAN);
            }
            else
            {
                isDrawing = false;
                ToastManager.ShowNetError();
            }
        }

        /// <summary>
        /// 显示大转盘结果弹出层
        /// </summary>
        private void ShowAwardDialog(LuckdrawPanListEntity luckdrawPanListEntity,int type,double amount)
        {
            // The dialog is driven by the list entry's type. Type 4 shows only an encouragement
            // toast and no dialog.
            if (luckdrawPanListEntity.type == 4)
            {
                ToastManager.GetInstance().CreatToast("再接再厉");
                return;
            }
            // All three icons are reset first because the same dialog object is reused between
            // draws.
            imgAwardCoin.SetActive(false);
            imgAwardDiamond.SetActive(false);
            imgAwardPhone.SetActive(false);
            if (luckdrawPanListEntity.type == 1)
            {
                imgAwardPhone.SetActive(true);
                txtAward.text = luckdrawPanListEntity.name;
                // After a phone prize, the fragment count is fetched again to refresh the x/10
                // text.
                GetFragmentCount();
            }
            else if (luckdrawPanListEntity.type == 2)
            {
                imgAwardCoin.SetActive(true);
                // Coins and diamonds both show the server amount, the one added to the main page.
                txtAward.text = "鱼币" + CoinsConvertUtils.TransUnit(amount);
                MessageManager.SendRefreshMainPageCurrencyMsg(1, amount, true);
            }
            else if (luckdrawPanListEntity.type == 3)
            {
                imgAwardDiamond.SetActive(true);
                // The custom format # rounds to a whole number, so 25.0 shows as 25 and 2.6 as 3.
                // An amount of 0 gives an empty string.
                txtAward.text = "钻石" + amount.ToString("#");
                MessageManager.SendRefreshMainPageCurrencyMsg(2, amount, true);
            }
            awardDialog.SetActive(true);
        }

        private void StartLuckDraw(int targetIndex,System.Action endAction)
        {
            StartCoroutine(Move(targetIndex, endAction));
        }

        IEnumerator Move(int targetIndex,System.Action endAction)
        {
            // The sprites are loaded on each spin, and every card is reset to unselected before
            // the highlight starts at index 0.
            Sprite selected = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/bg_luckdraw_selected");
            Sprite unselected = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/bg_luckdraw_unselected");
            foreach (GameObject card in panItem)
            {
                card.GetComponent<Image>().sprite = unselected;
            }

            // totalTime is a step budget, not clock time. The fast phase spends 0.1 per
            // 0.05-second step until the budget drops to 2, which is about 20 steps. The slow
            // phase then spends 0.2 per 0.2-second step, about 10 more.
            float totalTime = 4f;
            int currentIndex = 0;
            while (totalTime > 2f)
            {
                // The card lit on the previous step is turned off first. When currentIndex reaches
                // 8 that card is panItem[7], and only then does the index wrap to 0.
                if (currentIndex >= 1)
                {
                    panItem[currentIndex - 1].GetComponent<Image>().sprite = unselected;
                }
                if (currentIndex >= 8)
                {
                    currentIndex = 0;
                }
                panItem[currentIndex].GetComponent<Image>().sprite = selected;
                currentIndex += 1;
                totalTime -= 0.1f;
                yield return new WaitForSeconds(0.05f);
            }

            while (totalTime > 0)
            {
                if (currentIndex >= 1)
                {
                    panItem[currentIndex - 1].GetComponent<Image>().sprite = unselected;
                }
                if (currentIndex >= 8)
                {
                    currentIndex = 0;
                }
                panItem[currentIndex].GetComponent<Image>().sprite = selected;
                // The slow phase stops on the first step that lights targetIndex. About ten
                // consecutive steps over eight cards visit every index from 0 to 7, so a valid
                // target is normally reached before the budget runs out.
                if (currentIndex == targetIndex)
                {
                    endAction();
                    yield break;
                }
                currentIndex += 1;
                totalTime -= 0.2f;
                yield return new WaitForSeconds(0.2f);
            }
            // Fallback for when the budget runs out first: the award still fires, with the
            // highlight wherever it stopped.
            endAction();
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// 请求倒计时信息
        /// </summary>
        private void RequestLuckDrawCountDownTime()
        {
            // Shows the loading indicator again, since the list request that calls this has just
            // dismissed it.
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.LuckDrawPanGetCountDown(
                data =>
                {
                    UpdateLuckDrawBtnState(data);
                    LoadingUtils.DismissLoading();
                }
                ,(c,m) =>
                {
                    LoadingUtils.DismissLoading();
                    ShowCountDownTimeRetryDialog();
                });
        }

        /// <summary>
        /// 开启倒计时
        /// </summary>
        IEnumerator StartLuckDrawCountDown(long countDownTime)
        {
            // The counter is decremented before it is shown, so 3725 seconds first appears as
            // 01:02:04 and the last tick shows 00:00:00. Hours are not capped at 24.
            long secondsLeft = countDownTime;
            while (secondsLeft > 0)
            {
                secondsLeft--;
                txtLuckDrawCountDown.text = secondsLeft > 0  ? string.Format("{0:D2}:{1:D2}:{2:D2}", secondsLeft / 3600, (secondsLeft / 60) % 60, secondsLeft % 60) : "00:00:00";
                yield return new WaitForSeconds(1);
            }
            txtLuckDrawCountDown.text = "00:00:00";
            // When the countdown ends, passing 0 hides the timer panel and brings the start button
            // back.
            UpdateLuckDrawBtnState(0);
        }

        /// <summary>
        /// 更新大转盘按钮状态
        /// </summary>
        private void UpdateLuckDrawBtnState(long countDownTime)
        {
            // Zero or a negative value means a draw is available now.
            if (countDownTime > 0)
            {
                luckDrawCountDownPanel.SetActive(true);
                btnStartLuckDraw.SetActive(false);
                // Started by name, so StopCoroutine by name ends the previous countdown and only
                // one writes this text.
                StopCoroutine("StartLuckDrawCountDown");
                StartCoroutine("StartLuckDrawCountDown", countDownTime);
            }
            else
            {
                luckDrawCountDownPanel.SetActive(false);
                btnStartLuckDraw.SetActive(true);
            }
        }

        /// <summary>
        /// 显示大转盘重试对话框
        /// </summary>
        private void ShowPanListRetryDialog()
        {
            // If the factory returns null, no dialog appears and the request is not retried.
            GameObject errorDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.HttpErrorDialog);
            if (errorDialog != null)
            {
                errorDialog.GetComponent<HttpErrorDialog>().AddOnOKBtnClickAction(() => {
                    DialogHelper.Dismiss(errorDialog, true);
                    RequestLuckDrawPanList();//重试
                });
            }
        }

        /// <summary>
        /// 显示倒计时重试对话框
        /// </summary>
        private void ShowCountDownTimeRetryDialog()
        {
            GameObject errorDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.HttpErrorDialog);
            if (errorDialog != null)
            {
                // Each failure creates a new dialog. Its OK button closes it and repeats only the
                // countdown request.
                errorDialog.GetComponent<HttpErrorDialog>().AddOnOKBtnClickAction(() => {
                    DialogHelper.Dismiss(errorDialog, true);
                    RequestLuckDrawCountDownTime();//重试
                });
            }
        }

        /// <summary>
        /// 关闭页面
        /// </summary>
        private void ClosePage()
        {
            // Stops the running countdown so it no longer writes the timer text after the page is
            // dismissed.
            StopCoroutine("StartLuckDrawCountDown");
            DialogHelper.Dismiss(gameObject, true);
        }

        /// <summary>
        /// 关闭界面按钮点击事件
        /// </summary>
        public void OnCloseBtnClickEvent()
        {
            ClosePage();
        }

        /// <summary>
        /// 关闭底部弹出的结果对话框
        /// </summary>
        public void CloseAwardDialog()
        {
            // The null check lets this run even when no award dialog is assigned.
            if (null != awardDialog)
            {
                awardDialog.SetActive(false);
            }
        }
    }
}
