/*
 * Daily sign-in dialog for a fixed seven-day cycle. Each enable fetches the sign state. UpdateUI
 * paints the seven day cells and remembers the current day's entry; if today is unsigned, it arms
 * the double-claim button and starts a countdown that later reveals the single-claim button. Both
 * claim buttons end in GetSignReward, which signs in on the server, refreshes currency and task
 * state, and closes the dialog. CloseDialog clears the shared entry and click flag so a later
 * opening starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.Message;
using FishGame.Utils;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class SignDialogPre : MonoBehaviour
    {
        public Transform gridContent;
        public GameObject btnClaim; // 有2个签到按钮
        public GameObject btnOneClaim;
        /// <summary>
        /// Set by UpdateUI to the entry marked current == 1 and cleared by CloseDialog; both claim
        /// handlers read it.
        /// </summary>
        private SignStateEntity currentSignEntity;
        /// <summary>
        /// True only while today is unsigned, and it gates both claim buttons.
        /// </summary>
        private bool isClaimBtnClickable;
        private int _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;    //关闭按钮倒计时

        private void OnEnable()
        {
            RequestSignState();
            // Hidden on each opening until the countdown ends.
            btnOneClaim.SetActive(false);
        }
        
        private void RequestSignState()
        {
            // The fish income per second is sent along with the request.
            var fishGold = PlayerPrefsUtils.GetFishIncomeSec();
            ApiRepository.Instance.SignState(fishGold, data =>
            {
                // A response that arrives after the dialog was hidden is dropped.
                if (!WidgetUtils.CheckGameObjectIsActive(gameObject))
                {
                    return;
                }
                if (data != null && data.Count == 7) // 写死7天
                {
                    UpdateUI(data);
                }
            }, (c, m) =>
            {
                ToastManager.ShowNetError();
            });
        }

        private void UpdateUI(IReadOnlyList<SignStateEntity> data)
        {
            for (var i = 0; i < data.Count; i++)
            {
                // Day i maps to child i of gridContent, so the grid needs at least seven children
                // in day order.
                var child = gridContent.GetChild(i);
                var entity = data[i];
                if (entity.current == 1)
                {
                    currentSignEntity = entity;
                }
                var bgComplete = child.Find("BgComplete").GetComponent<Image>();
                child.Find("BgSelected").GetComponent<Image>().gameObject.SetActive(entity.current == 1);
                bgComplete.gameObject.SetActive(entity.state == 2);
                // The seventh cell keeps the icon and text it has in the prefab; only the first
                // six are filled from the entries.
                if (i < data.Count - 1)
                {
                    var icon = child.Find("Icon").GetComponent<Image>();
                    var textAward = child.Find("TextAward").GetComponent<Text>();
                    string awardText, iconName;
                    // With box 0, type 1 shows fish coins with a converted amount and any other
                    // type shows diamonds. A non-zero box shows the lucky gift box instead.
                    if (entity.box == 0)
                    {
                        iconName = entity.type == 1 ? "UI/Sprite/icon_sign_coin" : "UI/Sprite/icon_sign_diamond";
                        awardText = entity.type == 1 ? "鱼币 x" + CoinsConvertUtils.TransUnit(entity.amount) : "钻石 x" + entity.amount;
                    }
                    else
                    {
                        iconName = "UI/Sprite/icon_sign_box_1";
                        awardText = "幸运礼盒";
                    }
                    icon.sprite =  SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(iconName);
                    textAward.text =  awardText;
                }
            }
            // Relies on one entry being marked current. State 2 means today is already signed,
            // which disables the buttons and hides the single-claim button.
            if (currentSignEntity.state == 2)
            {
                btnClaim.GetComponent<Image>().sprite =  SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_sign_no");
                btnClaim.transform.Find("Text").GetComponent<Text>().text = "已签到";
                isClaimBtnClickable = false;
                btnOneClaim.SetActive(false);
            }
            else
            {
                btnClaim.GetComponent<Image>().sprite =  SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_dialog_ok_1");
                btnClaim.transform.Find("Text").GetComponent<Text>().text = "看视频奖励翻倍X2";
                isClaimBtnClickable = true;
                // The countdown restarts from the full value each time an unsigned state is
                // painted.
                _closeBtnCountDownTime = AppConst.closeBtnCountDownTime;
                StartCoroutine("StartSignCloseBtnTextCountDown");
            }
        }

        // 双倍领取按钮
        public void OnClaimBtnDoubleClickEvent()
        {
            if (!isClaimBtnClickable)
            {
                return;
            }
            if (currentSignEntity == null)
            {
                return;
            }

            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.sign, CounterUtils.WatchedAdFlag.watched_ad_yes);
            ADShowUtils.Instance.ShowAD(AppConst.GetSignADSceneID(),
                () =>
                {
                    // Reads currentSignEntity when the ad completes, not when the button was
                    // pressed.
                    GetSignReward(currentSignEntity.type, currentSignEntity.amount, true);
                });
        }
        
        // 单倍领取按钮
        public void OnClaimBtnOneClickEvent()
        {
            if (!isClaimBtnClickable)
            {
                return;
            }
            if (currentSignEntity == null)
            {
                return;
            }
            
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.sign, CounterUtils.WatchedAdFlag.watched_ad_no);
            // No ad is involved here; the server is asked for the plain amount at once.
            GetSignReward(currentSignEntity.type, currentSignEntity.amount, false);
        }
        

        private void GetSignReward(int type, double amount, bool isDouble)
        {
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.SignIn(amount, isDouble ? 1 : 0, s =>
            {
                LoadingUtils.DismissLoading();
                CounterUtils.SendCheckInCounter(isDouble ? 1 : 0);
                ApiRepository.Instance.SendDailyTaskAction(DailyTaskIdEnum.DAILY_SIGN);
                
                // The doubled amount is computed here, so 500 with isDouble becomes 1000.
                Message.MessageManager.SendRefreshMainPageCurrencyMsg(type, isDouble ? amount * 2 : amount, true);
                
                Message.MessageManager.SendCheckSignState();
                CloseDialog();
            }, (c, m) =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.ShowNetError();
            });
        }
        
        /// <summary>
        /// 开始签到弹窗的关闭按钮倒数
        /// </summary>
        private IEnumerator StartSignCloseBtnTextCountDown()
        {
            while (_closeBtnCountDownTime > 0)
            {
                yield return new WaitForSeconds(1);
                _closeBtnCountDownTime--;
            }

            // Runs only if the coroutine was not stopped by CloseDialog first.
            btnOneClaim.SetActive(true);
        }

        public void OnCloseBtnClickEvent()
        {
            CloseDialog();
            // Only the close button sends this message; closing after a claim does not.
            Message.MessageManager.SendShowingAutoCombineTexiao(true);
        }
        
        private void CloseDialog()
        {
            isClaimBtnClickable = false;
            currentSignEntity = null;

            // Stopped by the same name it was started with, so a closed dialog never reveals the
            // single-claim button later.
            StopCoroutine("StartSignCloseBtnTextCountDown");
            gameObject.SetActive(false);
        }
    }
}
