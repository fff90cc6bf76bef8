/*
 * Previews the reward for unlocking a fish pit before the player confirms it. Init picks the award
 * kind and amount from Constant.AppConst.lockPitCount, then fills the texts from the index of the
 * pit being opened. The OK button hands both the kind and the amount to the stored callback. A
 * feed ad is shown when the dialog is enabled and destroyed along with the object.
 */
using FishGame.Manager;
using FishGame.Utils;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Utils;
using System;

namespace FishGame.UI.Dialog
{
    public class UnLockPitPreDialog : MonoBehaviour
    {
        private System.Action<UnLockPitAwardType, double> okBtnAction;
        private double coins;
        public Text txtAward;
        public Text TipsText;
        
        public GameObject lockTips;

        private UnLockPitAwardType awardType;

        private void OnEnable()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);

            XADShowUtils.Instance.ShowFeedAd("");
        }

        public void Init(int currentIndex, System.Action<UnLockPitAwardType, double> okBtnAction)
        {
            this.okBtnAction = okBtnAction;
            int incomeTimes = 1;
            // Counts 4, 3, 2 and 1 map to 180, 300, 420 and 300 seconds of income. Any other value
            // keeps incomeTimes at 1 and leaves awardType as it was, which on a fresh instance is
            // coins.
            switch (Constant.AppConst.lockPitCount)
            {
                case 4:
                    incomeTimes = 180;
                    awardType = UnLockPitAwardType.coins;
                    break;
                case 3:
                    incomeTimes = 300;
                    awardType = UnLockPitAwardType.coins;
                    break;
                case 2:
                    incomeTimes = 420;
                    awardType = UnLockPitAwardType.coinsAndFish;
                    break;
                case 1:
                    incomeTimes = 300;
                    awardType = UnLockPitAwardType.diamondAndFish;
                    break;
            }

            // For diamondAndFish the amount is a fixed 300. Both other kinds multiply income per
            // second by incomeTimes, e.g. 50 per second with a count of 3 gives 15000.
            if (awardType == UnLockPitAwardType.diamondAndFish)
            {
                coins = 300;
            }
            else if (awardType == UnLockPitAwardType.coinsAndFish)
            {
                coins = PlayerPrefsUtils.GetFishIncomeSec() * incomeTimes;
            }
            else
            {
                coins = PlayerPrefsUtils.GetFishIncomeSec() * incomeTimes;
            }

            // Indexes 9 to 12 choose the texts; the coin figures shown are computed straight from
            // income per second rather than read from coins, and any other index leaves the texts
            // unchanged.
            switch (currentIndex)
            {
                case 9:
                    // Only index 9 hides the lock tip; the other cases leave it as it is.
                    lockTips.SetActive(false);
                    txtAward.text = "恭喜获得" + CoinsConvertUtils.TransUnit(PlayerPrefsUtils.GetFishIncomeSec() * 180) +
                                    "鱼币";
                    TipsText.text = "我的鱼币：" + CoinsConvertUtils.TransUnit(PlayerPrefsUtils.GetTotalCoins());
                    break;
                case 10:
                    txtAward.text = "恭喜获得" + CoinsConvertUtils.TransUnit(PlayerPrefsUtils.GetFishIncomeSec() * 300) +
                                    "鱼币";
                    TipsText.text = "我的鱼币：" + CoinsConvertUtils.TransUnit(PlayerPrefsUtils.GetTotalCoins());
                    break;
                case 11:
                    txtAward.text = "恭喜获得" +
                                    CoinsConvertUtils.TransUnit(PlayerPrefsUtils.GetFishIncomeSec() * 420) +
                                    "鱼币和4条鱼";
                    TipsText.text = "若鱼池已满，奖励的鱼待有空位时补充";
                    break;
                case 12:
                    txtAward.text = "恭喜获得" + 300 + "钻石和4条鱼";
                    TipsText.text = "若鱼池已满，奖励的鱼待有空位时补充";
                    break;
            }
        }

        public void OnOkBtnClickEvent()
        {
            okBtnAction?.Invoke(awardType, coins);
        }

        public void OnCloseBtnClickEvent()
        {
            CloseDialog();
        }

        private void CloseDialog()
        {
            DialogHelper.Dismiss(gameObject,true);
        }

        private void OnDestroy()
        {
            XADShowUtils.Instance.DestroyFeedAd();
        }

        public enum UnLockPitAwardType
        {
            coins,
            coinsAndFish,
            diamondAndFish,
            no
        }
    }
}
