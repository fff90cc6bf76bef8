/*
 * Shows the highest unlocked fish and a list of achievement tasks fetched from the server, reusing
 * row objects instantiated from itemPrefabs. InitData reads the unlocked level, fills the header
 * and requests the list. The response sets the next-reward header from the first task and refills
 * the rows. A row's button opens a coin or diamond award dialog for claimable tasks or closes the
 * task dialog for tasks still to do. A successful claim dismisses the award dialog and calls
 * InitData again, so the list is fetched anew.
 */
using System;
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Entity;
using CommonLibrary.Utils;
using CommonLibrary.Http;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using FishGame.Entity;
using FishGame.Manager;
using FishGame.Message;
using FishGame.Utils;
using FishGame.Utils.Ad;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace FishGame.UI.Dialog
{
    public class GameTask : MonoBehaviour
    {
        public GameObject taskDialog;
        public Text txtMaxUnLockLevel;
        public Text txtNextLevel;
        public Text txtNextLevelAward;
        public Image imgFish;
        public Image iconReward;
        public Transform taskGradLayout;
        public GameObject itemPrefabs;
        private List<UserAchievementTaskListItem> taskList = new List<UserAchievementTaskListItem>();
        /// <summary>
        /// Row objects instantiated so far; none is destroyed, and rows at or past the current task
        /// count are hidden.
        /// </summary>
        private readonly List<GameObject> _taskItemList = new List<GameObject>();
        private int _maxUnLockLevel;

        public void InitData()
        {
            _maxUnLockLevel = PlayerPrefsUtils.GetMaxUnLockFishLevel();
            // The stored level indexes AppConst.fishPic and AppConst.fishName directly.
            imgFish.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(AppConst.fishPic[_maxUnLockLevel]);
            txtMaxUnLockLevel.text = "Lv." + _maxUnLockLevel + " " +
                                     AppConst.fishName[_maxUnLockLevel];
            requestTaskList();
        }

        private void requestTaskList()
        {
            // Only a non-null response updates anything. An empty list leaves the header as it was
            // but still goes through OnTaskListUpdate, which hides every row; a request error only
            // shows the network toast.
            ApiRepository.Instance.GameTaskList(data => 
            {
                if (data != null)
                {
                    var currentTaskItem = data.Count > 0 ? data[0] : null;
                    if (currentTaskItem != null)
                    {
                        // A finished first task hides the reward icon and amount and clears the
                        // next-level text; otherwise its completionTimes is shown as the level
                        // that earns its rewardDiamond.
                        if (currentTaskItem.state == (int) TaskStatus.TASK_OVER)
                        {
                            iconReward.gameObject.SetActive(false);
                            txtNextLevelAward.gameObject.SetActive(false);
                            txtNextLevel.text = "";
                        }
                        else
                        {
                            iconReward.gameObject.SetActive(true);
                            txtNextLevelAward.gameObject.SetActive(true);
                            var nextLevel = currentTaskItem.completionTimes;
                            txtNextLevel.text = "下一奖励：Lv." + nextLevel + "获得";
                            txtNextLevelAward.text = currentTaskItem.rewardDiamond.ToString();
                        }
                    }

                    OnTaskListUpdate(data);
                }
            }, (c, m) =>
            {
                ToastManager.ShowNetError();
            });
            
        }
        private void OnTaskListUpdate(List<GameTaskEntity> taskList)
        {
            // New rows are instantiated inactive and parented with worldPositionStays false, so
            // they take the layout's local placement; with 10 tasks and 6 existing rows, 4 rows
            // are added.
            var count = Math.Abs(taskList.Count - _taskItemList.Count);
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    var go = Instantiate(itemPrefabs, taskGradLayout.position, Quaternion.identity);
                    go.transform.SetParent(taskGradLayout, false);
                    go.SetActive(false);
                    _taskItemList.Add(go);
                }
            }

            // Counts down from the last row, hiding each index at or past the task count: with 8
            // rows and 5 tasks, rows 7, 6 and 5 are hidden.
            if (_taskItemList.Count > taskList.Count)
            {
                for (int i = _taskItemList.Count; i > taskList.Count; i--)
                {
                    _taskItemList[i - 1].SetActive(false);
                }
            }
            
            // Row i shows task i and is activated at the end of its iteration.
            for (int i = 0; i < taskList.Count; i++)
            {
                var taskItemEntity = taskList[i];
                var taskItem = _taskItemList[i];
                var iconAward = taskItem.transform.Find("IconAward").GetComponent<Image>();
                // rewardType stays -1 when neither reward is positive; when both are, the diamond
                // branch runs last and wins, so the row shows diamonds.
                var rewardType = -1;
                if(taskItemEntity.rewardCoins >0)
                {
                    rewardType = (int) RewardChannel.Coin;
                    taskItem.transform.Find("TextAwardAmount").GetComponent<Text>().text =
                        CoinsConvertUtils.TransUnit(taskItemEntity.rewardCoins);
                    iconAward.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_coins");
                }
                if (taskItemEntity.rewardDiamond > 0)
                {
                    rewardType = (int) RewardChannel.DiamondsBubble;
                    taskItem.transform.Find("TextAwardAmount").GetComponent<Text>().text =
                        taskItemEntity.rewardDiamond.ToString();
                    iconAward.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_diamonds");
                }
                taskItem.transform.Find("TextName").GetComponent<Text>().text = taskItemEntity.taskName;
                taskItem.transform.Find("TextProgress").GetComponent<Text>().text =
                    "进度" + taskItemEntity.userCompletionTimes + "/" + taskItemEntity.completionTimes;
                var btnAction = taskItem.transform.Find("BtnAction").GetComponent<Image>();
                // Any state other than CLAIM_AWARD or GOTO gets the completed sprite.
                if (taskItemEntity.state == (int) TaskStatus.CLAIM_AWARD)
                {
                    btnAction.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_task_claim");
                }
                else if (taskItemEntity.state == (int) TaskStatus.GOTO)
                {
                    btnAction.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_task_go");
                }
                else
                {
                    btnAction.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_task_complete");
                }
                // Assigning onClick replaces the handler on a reused row; the closure captures
                // this iteration's rewardType and entity, so a click acts on the state from the
                // last fetch.
                EventTriggerListener.Get(btnAction.gameObject).onClick = m =>
                {
                    OnTaskBtnClick(rewardType,taskItemEntity);
                };
                taskItem.SetActive(true);
            }
        }


        /// <summary>
        /// Only claimable tasks open an award dialog, and a rewardType of -1 falls to the default
        /// and shows the network error toast. GOTO closes the enclosing TaskDialog; other states
        /// only log.
        /// </summary>
        private void OnTaskBtnClick(int rewardType, GameTaskEntity taskItemEntity)
        {
            switch (taskItemEntity.state)
            {
                case (int)TaskStatus.CLAIM_AWARD:
                    CounterUtils.SendFeatureClickCounter(CounterUtils.FeatureClickSceneId.game_task);
                    switch (rewardType)
                    {
                        case (int)RewardChannel.Coin:
                            var coinsAwardDialog =
                                DialogFactory.CreateDialog(DialogFactory.DialogName.CoinsAwardDialog, null);
                            // The first callback claims with isDouble false and the second with
                            // true; which one fires is up to CoinsAwardDialog.
                            coinsAwardDialog.GetComponent<CoinsAwardDialog>()?.InitInfo(AppConst.GetGameTaskADSceneID(),5,
                                "恭喜获得" + taskItemEntity.rewardCoins + "鱼币", PlayerPrefsUtils.GetTotalCoins(),
                                RewardChannel.GameTask, () =>
                                {
                                    GetTaskReward(rewardType, taskItemEntity.id, false, coinsAwardDialog);
                                }, () =>
                                {
                                    GetTaskReward(rewardType, taskItemEntity.id, true, coinsAwardDialog);
                                },"任务奖励");
                            break;
                        case (int) RewardChannel.DiamondsBubble:
                            var diamondsAwardDialog =
                                DialogFactory.CreateDialog(DialogFactory.DialogName.DiamondsAwardDialog, null);
                            // Same pattern as the coin case, with the diamond total and
                            // DiamondsAwardDialog.
                            diamondsAwardDialog.GetComponent<DiamondsAwardDialog>()?.InitInfo(AppConst.GetGameTaskADSceneID(),5, "恭喜获得" + taskItemEntity.rewardDiamond + "钻石",
                                PlayerPrefsUtils.GetTotalDiamonds(), RewardChannel.DiamondsBubble, () =>
                                {
                                    GetTaskReward(rewardType, taskItemEntity.id, false, diamondsAwardDialog);
                                }, () =>
                                {
                                    GetTaskReward(rewardType, taskItemEntity.id, true, diamondsAwardDialog);
                                },"任务达成");
                            break;
                        default:
                            ToastManager.ShowNetError();
                            break;
                    }
                    Debug.Log("OnTaskBtnClick 1");
                    break;
                case (int)TaskStatus.GOTO:
                    taskDialog.GetComponent<TaskDialog>().OnCloseBtnClickEvent();
                    break;
                case (int)TaskStatus.TASK_OVER:
                    Debug.Log("OnTaskBtnClick 2");
                    break;
                default:
                    Debug.Log("OnTaskBtnClick other");
                    break;
            }
        }

        /// <summary>
        /// isDouble is sent as 1 or 0.
        /// </summary>
        private void GetTaskReward(int rewardType, int taskId, bool isDouble, GameObject dialog)
        {
            ApiRepository.Instance.ClaimGameTaskReward(taskId, isDouble ? 1 : 0,
                data =>
                {
                    // The currency refresh gets 1 for a coin reward and 2 otherwise, along with
                    // the data returned by the server.
                    MessageManager.SendRefreshMainPageCurrencyMsg(rewardType == (int) RewardChannel.Coin ? 1 : 2, data);
                    // 发送检查任务红点消息
                    MessageManager.SendCheckTaskState();
                    dialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                    dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                    DialogHelper.Dismiss(dialog);
                    // Refetches the list so the claimed task shows its new state.
                    this.InitData();
                }, (c, m) =>
                {
                    // On failure the dialog stays open with its request guard cleared, so the
                    // player can try again.
                    dialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                    dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                   ToastManager.ShowNetError();
                });
        }
    }
}
