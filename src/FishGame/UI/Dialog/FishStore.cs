/*
 * Shows a fish shop panel whose rows are the children of fishContainer, one row per level, and
 * turns each purchase click into a call of the buy callback handed to InitAccount. InitAccount
 * stores the balances, the highest unlocked level and the callback, then draws the list.
 * InitFishList can be called again after a purchase to redraw it. Each row shows a coin, diamond
 * or ad button, or one of two lock buttons, chosen by where its level falls in a window anchored
 * just below the highest unlocked level. The row at the window's start offers either coins or an
 * ad; that choice is kept in fields between redraws and re-rolled only on the first draw or after
 * that row is bought.
 */
using System;
using FishGame.Manager;
using FishGame.Message;
using FishGame.Utils.Ad;
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using SUIFW;

namespace FishGame.UI.Dialog
{
    public class FishStore : MonoBehaviour
    {
        public Text coinsText;
        public Text diamondsText;

        /// <summary>
        /// Each child must contain the nodes TextLevel, ImgFish, TextFishName, BtnBuyWithCoin and
        /// BtnBuyWithDiamond (each with a TextPrice child), BtnBuyWithAD, BtnLock and BtnLock1;
        /// child index i is drawn as level i + 1.
        /// </summary>
        public Transform fishContainer;

        private double _coinsAmount;
        private int _diamondsAmount;
        private int _unlockMaxFishLevel;
        /// <summary>
        /// Child index of the row drawn at startLevelIndex during the last InitFishList; it is -1
        /// until the first draw, so a purchase position can only match it once a list has been
        /// shown.
        /// </summary>
        private int _lastAdPosition = -1;

        /// <summary>
        /// Receives the purchase kind, the row's level and the diamond price, which is -1 for
        /// anything but a diamond purchase; while null, clicks do nothing.
        /// </summary>
        private Action<FishAddType, int, int> _buyFishAction;

        /// <summary>
        /// Set at the top of each InitFishList; true means the start row rolls again between the
        /// coin and ad buttons.
        /// </summary>
        private bool _isRefreshADFishPosition;
        /// <summary>
        /// Outcome of the last roll, reused on redraws that don't roll so the start row keeps the
        /// same button.
        /// </summary>
        private bool _lastIsAd;
        /// <summary>
        /// Separates the first draw, which rolls, from later plain redraws, which don't.
        /// </summary>
        private bool _inited = false;
        /// <summary>
        /// Must run before InitFishList, because the list reads _unlockMaxFishLevel and the clicks
        /// invoke _buyFishAction; it ends with a plain redraw, which rolls only on the very first
        /// call.
        /// </summary>
        public void InitAccount(double coinsAmount, int diamondsAmount, int unlockMaxFishLevel, Action<FishAddType, int, int> buyFishAction)
        {
            coinsText.text = "当前鱼币:" + CoinsConvertUtils.TransUnit(coinsAmount);
            diamondsText.text = "当前钻石:" + diamondsAmount;

            _coinsAmount = coinsAmount;
            _diamondsAmount = diamondsAmount;
            _unlockMaxFishLevel = unlockMaxFishLevel;
            _buyFishAction = buyFishAction;

            InitFishList();
        }

        /// <summary>
        /// lastBuyFishPosition is the child index that was just bought from, or -1 for a plain
        /// redraw.
        /// </summary>
        public void InitFishList(int lastBuyFishPosition = -1)
        {
            // A plain redraw rolls only the first time; after a purchase it rolls only if the
            // bought row was the previous start row. If the last draw put the start row at child
            // 5, InitFishList(5) rolls again and InitFishList(3) keeps the earlier coin or ad
            // choice.
            if (lastBuyFishPosition == -1)
            {
                if (_inited)
                {
                    _isRefreshADFishPosition = false;
                }
                else
                {
                    _isRefreshADFishPosition = true;
                }
            }
            else
            {
                // _lastAdPosition still holds the previous draw's value here, because the loop
                // below overwrites it.
                if (lastBuyFishPosition == _lastAdPosition)
                {
                    _isRefreshADFishPosition = true;
                }
                else
                {
                    _isRefreshADFishPosition = false;
                }
            }

            _inited = true;

            // The window starts at level 1 until six levels are unlocked. With _unlockMaxFishLevel
            // 10 it starts at 6: levels 1 to 5 sell for coins, 6 is the start row, 7 and 8 sell
            // for diamonds, 9 and 10 show BtnLock1, and 11 upward show BtnLock.
            int startLevelIndex = 1;
            if (_unlockMaxFishLevel >= 6)
            {
                startLevelIndex = _unlockMaxFishLevel - 4;
            }

            for (int i = 0; i < fishContainer.childCount; i++)
            {
                Transform fishNodeGo = fishContainer.GetChild(i);
                Text textLevel = fishNodeGo.Find("TextLevel").GetComponent<Text>();
                Image imgFish = fishNodeGo.Find("ImgFish").GetComponent<Image>();
                Text textFishName = fishNodeGo.Find("TextFishName").GetComponent<Text>();
                Text textCoinPrice = fishNodeGo.Find("BtnBuyWithCoin").Find("TextPrice").GetComponent<Text>();
                Text textDiamondPrice = fishNodeGo.Find("BtnBuyWithDiamond").Find("TextPrice").GetComponent<Text>();
                Button btnBuyWithCoin = fishNodeGo.Find("BtnBuyWithCoin").GetComponent<Button>();
                Button btnBuyWithDiamond = fishNodeGo.Find("BtnBuyWithDiamond").GetComponent<Button>();
                Button btnBuyWithAd = fishNodeGo.Find("BtnBuyWithAD").GetComponent<Button>();
                Button btnBuyLockState1 = fishNodeGo.Find("BtnLock").GetComponent<Button>();
                Button btnBuyLockState2 = fishNodeGo.Find("BtnLock1").GetComponent<Button>();


                // Rows are reused across redraws, so every button is hidden first and each branch
                // below switches on only the one it needs.
                btnBuyWithCoin.gameObject.SetActive(false);
                btnBuyLockState1.gameObject.SetActive(false);
                btnBuyWithDiamond.gameObject.SetActive(false);
                btnBuyWithAd.gameObject.SetActive(false);
                btnBuyLockState2.gameObject.SetActive(false);

                int currentLevel = i + 1;
                // Rows at or past AppConst.maxFishLevel all show that level and are told apart by
                // specialIndex, which is 1 for the row whose level equals maxFishLevel; with
                // maxFishLevel M, child M - 1 gets specialIndex 1 and child M gets 2.
                var isSpecialLevel =  currentLevel >= AppConst.maxFishLevel;
                int specialIndex = 0;
                if (isSpecialLevel)
                {
                    specialIndex = currentLevel - AppConst.maxFishLevel + 1;
                    currentLevel = AppConst.maxFishLevel;
                }
                
                textLevel.text = "Lv." + currentLevel;
                textFishName.text = isSpecialLevel?AppConst.fishNameSpecial[specialIndex]:AppConst.fishName[currentLevel];
                
                // Stays -1 for rows without a diamond button; the diamond click handler passes
                // whatever value this row ends with.
                var diamondPrice = -1;
                if (currentLevel > startLevelIndex)
                {
                    if (_unlockMaxFishLevel >= 6)
                    {
                        if (currentLevel == startLevelIndex + 1)
                        {
                            // Integer half of the next level's diamond cost, so an odd cost rounds
                            // down: a cost of 25 shows 12.
                            diamondPrice = AppConst.fishProductNeedDiamonds[currentLevel + 1] / 2;
                            imgFish.sprite = Resources.Load<Sprite>(AppConst.fishPic[currentLevel]);
                            btnBuyWithDiamond.gameObject.SetActive(true);
                            textDiamondPrice.text = diamondPrice.ToString();
                        }
                        else if (currentLevel == startLevelIndex + 2)
                        {
                            diamondPrice = AppConst.fishProductNeedDiamonds[currentLevel];
                            imgFish.sprite = Resources.Load<Sprite>(AppConst.fishPic[currentLevel]);
                            btnBuyWithDiamond.gameObject.SetActive(true);
                            textDiamondPrice.text = diamondPrice.ToString();
                        }
                        else if (currentLevel == startLevelIndex + 3)
                        {
                            // start + 3 and start + 4 show the real picture with BtnLock1; since
                            // the window start is the unlocked level minus 4, start + 4 is the
                            // highest unlocked level itself.
                            imgFish.sprite = Resources.Load<Sprite>(AppConst.fishPic[currentLevel]);
                            btnBuyLockState2.gameObject.SetActive(true);
                        }
                        else if(currentLevel == startLevelIndex + 4)
                        {
                            imgFish.sprite = Resources.Load<Sprite>(AppConst.fishPic[currentLevel]);
                            btnBuyLockState2.gameObject.SetActive(true);
                        }
                        else
                        {
                            // Levels above the window get the locked picture, BtnLock and the
                            // "????" name.
                            btnBuyLockState1.gameObject.SetActive(true);
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicLockSpecial[specialIndex]:AppConst.fishPicLock[currentLevel]);
                            textFishName.text = "????";
                        }
                    }
                    else
                    {
                        // Below six unlocked levels the window starts at 1. With
                        // _unlockMaxFishLevel 4, levels 2 to 4 show their picture with BtnLock1,
                        // and 5 upward are locked.
                        if ((startLevelIndex < currentLevel) && (currentLevel <= _unlockMaxFishLevel))
                        {
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicSpecial[specialIndex]:AppConst.fishPic[currentLevel]);
                            btnBuyLockState2.gameObject.SetActive(true);
                        }
                        else
                        {
                            btnBuyLockState1.gameObject.SetActive(true);
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicLockSpecial[specialIndex]:AppConst.fishPicLock[currentLevel]);
                            textFishName.text = "????";
                        }
                    }
                }
                else if (currentLevel == startLevelIndex)
                {
                    // Recording this row lets the next InitFishList call tell whether the purchase
                    // came from the start row.
                    _lastAdPosition = i;
                    if (_isRefreshADFishPosition)
                    {
                        // Random.value lies in [0, 1], so the ad button is chosen when the draw is
                        // at or below AppConst.fishMarketAdsPossibility and the coin button
                        // otherwise; the outcome is saved in _lastIsAd for later redraws.
                        Debug.Log("是否刷新免费ad位置" + true.ToString());
                        // 刷新免费的位置 并且 免费标记重置
                        if (UnityEngine.Random.value > AppConst.fishMarketAdsPossibility)
                        {
                            _lastIsAd = false;
                            textCoinPrice.text = CoinsConvertUtils.TransUnit(AppConst.fishProductNeedCoin[currentLevel]);
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicSpecial[specialIndex]:AppConst.fishPic[currentLevel]);
                            btnBuyWithCoin.gameObject.SetActive(true);
                        }
                        else
                        {
                            _lastIsAd = true;
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicSpecial[specialIndex]:AppConst.fishPic[currentLevel]);
                            btnBuyWithAd.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // No roll: the start row repeats the button chosen by the last roll.
                        Debug.Log("是否刷新免费ad位置" + false.ToString());
                        // 不刷新免费位置 
                        if (_lastIsAd)
                        {
                            _lastIsAd = true;
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicSpecial[specialIndex]:AppConst.fishPic[currentLevel]);
                            btnBuyWithAd.gameObject.SetActive(true);
                        }
                        else
                        {
                            _lastIsAd = false;
                            textCoinPrice.text = CoinsConvertUtils.TransUnit(AppConst.fishProductNeedCoin[currentLevel]);
                            imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicSpecial[specialIndex]:AppConst.fishPic[currentLevel]);
                            btnBuyWithCoin.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Levels below the start row are offered for coins at their fixed
                    // AppConst.fishProductNeedCoin price.
                    textCoinPrice.text = CoinsConvertUtils.TransUnit(AppConst.fishProductNeedCoin[currentLevel]);
                    // 原逻辑刷新付费的 这里不需要刷新 只需要把对应等级显示出来即可
                    imgFish.sprite = Resources.Load<Sprite>(isSpecialLevel?AppConst.fishPicSpecial[specialIndex]:AppConst.fishPic[currentLevel]);
                    btnBuyWithCoin.gameObject.SetActive(true);
                }
                // 如果已解锁状态，不做位置更滑，仅显示
                if (isSpecialLevel)
                {
                    // For rows at or past maxFishLevel, an entry in AppConst.unlockSpecialFishType
                    // overrides everything set above. A value of 1 shows the real name and picture
                    // with only BtnLock1; any other value shows the locked picture and "????" with
                    // only BtnLock. Without an entry, the earlier choice stands.
                    if (AppConst.unlockSpecialFishType.ContainsKey(specialIndex))
                    {
                        if (1d == AppConst.unlockSpecialFishType[specialIndex])
                        {
                            textFishName.text = AppConst.fishNameSpecial[specialIndex];
                            btnBuyWithCoin.gameObject.SetActive(false);
                            btnBuyLockState1.gameObject.SetActive(false);
                            btnBuyWithDiamond.gameObject.SetActive(false);
                            btnBuyWithAd.gameObject.SetActive(false);
                            btnBuyLockState2.gameObject.SetActive(true);
                            imgFish.sprite = Resources.Load<Sprite>(AppConst.fishPicSpecial[specialIndex]);
                        }
                        else
                        {
                            textFishName.text = "????";
                            btnBuyWithCoin.gameObject.SetActive(false);
                            btnBuyLockState1.gameObject.SetActive(true);
                            btnBuyWithDiamond.gameObject.SetActive(false);
                            btnBuyWithAd.gameObject.SetActive(false);
                            btnBuyLockState2.gameObject.SetActive(false);
                            imgFish.sprite = Resources.Load<Sprite>(AppConst.fishPicLockSpecial[specialIndex]);
                        }
                    }
                }

                // Assigning onClick replaces the handler from an earlier draw, so redraws don't
                // stack clicks; each lambda captures this iteration's own currentLevel and
                // diamondPrice.
                EventTriggerListener.Get(btnBuyWithCoin.gameObject).onClick = m =>
                {
                    OnBuyBtnClickEvent(FishAddType.StoreCoinsBuy, currentLevel);
                };
                EventTriggerListener.Get(btnBuyWithDiamond.gameObject).onClick = m =>
                {
                    OnBuyBtnClickEvent(FishAddType.StoreDiamondsBuy, currentLevel, diamondPrice);
                };
                EventTriggerListener.Get(btnBuyWithAd.gameObject).onClick = m =>
                {
                    // The ad button logs an ad-access counter and hands the purchase to the
                    // callback passed to ShowAD, so the buy is reported only if that utility
                    // invokes it.
                    CounterUtils.SendAdActionCounter((int) AdType.FREE_FISH, (int) IMONITOR_ACTION_TYPE.SHOW_AD_ACCESS);
                    ADShowUtils.Instance.ShowAD(AppConst.GetStoreBuyADSceneID(), () =>
                    {
                        OnBuyBtnClickEvent(FishAddType.AdAdd, currentLevel);
                    }, "");
                };
            }
        }

        /// <summary>
        /// Updates the label and the stored value only; the rows are not redrawn.
        /// </summary>
        public void RefreshCoins(double coinsAmount)
        {
            _coinsAmount = coinsAmount;
            coinsText.text = "当前鱼币:" + CoinsConvertUtils.TransUnit(coinsAmount);
        }

        public void RefreshDiamonds(int diamondsAmount)
        {
            _diamondsAmount = diamondsAmount;
            diamondsText.text = "当前钻石:" + diamondsAmount;
        }

        /// <summary>
        /// diamondAmount is passed through unchanged, so coin and ad purchases report -1.
        /// </summary>
        private void OnBuyBtnClickEvent(FishAddType addType, int currentLevel, int diamondAmount = -1)
        {
            _buyFishAction?.Invoke(addType, currentLevel, diamondAmount);
        }

        /// <summary>
        /// The panel is hidden, not destroyed, so its rows and fields persist to the next opening;
        /// MessageManager.SendShowingAutoCombineTexiao is then called with true.
        /// </summary>
        public void OnCloseBtnClickEvent()
        {
            gameObject.SetActive(false);
            MessageManager.SendShowingAutoCombineTexiao(true);
        }
    }
}
