/*
 * Shows a treasure box on one pit and turns a click on it into a reward. ShowBoxAward rolls the
 * reward type, CreateBox stores that choice in awardParams and slides the box in, and a click
 * opens a PitBoxAwardDialog for it. Confirming a fish reward removes the box and broadcasts
 * PitBoxReward with awardParams. Confirming a diamond reward first claims the diamonds from the
 * server and does the same only if the claim succeeds. DismissBox reports back to
 * CombinePanelBoxAwardManager, which lowers its box count and restarts its interval without an
 * immediate check.
 */
using System;
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using DG.Tweening;
using FishGame.Message;
using FishGame.UI.Dialog;
using FishGame.Utils;
using SUIFW;
using UnityEngine;
using Random = UnityEngine.Random;


namespace FishGame.UI.Widget
{
    public class CombinePanelBoxAward : MonoBehaviour
    {
        public GameObject boxAward;
        private bool isBoxAwardShowing;
        /// <summary>
        /// Type and amount of the current box, keyed by the two constants below. It stays null
        /// until the first box is created, and the click handler relies on that. Each new box
        /// replaces it; nothing clears it.
        /// </summary>
        private Dictionary<string, int> awardParams;

        /// <summary>
        /// These keys are shared with PitBoxReward listeners and with CombinePanelIndex, which
        /// builds a dictionary of the same shape.
        /// </summary>
        public const string KeyAwardType = "KeyAwardType";
        public const string KeyAwardAmount = "KeyAwardAmount";

        private void Awake()
        {
            // The click is registered once. Clicks before any box exists are ignored by the null
            // check in OnBoxClickEvent.
            EventTriggerListener.Get(boxAward).onClick = (GameObject m) => OnBoxClickEvent();
        }

        public bool IsBoxAwardShowing()
        {
            return isBoxAwardShowing;
        }

        /// <summary>
        /// The manager calls this on the pit it picked. callBack always receives true here, and
        /// that is what makes the manager count the box.
        /// </summary>
        public void ShowBoxAward(Action<bool> callBack)
        {
            int type;
            int awardAmount;

            // Random.value lies in [0,1]. With a possibility of 0.2, for example, about 80% of
            // boxes give 4 fish (type 0) and 20% give 300 diamonds (type 1).
            if (Random.value > Constant.AppConst.pitBoxDiamondPossibility)
            {
                type = 0;
                awardAmount = 4;
            }
            else
            {
                type = 1;
                awardAmount = 300;
                // Each diamond box uses up one of the remaining diamond boxes. Once this count
                // reaches zero, StartIntervalCountDown refuses to start the loop.
                Constant.AppConst.pitBoxDiamondCount--;
            }

            CreateBox(type, awardAmount);
            callBack.Invoke(true);
        }

        private void CreateBox(int type, int awardAmount)
        {
            // Overwrites the previous params, so a click always rewards the latest box.
            awardParams = new Dictionary<string, int> { [KeyAwardType] = type, [KeyAwardAmount] = awardAmount };

            isBoxAwardShowing = true;
            boxAward.SetActive(true);
            // The box starts 300 units above the pit's centre and slides down to it over one
            // second.
            boxAward.transform.localPosition = new Vector3(0f, 300f, 0f);
            boxAward.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1f);
        }

        private void OnBoxClickEvent()
        {
            if (awardParams == null) return;

            CounterUtils.SendFeatureClickCounter((int)CounterUtils.FeatureClickType.PitReward);
            ShowAwardDialog();
        }

        private void DismissBox()
        {
            boxAward.SetActive(false);
            CombinePanelBoxAwardManager.GetInstance().RemoveBoxCount();
            CombinePanelBoxAwardManager.GetInstance().StartIntervalCountDown(false);
            isBoxAwardShowing = false;
        }

        private void ShowAwardDialog()
        {
            // The callbacks below read the awardParams field when they run, not when the dialog is
            // created.
            int type = awardParams[KeyAwardType];
            int awardAmount = awardParams[KeyAwardAmount];
            switch (type)
            {
                //鱼
                case 0:
                {
                    GameObject fishAwardDialog =
                        DialogFactory.CreateDialog(DialogFactory.DialogName.PitBoxAwardDialog);
                    // For fish, -1 is passed where the diamond branch passes the current diamond
                    // total. The first callback only closes the dialog and leaves the box on the
                    // pit. The second closes it, removes the box and broadcasts the reward without
                    // any server call.
                    fishAwardDialog.GetComponent<PitBoxAwardDialog>()
                        ?.InitInfo("恭喜获得" + awardAmount + "条鱼", -1, () =>
                            {
                                if (fishAwardDialog != null)
                                {
                                    fishAwardDialog.GetComponent<PitBoxAwardDialog>()?.ResetRequestingTag();
                                    DialogHelper.Dismiss(fishAwardDialog);
                                }
                            },
                            () =>
                            {
                                if (fishAwardDialog != null)
                                {
                                    fishAwardDialog.GetComponent<PitBoxAwardDialog>()?.ResetRequestingTag();
                                    DialogHelper.Dismiss(fishAwardDialog);
                                }

                                // Removing the box lowers the manager's count, so another box can
                                // be placed after the next interval.
                                DismissBox();
                                MessageCenter.SendMessage(MessageManager.PitBoxReward,
                                    new KeyValuesUpdate(MessageManager.PitBoxReward, awardParams));
                            }, "宝箱奖励"
                        );
                    break;
                }
                //钻石
                case 1:
                {
                    GameObject coinsAwardDialog =
                        DialogFactory.CreateDialog(DialogFactory.DialogName.PitBoxAwardDialog);
                    // Formats the amount with TransUnit and passes the player's stored diamond
                    // total to the dialog.
                    coinsAwardDialog.GetComponent<PitBoxAwardDialog>()?.InitInfo(
                        "恭喜获得" + CoinsConvertUtils.TransUnit(awardAmount) + "钻石",
                        PlayerPrefsUtils.GetTotalDiamonds(), () =>
                        {
                            if (coinsAwardDialog != null)
                            {
                                coinsAwardDialog.GetComponent<PitBoxAwardDialog>()
                                    ?.ResetRequestingTag();
                                DialogHelper.Dismiss(coinsAwardDialog);
                            }
                        }, () =>
                        {
                            // The claim goes to the server first; the broadcast, dialog close and
                            // box removal run only in the success callback. On failure a network
                            // error is shown, the box stays on the pit, and the dialog stays open
                            // with its requesting tag reset.
                            ApiRepository.Instance.ClaimDiamondsReward((int)ApiRepository.DiamondsRewardType.PitBox,
                                awardAmount,
                                (s) =>
                                {
                                    MessageCenter.SendMessage(MessageManager.PitBoxReward,
                                        new KeyValuesUpdate(MessageManager.PitBoxReward, awardParams));
                                    if (coinsAwardDialog != null)
                                    {
                                        coinsAwardDialog.GetComponent<PitBoxAwardDialog>()
                                            ?.ResetRequestingTag();
                                        DialogHelper.Dismiss(coinsAwardDialog);
                                    }

                                    DismissBox();
                                },
                                (c, m) =>
                                {
                                    ToastManager.ShowNetError();
                                    if (coinsAwardDialog != null)
                                    {
                                        coinsAwardDialog.GetComponent<PitBoxAwardDialog>()
                                            ?.ResetRequestingTag();
                                    }
                                });
                        }, "宝箱奖励"
                    );
                    break;
                }
            }
        }
    }
}
