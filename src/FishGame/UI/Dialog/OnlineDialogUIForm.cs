/*
 * Shows the four-step accumulated online diamond reward: a progress bar, four icons and amounts,
 * and a claim button whose state UpdateOnlineUI sets from the remaining time. RequestInfo loads
 * the four slots into dataList and paints them through UpdateProgress. OnOKBtnClickEvent picks the
 * first slot that is reached but unclaimed and opens a DiamondsAwardDialog whose two callbacks
 * call GetReward with or without the multiplier. isAwardRequesting is shared by these steps:
 * GetReward sets it, and it is cleared only by a failed claim, a fresh enable, or a RequestInfo
 * that returns four slots.
 */
using System;
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.Entity;
using FishGame.Message;
using FishGame.Utils;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class OnlineDialogUIForm : BaseUIForm
    {
        public Text txtTime;
        public Button okBtn;
        public Image icon1;
        public Image icon2;
        public Image icon3;
        public Image icon4;
        public Text text1;
        public Text text2;
        public Text text3;
        public Text text4;
        public Text textAmount1;
        public Text textAmount2;
        public Text textAmount3;
        public Text textAmount4;
        public Image progress;

        /// <summary>
        /// Holds the four slots from the last valid fetch in server order. It is empty while a
        /// fetch is pending or after a response that was not exactly four slots.
        /// </summary>
        private List<OnlineRewardEntity> dataList = new List<OnlineRewardEntity>();

        private Action OKBtnAction;
        private bool isAwardRequesting;

        public void AddOKBtnClickAction(Action action)
        {
            // Only one action is kept; later calls replace it. It runs after each successful
            // claim.
            OKBtnAction = action;
        }

        private void OnEnable()
        {
            if (checkFastDouble())
            {
                return;
            }

            // Clears any guard left from a previous opening before reloading.
            isAwardRequesting = false;
            RequestInfo();
        }

        private void RequestInfo()
        {
            // Cleared before the request, so the OK button sees an empty list until a valid
            // response arrives.
            dataList.Clear();
            ApiRepository.Instance.GetUserOnlineRewards(data =>
            {
                // Any response other than exactly four slots is ignored, which leaves the UI as it
                // was and dataList empty.
                if (data != null && data.Count == 4)
                {
                    dataList.AddRange(data);
                    var claimIndex = 0;
                    var arriveIndex = 0;
                    for (var i = 0; i < data.Count; i++)
                    {
                        var entity = data[i];
                        
                        // Both indexes end one past the last slot with the flag set. For example,
                        // arrive on slots 0 to 2 and flag on slot 0 give arriveIndex 3 and
                        // claimIndex 1.
                        if (entity.arrive)
                        {
                            arriveIndex = i + 1;
                        }

                        if (entity.flag)
                        {
                            claimIndex = i + 1;
                        }
                        
                        switch (i)
                        {
                            case 0:
                                textAmount1.text = entity.diamond.ToString();
                                break;
                            case 1:
                                textAmount2.text = entity.diamond.ToString();
                                break;
                            case 2:
                                textAmount3.text = entity.diamond.ToString();
                                break;
                            case 3:
                                textAmount4.text = entity.diamond.ToString();
                                break;
                        }
                    }

                    // With the example above, this fills the bar to 0.75 and greys only the first
                    // slot.
                    UpdateProgress(arriveIndex, claimIndex);
                    isAwardRequesting = false;
                }
            }, (c, m) =>
            {
                ToastManager.ShowNetError();
            });
        }
        
        /// <summary>
        /// index sets the bar in quarter steps, and claimIndex greys that many slots from the
        /// first. Any other value leaves the bar empty and no slot grey. Each call first resets all
        /// four slots to lit and white, so a lower claimIndex than before is drawn correctly.
        /// </summary>
        private void UpdateProgress(int index, int claimIndex)
        {
            var lightSprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_online_diamond");
            var graySprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_online_diamond_gray");
            // Light-blue text colour for claimed slots, with components 197, 235 and 255 out of
            // 255.
            var color = new Color(197f / 255f, 235f / 255f, 255f / 255f);
            icon1.sprite = lightSprite;
            icon2.sprite = lightSprite;
            icon3.sprite = lightSprite;
            icon4.sprite = lightSprite;
            text1.color = Color.white;
            text2.color = Color.white;
            text3.color = Color.white;
            text4.color = Color.white;

            progress.fillAmount = 0;
            if (index == 1)
            {
                progress.fillAmount = 0.25f;
            } else if (index == 2)
            {
                progress.fillAmount = 0.5f;
            } else if (index == 3)
            {
                progress.fillAmount = 0.75f;
            } else if (index == 4)
            {
                progress.fillAmount = 1;
            }
            
            if (claimIndex == 1)
            {
                icon1.sprite = graySprite;
                text1.color = color;
            } else if (claimIndex == 2)
            {
                icon1.sprite = graySprite;
                icon2.sprite = graySprite;
                text1.color = color;
                text2.color = color;
            } else if (claimIndex == 3)
            {
                icon1.sprite = graySprite;
                icon2.sprite = graySprite;
                icon3.sprite = graySprite;
                text1.color = color;
                text2.color = color;
                text3.color = color;
            } else if (claimIndex == 4)
            {
                icon1.sprite = graySprite;
                icon2.sprite = graySprite;
                icon3.sprite = graySprite;
                icon4.sprite = graySprite;
                text1.color = color;
                text2.color = color;
                text3.color = color;
                text4.color = color;
            }
        }

        private void CloseDialog()
        {
            gameObject.SetActive(false);
            Message.MessageManager.SendShowingAutoCombineTexiao(true);
        }
        
        public void OnCloseBtnClickEvent()
        {
            // Sends the click counter, then only hides the form.
            CounterUtils.SendFuncClickCounter(3);
            CloseDialog();
        }
        
        public void OnOKBtnClickEvent()
        {
            // Blocks a new claim while GetReward's request is pending or its refresh has not yet
            // returned four slots.
            if (isAwardRequesting)
            {
                ToastManager.GetInstance().CreatToast("点击频繁");
                return;
            }
            if (dataList != null && dataList.Count > 0)
            {
                var amount = 0;
                var rewardId = 0;
                for (int i = 0; i < dataList.Count; i++)
                {
                    var entity = dataList[i];
                    // The first slot that is reached but not yet claimed is the one offered; in
                    // the example above, that is slot 1.
                    if (entity.arrive && !entity.flag)
                    {
                        amount = entity.diamond;
                        rewardId = entity.id;
                        break;
                    }
                }
                // If no claimable slot has a positive amount, the network error toast is shown
                // instead of the award dialog.
                if (amount > 0)
                {
                    var awardDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.DiamondsAwardDialog);
                    awardDialog.GetComponent<DiamondsAwardDialog>()?.InitInfo(AppConst.GetOnlineADSceneID(), 12, "恭喜获得"+amount+"钻石", PlayerPrefsUtils.GetTotalDiamonds(), Constant.RewardChannel.OnlineReward, () =>
                    {
                        // The first callback claims with isMultiple false and the second with
                        // true. Both pass the award dialog so GetReward can dismiss it or reset
                        // its guard.
                        GetReward(rewardId, false, awardDialog);
                    }, ()=>
                    {
                        GetReward(rewardId, true, awardDialog);
                    }, "累计在线奖励");
                }
                else
                {
                    ToastManager.ShowNetError();
                }
            }
            else
            {
                // An empty dataList, such as while the fetch is still pending, shows the
                // too-frequent toast.
                ToastManager.GetInstance().CreatToast("点击频繁");
            }
        }

        private void GetReward(int rewardId, bool isMultiple, GameObject dialog)
        {
            // Set before the request so taps during it are refused. On success it stays set until
            // RequestInfo gets four slots back.
            isAwardRequesting = true;
            ApiRepository.Instance.ReceiveOnlineAwards(rewardId, isMultiple, (data) =>
            {
                RequestInfo();
                // Sends a refresh for currency type 2 with amount 0. After that, the award dialog
                // is dismissed and the owner's OK action runs.
                Message.MessageManager.SendRefreshMainPageCurrencyMsg(2, 0, true);
                DialogHelper.Dismiss(dialog, true);
                OKBtnAction?.Invoke();
                
            }, (c, m) =>
            {
                isAwardRequesting = false;
                // Both guards are lifted on failure so the player can try again from either
                // dialog.
                dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                ToastManager.ShowNetError();
            });
        }
        
        public void UpdateOnlineUI(long time)
        {
            // Any exception inside is swallowed, and the button keeps the state it was last given.
            try
            {
                // -1 means every slot is claimed, 0 means a slot is due, and any other value is
                // the number of seconds left.
                if (time == -1)
                {
                    txtTime.text = "已领完";
                    okBtn.GetComponent<Image>().sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_gray");
                    // Disabling the Button component stops clicks while the grey sprite shows.
                    okBtn.enabled = false;
                } else if (time == 0) 
                {
                    txtTime.text = "立即领取";
                    okBtn.GetComponent<Image>().sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_dialog_ok_1");
                    okBtn.enabled = true;
                    // The list loaded when the dialog opened has no slot due yet, so an open dialog reloads it.
                    if (gameObject.activeSelf)
                    {
                        RequestInfo();
                    }
                }
                else
                {
                    // For 90 seconds this shows 01:30 ahead of the wait label.
                    txtTime.text = $"{time / 60:D2}:{time % 60:D2} 后领取";
                    okBtn.GetComponent<Image>().sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_gray");
                    okBtn.enabled = false;
                }
            }
            catch
            {
               
            }
        }
    }
}
