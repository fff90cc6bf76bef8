/*
 * Drives the daily task panel: it fetches the day's task data, then draws the active-point bar,
 * the two reward boxes and a pooled list of task rows. A row tap either leaves for the task or
 * opens a DiamondsAwardDialog whose single and double callbacks call GetTaskReward. A claimable
 * box opens a coin or diamond dialog whose callbacks call GetActiveBoxReward. Each successful
 * claim dismisses that dialog, signals a currency and task-state refresh, and fetches the data
 * again, which redraws everything. The last response is kept in _dailyTaskEntity, which ResetData
 * clears.
 */
using System;
using System.Collections.Generic;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using DG.Tweening;
using FishGame.Entity;
using FishGame.Message;
using FishGame.Utils;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace FishGame.UI.Dialog
{
    public class DailyTask : MonoBehaviour
    {
        public GameObject taskDialog;
        
        public Image activeProgress;

        public Text txtTodayActive;

        public Image imgBox50;

        public Image imgBox100;

        public Transform taskGradLayout;

        public GameObject itemPrefabs;

        /// <summary>
        /// Holds the latest task data. It is null before the first successful fetch and after
        /// ResetData, and while null both box handlers return early.
        /// </summary>
        private DailyTaskEntity _dailyTaskEntity;

        /// <summary>
        /// Pool of row objects. It grows when the task list gets longer and never shrinks; extra
        /// rows are only hidden.
        /// </summary>
        private readonly List<GameObject> _taskItemList = new List<GameObject>();

        /// <summary>
        /// Sprites indexed by box state: index 0 for state 0, index 1 for state 1, and index 2 for
        /// any other state.
        /// </summary>
        private readonly string[] imgBox50Path =
            {"UI/Sprite/icon_task_box50", "UI/Sprite/icon_task_box50_canclaim", "UI/Sprite/icon_task_box50_complete"};

        private readonly string[] imgBox100Path =
        {
            "UI/Sprite/icon_task_box100", "UI/Sprite/icon_task_box100_canclaim", "UI/Sprite/icon_task_box100_complete"
        };
        
        /// <summary>
        /// DOTween ids for each box's wobble, so the wobble can be killed by name.
        /// </summary>
        private const string Box50Remind = "Box50Remind";

        private const string Box100Remind = "Box100Remind";

        /// <summary>
        /// 初始化任务数据
        /// </summary>
        public void InitData()
        {
            requestTaskList();
        }

        /// <summary>
        /// 请求日常任务列表
        /// </summary>
        private void requestTaskList()
        {
            // A null response is ignored and leaves the panel as it was. A failed request only
            // shows a network-error toast.
            ApiRepository.Instance.DailyTask(data =>
                {
                    if (data != null)
                    {
                        _dailyTaskEntity = data;
                        // The cast to float keeps the division fractional: 30 of 100 points gives
                        // a fill of 0.3 rather than 0.
                        activeProgress.fillAmount = data.currentActivePoint / (float) data.totalActivePoint;
                        txtTodayActive.text = data.currentActivePoint.ToString();
                        
                        // Both wobbles are stopped before the states are read, so a box that is no
                        // longer claimable stops moving. The kill also sets its rotation back to
                        // zero.
                        KillBoxRemind(Box50Remind);
                        KillBoxRemind(Box100Remind);

                        // State 1 gets the claimable sprite plus the wobble. State 0 uses the
                        // first sprite, and every other value uses the last.
                        switch (data.smallBoxState)
                        {
                            case 0:
                                imgBox50.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(imgBox50Path[0], false);
                                break;
                            case 1: 
                                StartBoxRemind(imgBox50.transform, Box50Remind);
                                imgBox50.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(imgBox50Path[1], false);
                                break;
                            default:
                                imgBox50.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(imgBox50Path[2], false);
                                break;
                        }

                        switch (data.bigBoxState)
                        {
                            case 0:
                                imgBox100.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(imgBox100Path[0], false);
                                break;
                            case 1:
                                StartBoxRemind(imgBox100.transform, Box100Remind);
                                imgBox100.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(imgBox100Path[1], false);
                                break;
                            default:
                                imgBox100.sprite = SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>(imgBox100Path[2], false);
                                break;
                        }

                        OnTaskListUpdate(data.userDailyTaskInfos);
                    }
                },
                (c, m) =>
                {
                    ToastManager.ShowNetError();
                });
        }

        private void OnTaskListUpdate(List<UserDailyTaskInfosItem> taskList)
        {
            // Reuses row objects. With 5 pooled rows and 7 tasks, diff is 2 and two rows are
            // created. With 5 rows and 3 tasks, indices 4 and 3 are hidden and rows 0 to 2 are
            // filled.
            int diff = taskList.Count - _taskItemList.Count;

            if (diff > 0)
            {
                for (int i = 0; i < diff; i++)
                {
                    // New rows are parented without keeping their world position, so the layout
                    // places them. They stay hidden until the fill loop below shows them.
                    GameObject itemInstance = Instantiate(itemPrefabs, taskGradLayout.position, Quaternion.identity);
                    itemInstance.transform.SetParent(taskGradLayout, false);
                    itemInstance.SetActive(false);
                    _taskItemList.Add(itemInstance);
                }
            }

            if (_taskItemList.Count > taskList.Count)
            {
                for (int i = _taskItemList.Count; i > taskList.Count; i--)
                {
                    _taskItemList[i - 1].SetActive(false);
                }
            }

            for (int i = 0; i < taskList.Count; i++)
            {
                UserDailyTaskInfosItem taskItemEntity = taskList[i];
                GameObject itemInstance = _taskItemList[i];
                // Children are looked up by name, so the prefab must contain TextName,
                // TextAwardAmount, IconAward, TextActiveAmount, TextProgress and BtnAction.
                itemInstance.transform.Find("TextName").GetComponent<Text>().text = taskItemEntity.taskName;
                itemInstance.transform.Find("TextAwardAmount").GetComponent<Text>().text =
                    taskItemEntity.rewardDiamond.ToString();
                itemInstance.transform.Find("IconAward").GetComponent<Image>().sprite =
                    SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_diamonds", false);
                itemInstance.transform.Find("TextActiveAmount").GetComponent<Text>().text =
                    taskItemEntity.activePoint.ToString();
                itemInstance.transform.Find("TextProgress").GetComponent<Text>().text =
                    $"进度{taskItemEntity.completionTimes}/{taskItemEntity.limitTimes}";
                Image imgActionBtn = itemInstance.transform.Find("BtnAction").GetComponent<Image>();
                // completed selects the button sprite: 1 for claim, 0 for go, and anything else
                // for done. OnTaskBtnClick branches on the same values.
                if (taskItemEntity.completed == 1)
                {
                    imgActionBtn.sprite =
                        SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_task_claim", false);
                }
                else if (taskItemEntity.completed == 0)
                {
                    imgActionBtn.sprite =
                        SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_task_go", false);
                }
                else
                {
                    imgActionBtn.sprite =
                        SUIFW.ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_task_complete", false);
                }

                // The handler is assigned, not added, so a reused row drops the task it showed
                // before. taskItemEntity is declared inside the loop, so each lambda keeps its own
                // task.
                EventTriggerListener.Get(imgActionBtn.gameObject).onClick = (onClick) =>
                {
                    OnTaskBtnClick(taskItemEntity);
                };
                itemInstance.SetActive(true);
            }
        }

        private void OnTaskBtnClick(UserDailyTaskInfosItem taskItemEntity)
        {
            switch (taskItemEntity.completed)
            {
                case 0:
                    // For state 0, the game task also sends the open-game message, and any state-0
                    // tap closes the task dialog.
                    if (taskItemEntity.taskId == DailyTaskIdEnum.PLAY_LITTLE_GAME)
                    {
                        MessageManager.SendOpenEatFishGame();
                    }
                    taskDialog.GetComponent<TaskDialog>().OnCloseBtnClickEvent();
                    break;
                case 1:
                    CounterUtils.SendTaskCounter(taskItemEntity.taskId.ToString());
                    CounterUtils.SendFeatureClickCounter(CounterUtils.FeatureClickSceneId.daily_task);
                    // For state 1, counters are sent and a diamond dialog opens with counter scene
                    // 4. Its single and double callbacks claim the same task, with isDouble false
                    // or true.
                    GameObject awardDialog =
                        DialogFactory.CreateDialog(DialogFactory.DialogName.DiamondsAwardDialog, null);
                    awardDialog.GetComponent<DiamondsAwardDialog>()?.InitInfo(AppConst.GetDailyTaskADSceneID(), 4,
                        $"恭喜获得{taskItemEntity.rewardDiamond}钻石和{taskItemEntity.activePoint}活跃值",
                        PlayerPrefsUtils.GetTotalDiamonds(), RewardChannel.DiamondsBubble,
                        () => { GetTaskReward(taskItemEntity.taskId, false, awardDialog); },
                        () => { GetTaskReward(taskItemEntity.taskId, true, awardDialog); }, "任务达成");
                    Debug.Log("OnTaskBtnClick 1");
                    break;
                // Finished tasks and unknown states only log.
                case 2:
                    Debug.Log("OnTaskBtnClick 2");
                    break;
                default:
                    Debug.Log("OnTaskBtnClick other");
                    break;
            }
        }

        /// <summary>
        /// 获取任务奖励
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="isDouble"></param>
        private void GetTaskReward(int taskId, bool isDouble,GameObject dialog)
        {
            // isDouble is sent as 1 or 0. On success, the diamond total refreshes the main page as
            // currency type 2, the dialog is dismissed, and InitData fetches the list again. A
            // null response or an error clears the dialog's requesting flag so its buttons work
            // again, and leaves the dialog open.
            ApiRepository.Instance.ClaimDailyTaskReward(taskId, isDouble ? 1 : 0,
                data =>
                {
                    if (data != null)
                    {
                        MessageManager.SendRefreshMainPageCurrencyMsg(2, data.diamond, true);
                        MessageManager.SendCheckTaskState();
                        DialogHelper.Dismiss(dialog, true);
                        InitData();
                    }
                    else
                    {
                        dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                        ToastManager.ShowNetError();
                    }
                },
                (c, m) =>
                {
                    dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                    ToastManager.ShowNetError();
                });
        }
        
        /// <summary>
        /// 显示50活跃值宝箱奖励
        /// </summary>
        public void Show50ActiveBoxRewardDialog()
        {
            // Opens the dialog only when the data is loaded and the small box is in state 1, the
            // same state that starts its wobble.
            if (_dailyTaskEntity == null || _dailyTaskEntity.smallBoxState != 1) return;
            CounterUtils.SendActivityBoxCounter(1);
            CounterUtils.SendFeatureClickCounter(CounterUtils.FeatureClickSceneId.active_box);
            GameObject coinsAwardDialog =
                DialogFactory.CreateDialog(DialogFactory.DialogName.CoinsAwardDialog, null);

            // Counter scene 6 is shared by both boxes. The callbacks read the amount when tapped,
            // not when the dialog opens, and fall back to 0 if ResetData has cleared the data in
            // between.
            coinsAwardDialog.GetComponent<CoinsAwardDialog>()?.InitInfo(AppConst.GetActiveBoxADSceneID(), 6,
                "恭喜获得" + CoinsConvertUtils.TransUnit(_dailyTaskEntity.smallBoxAmount) + "鱼币",
                PlayerPrefsUtils.GetTotalCoins(), RewardChannel.DailyTask,
                () => { GetActiveBoxReward(1, _dailyTaskEntity?.smallBoxAmount ?? 0, false, coinsAwardDialog); },
                () => { GetActiveBoxReward(1, _dailyTaskEntity?.smallBoxAmount ?? 0, true, coinsAwardDialog); }, "活跃宝箱");
        }

        /// <summary>
        /// 显示100活跃值宝箱奖励
        /// </summary>
        public void Show100ActiveBoxRewardDialog()
        {
            // Same gate and flow as the small box, but uses the big box's state and amount, box
            // type 2 and a diamond dialog.
            if (_dailyTaskEntity == null || _dailyTaskEntity.bigBoxState != 1) return;
            CounterUtils.SendActivityBoxCounter(2);
            CounterUtils.SendFeatureClickCounter(CounterUtils.FeatureClickSceneId.active_box);
            GameObject awardDialog =
                DialogFactory.CreateDialog(DialogFactory.DialogName.DiamondsAwardDialog, null);
            awardDialog.GetComponent<DiamondsAwardDialog>()?.InitInfo(AppConst.GetActiveBoxADSceneID(), 6,
                "恭喜获得" + _dailyTaskEntity.bigBoxAmount + "钻石",
                PlayerPrefsUtils.GetTotalDiamonds(), RewardChannel.DailyTask,
                () => { GetActiveBoxReward(2, _dailyTaskEntity?.bigBoxAmount ?? 0, false, awardDialog); },
                () => { GetActiveBoxReward(2, _dailyTaskEntity?.bigBoxAmount ?? 0, true, awardDialog); }, "活跃宝箱");
        }

        /// <summary>
        /// type is the box number (1 or 2) and is also passed as the currency type of the main-page
        /// refresh. This matches the coin dialog opened for box 1 and the diamond dialog opened for
        /// box 2.
        /// </summary>
        private void GetActiveBoxReward(int type, double amount, bool isDouble,GameObject dialog)
        {
            // ResetData can clear the data while the dialog is open. In that case no request is
            // sent and the dialog stays usable.
            if (_dailyTaskEntity == null)
            {
                // Both reset calls are made because the dialog may be either type. GetComponent
                // returns null for the absent one, and the ?. skips it.
                dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                dialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                ToastManager.ShowNetError();
                return;
            }
            // On success, the flag is cleared, the dialog is dismissed, and requestTaskList
            // redraws the boxes with their new states. On a null response or an error, only the
            // flag is cleared and a toast is shown.
            ApiRepository.Instance.ClaimDailyActiveBox(type, amount, isDouble ? 1 : 0,
                data =>
                {
                    if (data != null)
                    {
                        MessageManager.SendRefreshMainPageCurrencyMsg(type, data.amount, true);
                        MessageManager.SendCheckTaskState();
                        dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                        dialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                        DialogHelper.Dismiss(dialog, true);
                        requestTaskList();
                    }
                    else
                    {
                        dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                        dialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                        ToastManager.ShowNetError();
                    }
                },
                (c, m) =>
                {
                    dialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                    dialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                    ToastManager.ShowNetError();
                });
        }

        /// <summary>
        /// 重置当前任务数据
        /// </summary>
        public void ResetData()
        {
            // With the entity cleared, both box handlers return early until the next successful
            // fetch.
            _dailyTaskEntity = null;
            KillBoxRemind(Box50Remind);
            KillBoxRemind(Box100Remind);
        }
        
        private void KillBoxRemind(string name)
        {
            DOTween.Kill(name);
        }

        private void StartBoxRemind(Transform tf, string name)
        {
            // Any running wobble with this id is killed first, so sequences never stack on one
            // transform.
            KillBoxRemind(name);
            Sequence mySequence = DOTween.Sequence();
            // Each rotation takes 0.2 s, swinging to +20 and then -20 degrees. The Yoyo loop with
            // -1 plays them forward and back without end.
            Tweener rotListLeft = tf.DOLocalRotate(new Vector3(0, 0, 20), 0.2f);
            Tweener rotListRight = tf.DOLocalRotate(new Vector3(0, 0, -20), 0.2f);
            mySequence.Append(rotListLeft);
            mySequence.Append(rotListRight);
            mySequence.SetLoops(-1, LoopType.Yoyo);
            // The id lets KillBoxRemind stop the sequence by name. The one-second delay comes
            // before the first swing.
            mySequence.SetId(name);
            mySequence.SetDelay(1);
            // Killing the sequence mid-swing would leave the box tilted, so the kill callback sets
            // it upright.
            mySequence.OnKill(() =>
            {
                tf.localRotation = Quaternion.Euler(0, 0, 0);
            });
        }
    }
}
