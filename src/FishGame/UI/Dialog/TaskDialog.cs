/*
 * Drives a two-tab task dialog whose tabs swap a daily task container and a game task container.
 * Each time the object is enabled, it returns to the daily tab, scrolls both lists to the top and
 * has both containers load their data through InitData. The two tab handlers mirror each other.
 * The chosen button gets the selected sprite and a height of 138, the other gets the unselected
 * sprite and 126, and only the chosen container stays active. Closing resets only the daily
 * container, hides the dialog and calls MessageManager.SendShowingAutoCombineTexiao(true).
 */
using FishGame.Manager;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using FishGame.Message;
using DG.Tweening;
using CommonLibrary.Utils.CounterUtils;

namespace FishGame.UI.Dialog
{
    public class TaskDialog : MonoBehaviour
    {
        public Button btnDailyTask;
        public Button btnGameTask;
        public GameObject containerDailyTask;
        public GameObject containerGameTask;
        public ScrollRect dailyTaskScroll;
        public ScrollRect gameTaskScroll;

        private void OnEnable()
        {
            // Going through the click handler means the dialog sound also plays on every open.
            OnDailyTaskBtnClickEvent();
            dailyTaskScroll.verticalNormalizedPosition = 1;
            gameTaskScroll.verticalNormalizedPosition = 1;
            containerDailyTask.GetComponent<DailyTask>().InitData();
            containerGameTask.GetComponent<GameTask>().InitData();
        }

        public void OnDailyTaskBtnClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            btnDailyTask.GetComponent<Image>().sprite =
                ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/bg_task_selected");
            btnGameTask.GetComponent<Image>().sprite =
                ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/bg_task_unselected");

            containerDailyTask.SetActive(true);
            containerGameTask.SetActive(false);
            // Both button heights are set on each switch, so the previous tab's taller button
            // shrinks back to 126.
            btnGameTask.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 126);
            btnDailyTask.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 138);
        }

        public void OnGameTaskBtnClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);

            btnDailyTask.GetComponent<Image>().sprite =
                ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/bg_task_unselected");
            btnGameTask.GetComponent<Image>().sprite =
                ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/bg_task_selected");

            containerDailyTask.SetActive(false);
            containerGameTask.SetActive(true);
            btnDailyTask.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 126);
            btnGameTask.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 138);
        }

        public void OnCloseBtnClickEvent()
        {
            CloseDialog();
        }

        private void CloseDialog()
        {
            // Only DailyTask is reset here; GameTask keeps its state until the next InitData on
            // enable.
            containerDailyTask.GetComponent<DailyTask>().ResetData();
            gameObject.SetActive(false);
            MessageManager.SendShowingAutoCombineTexiao(true);
        }
    }
}
