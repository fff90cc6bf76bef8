/*
 * Displays the love-star buff: remaining buff time, star count, bonus percentage, and a ten-slot
 * progress bar whose slots are filled up to the count. The owner calls UpdateLoveUI with fresh
 * values and may register one OK action. Closing only hides the form and sends the message that
 * turns the auto-combine effect back on.
 */
using System;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.Message;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Dialog
{
    public class LoveStarDialogUIForm : BaseUIForm
    {
        public Text txtTime;
        public Text txtLoveAmount;
        public Text txtLoveBuffPercent;

        private Action OKBtnAction;
        private int lastLoveCount;
        /// <summary>
        /// Both path arrays run in parallel, with entry i naming slot i and its label, so they must
        /// keep the same length and order.
        /// </summary>
        private string[] txtPercentArray = {"bg/Bottom/progress/loveItem1/TextPrecent1", "bg/Bottom/progress/loveItem2/TextPrecent2", "bg/Bottom/progress/loveItem3/TextPrecent3", "bg/Bottom/progress/loveItem4/TextPrecent4", "bg/Bottom/progress/loveItem5/TextPrecent5", "bg/Bottom/progress/loveItem6/TextPrecent6", "bg/Bottom/progress/loveItem7/TextPrecent7", "bg/Bottom/progress/loveItem8/TextPrecent8", "bg/Bottom/progress/loveItem9/TextPrecent9", "bg/Bottom/progress/loveItem10/TextPrecent10"};
        private string[] imgPercentArray = {"bg/Bottom/progress/loveItem1", "bg/Bottom/progress/loveItem2", "bg/Bottom/progress/loveItem3", "bg/Bottom/progress/loveItem4", "bg/Bottom/progress/loveItem5", "bg/Bottom/progress/loveItem6", "bg/Bottom/progress/loveItem7", "bg/Bottom/progress/loveItem8", "bg/Bottom/progress/loveItem9", "bg/Bottom/progress/loveItem10"};

        public void AddOKBtnClickAction(Action action)
        {
            // Only one action is kept; a later call replaces the earlier one.
            OKBtnAction = action;
        }

        private void OnEnable()
        {
            if (checkFastDouble())
            {
                return;
            }
            
        }
        
        private void CloseDialog()
        {
            gameObject.SetActive(false);
            Message.MessageManager.SendShowingAutoCombineTexiao(true);
        }
        
        public void OnCloseBtnClickEvent()
        {
            // Both counters are sent before the form hides; this close path reports that no ad was
            // watched.
            CounterUtils.SendFuncClickCounter(3);
            CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.love_buff, CounterUtils.WatchedAdFlag.watched_ad_no);
            CloseDialog();
        }
        
        public void OnOKBtnClickEvent()
        {
            OKBtnAction?.Invoke();
        }

        public void UpdateLoveUI(int count, int time)
        {
            // Any exception inside, such as one from a missing child path, ends the update
            // silently with whatever was already set.
            try
            {
                // Seconds become mm:ss, so 125 gives 02:05. Zero or below drops the time from the
                // label.
                txtTime.text = time > 0 ? "加成持续时间 " + string.Format("{0:D2}:{1:D2}", time / 60, time % 60) : "加成持续时间";
                txtLoveAmount.text = "x" + count;
                // count indexes AppConst.loveStarsBuffData directly. A fraction such as 0.05 shows
                // as +5%, with G7 capping it at seven significant digits.
                var percent = count > 0 ? AppConst.loveStarsBuffData[count] : 0;
                txtLoveBuffPercent.text = "+" + (percent * 100).ToString("G7") + "%";
                // Slots are redrawn only when the count changes. lastLoveCount starts at 0, so a
                // first call with count 0 leaves the slots as the prefab has them.
                if (lastLoveCount != count)
                {
                    for (var index = 0; index < imgPercentArray.Length; index++)
                    {
                        transform.Find(imgPercentArray[index]).GetComponent<Image>().sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>(index < count ? "UI/Sprite/progress_pre_love" : "UI/Sprite/progress_bg_love");
                        // For count 3, slots 0 to 2 get the filled sprite, and only the labels of
                        // slot 2 and the tenth slot stay visible.
                        transform.Find(txtPercentArray[index]).GetComponent<Text>().gameObject.SetActive((index == count - 1 || index == 9));
                    }
                    lastLoveCount = count;
                }
            }
            catch
            {
               
            }
        }
    }
}
