/*
 * Controls one pit slot's index and lock state, including the unlock of the extra pits with index
 * 9 and above. Constant.AppConst.lockPitCount is the shared count of pits still locked, and it
 * fixes the unlock order: 4 locked means pit 9 is next, 3 means pit 10, 2 means pit 11 and 1 means
 * pit 12. Clicking the lock button or the pre-unlock tip opens UnLockPitPreDialog. Accepting the
 * dialog plays an ad and tells the server to lower the lock count, and then UnLockChildPit unlocks
 * whichever sibling pit is next in that order, with its rewards. InitLockState derives this pit's
 * lock from lockPitCount, so it must run after that count is known.
 */
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils.CounterUtils;
using FishGame.Message;
using FishGame.UI.Dialog;
using FishGame.Utils;
using FishGame.Utils.Ad;
using SUIFW;
using UnityEngine;


namespace FishGame.UI.Widget
{
    public class CombinePanelIndex : MonoBehaviour
    {
        public int initIndex;
        private int currentIndex;
        /// <summary>
        /// Read by the box manager through IsLock. In code, only updateLockState sets it.
        /// </summary>
        public bool isLock;
        public GameObject imgLock;
        public GameObject preUnLockTips;
        public GameObject BtnUnLock;

        public void SetPreUnLockTipsVisible(bool visible)
        {
            preUnLockTips.SetActive(visible);
        }

        private void Awake()
        {
            currentIndex = initIndex;

            // The unlock button and the pre-unlock tip open the same dialog; the tip hides itself
            // first.
            EventTriggerListener.Get(BtnUnLock).onClick = (GameObject m) => OnImgLockClickEvent();
            EventTriggerListener.Get(preUnLockTips).onClick = (GameObject m) =>
            {
                preUnLockTips.SetActive(false);
                OnImgLockClickEvent();
            };
        }

        /// <summary>
        /// Pits below 9 always start unlocked. For 9 and above, CheckIndexIsUnLock decides, and
        /// isRemoveCount is false so that restoring state does not lower lockPitCount again. For
        /// example, with lockPitCount 2, pits 9 and 10 are unlocked and pits 11 and 12 are locked.
        /// </summary>
        public void InitLockState()
        {
            var isUnLock = CheckIndexIsUnLock();

            if (currentIndex >= 9)
            {
                updateLockState(currentIndex >= 9 && !isUnLock, false);
            }
            else
            {
                updateLockState(false, false);
            }
        }

        /// <summary>
        /// Whichever pit was clicked, the pit that actually unlocks is the next one in order,
        /// chosen in UnLockChildPit. currentIndex is only passed to the dialog.
        /// </summary>
        private void OnImgLockClickEvent()
        {
            CounterUtils.SendFeatureClickCounter((int)CounterUtils.FeatureClickType.UnLockPit);
            GameObject preDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.UnLockPitPreDialog);
            preDialog.GetComponent<UnLockPitPreDialog>().Init(currentIndex,
                (UnLockPitPreDialog.UnLockPitAwardType awardType, double amount) =>
                {
                    CounterUtils.SendAdActionCounter((int)CounterUtils.FeatureClickType.UnLockPit,
                        (int)CounterUtils.AdActionType.AdAwardCoin);
                    LoadingUtils.ShowLoading();
                    // If the ad fails, only the loading indicator is hidden, and the dialog stays
                    // open.
                    ADShowUtils.Instance.ShowAD(Constant.AppConst.GetUnLockPitADSceneID(), () =>
                    {
                        LoadingUtils.DismissLoading();
                        // The dialog closes as soon as the ad completes, before the server has
                        // answered.
                        DialogHelper.Dismiss(preDialog);
                        // The server update comes first. The local unlock and its rewards run only
                        // on success; on failure a network error is shown and every pit keeps its
                        // state.
                        ApiRepository.Instance.DiffLockPitCount((s) =>
                        {
                            LoadingUtils.DismissLoading();
                            UnLockChildPit(amount, awardType);
                        }, (c, m) =>
                        {
                            LoadingUtils.DismissLoading();
                            ToastManager.ShowNetError();
                        });
                    }, LoadingUtils.DismissLoading);
                }
            );
        }

        /// <summary>
        /// Scans the pits under the same parent for the one matching lockPitCount, acts on it and
        /// stops. Pits 9 and 10 receive the coin amount. Pit 11 receives it too and also broadcasts
        /// a 4-fish PitBoxReward. Pit 12 is unlocked with no coin amount, broadcasts the 4 fish and
        /// claims 300 diamonds from the server. lockPitCount itself drops later, when the unlock
        /// animation finishes and updateLockState runs.
        /// </summary>
        private void UnLockChildPit(double coins = 0, UnLockPitPreDialog.UnLockPitAwardType awardType = UnLockPitPreDialog.UnLockPitAwardType.no)
        {
            Transform pitPanelTrans = gameObject.transform.parent;


            for (int j = 0; j < pitPanelTrans.childCount; j++)
            {
                var pitIndex = pitPanelTrans.GetChild(j).GetComponent<CombinePanelIndex>();
                if (Constant.AppConst.lockPitCount == 4)
                {
                    if (pitIndex.GetIndex() == 9)
                    {
                        pitIndex.UnLockPit(coins);
                        break;
                    }
                }
                else if (Constant.AppConst.lockPitCount == 3)
                {
                    if (pitIndex.GetIndex() == 10)
                    {
                        pitIndex.UnLockPit(coins);
                        break;
                    }
                }
                else if (Constant.AppConst.lockPitCount == 2)
                {
                    if (pitIndex.GetIndex() == 11)
                    {
                        pitIndex.UnLockPit(coins);
                        // Uses the same dictionary shape as a fish box, so PitBoxReward listeners
                        // treat this like a 4-fish box.
                        Dictionary<string, int> awardParams = new Dictionary<string, int>
                            {[CombinePanelBoxAward.KeyAwardType] = 0, [CombinePanelBoxAward.KeyAwardAmount] = 4};
                        MessageCenter.SendMessage(MessageManager.PitBoxReward,
                            new KeyValuesUpdate(MessageManager.PitBoxReward, awardParams));
                        break;
                    }
                }
                else if (Constant.AppConst.lockPitCount == 1)
                {
                    if (pitIndex.GetIndex() == 12)
                    {
                        pitIndex.UnLockPit();
                        Dictionary<string, int> awardParams = new Dictionary<string, int>
                            {[CombinePanelBoxAward.KeyAwardType] = 0, [CombinePanelBoxAward.KeyAwardAmount] = 4};
                        MessageCenter.SendMessage(MessageManager.PitBoxReward,
                            new KeyValuesUpdate(MessageManager.PitBoxReward, awardParams));
                        // The diamond claim is separate from the unlock. If it fails, a network
                        // error is shown but the pit stays unlocked; if it succeeds, the main-page
                        // currency is refreshed.
                        ApiRepository.Instance.ClaimDiamondsReward(
                            (int)ApiRepository.DiamondsRewardType.PitBoxDouble,
                            300,
                            (s) => { MessageManager.SendRefreshMainPageCurrencyMsg(2, 0, true); },
                            (code, msg) => { ToastManager.ShowNetError(); });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Public so that UnLockChildPit can call it on a sibling. The lock state changes only when
        /// the lock animation's callback runs, and coins are sent to the main page only when
        /// positive.
        /// </summary>
        public void UnLockPit(double coins = 0)
        {
            imgLock.GetComponent<PitUnLock>().StartUnLockAnim(() =>
            {
                // isRemoveCount defaults to true here, so this is where lockPitCount drops by one
                // for pits 9 and above.
                updateLockState(false);
                if (coins > 0)
                {
                    MessageManager.SendRefreshMainPageCurrencyMsg(1, coins, true);
                }
            });
        }

        /// <summary>
        /// A pit counts as unlocked once lockPitCount has fallen far enough: pit 9 needs at most 3,
        /// pit 10 at most 2, pit 11 at most 1 and pit 12 exactly 0. Any other index returns false.
        /// </summary>
        private bool CheckIndexIsUnLock()
        {
            bool isUnLock = false;

            switch (currentIndex)
            {
                case 9:
                    if (Constant.AppConst.lockPitCount <= 3)
                    {
                        isUnLock = true;
                    }

                    break;
                case 10:
                    if (Constant.AppConst.lockPitCount <= 2)
                    {
                        isUnLock = true;
                    }

                    break;
                case 11:
                    if (Constant.AppConst.lockPitCount <= 1)
                    {
                        isUnLock = true;
                    }
                    break;
                case 12:
                    if (Constant.AppConst.lockPitCount == 0)
                    {
                        isUnLock = true;
                    }
                    break;
            }

            return isUnLock;
        }

        public int GetIndex()
        {
            return currentIndex;
        }

        public void SetIndex(int newIndex)
        {
            currentIndex = newIndex;
        }

        public bool IsLock()
        {
            return isLock;
        }

        private void updateLockState(bool isLock, bool isRemoveCount = true)
        {
            this.isLock = isLock;
            imgLock.SetActive(isLock);
            // Unlocking also hides the pre-unlock tip and the unlock button.
            if (!isLock)
            {
                SetPreUnLockTipsVisible(false);
                BtnUnLock.SetActive(false);
            }

            // Decrements only when an extra pit unlocks, the count is still positive and
            // isRemoveCount is set. Initial state setup passes false, so loading does not use up a
            // lock.
            if (!isLock && currentIndex >= 9 && Constant.AppConst.lockPitCount > 0 && isRemoveCount)
            {
                Constant.AppConst.lockPitCount--;
            }
        }
    }
}
