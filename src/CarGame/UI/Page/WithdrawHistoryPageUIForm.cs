/*
 * Lists the player's withdrawal records using a fixed pool of rows. Awake creates 30 hidden rows
 * from the prefab once. On each enable, unless checkFastDouble flags a quick repeat, all rows are
 * hidden and the history is requested. The reply fills and shows one pooled row per record, in
 * order. Failed records show a tappable container that opens failedReasonDialog, and
 * DismissReasonDialog hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using SUIFW;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CarGame.Utils.Toast;

namespace CarGame.UI.Page
{
    public class WithdrawHistoryPageUIForm : BaseUIForm
    {
        public GameObject taskItemPrefab;
        public Transform taskGradLayout;
        public GameObject iconEmpty;
        public GameObject failedReasonDialog;
        public ScrollRect historyScroll;
        public void OnBackBtnClickEvent()
        {
            ClosePage();
        }
        private void ClosePage()
        {
            CloseUIForm();
        }
        void OnEnable()
        {
            if (checkFastDouble())
            {//防止双击
                return;
            }
            // Hidden here so the empty icon from an earlier visit does not show while the request
            // is pending.
            iconEmpty.SetActive(false);
            RequestHistoryList();
        }
        void Awake()
        {
            InitTaskListItem();
        }
        void InitTaskListItem()
        {
            // The pool holds 30 rows, and record i fills row i, so the rows used are the first
            // records in reply order.
            for (int i = 0; i < 30; i++)
            {
                GameObject taskItem = Instantiate(taskItemPrefab, taskGradLayout.position, Quaternion.identity);
                taskItem.transform.SetParent(taskGradLayout);
                taskItem.SetActive(false);
            }
        }
        void RequestHistoryList()
        {
            historyScroll.verticalNormalizedPosition = 1;
            int childCount = taskGradLayout.childCount;
            for (int i = 0; i < childCount; i++)
            {
                // Rows are hidden rather than destroyed, so the same pool is reused on every
                // request.
                taskGradLayout.GetChild(i).gameObject.SetActive(false);
            }
            // Only a successful reply changes the list. On failure the rows stay hidden, the empty
            // icon stays off, and no message is shown.
            ApiRepository.Instance.WithdrawHistory(data =>
            {
                if (data?.content != null && data.content.Count > 0)
                {
                    iconEmpty.SetActive(false);
                    for (int i = 0; i < data.content.Count; i++)
                    {
                        var item = data.content[i];
                        GameObject taskItem = taskGradLayout.GetChild(i).gameObject;
                        taskItem.SetActive(true);
                        Text amountText = taskItem.transform.Find("TextAmout").GetComponent<Text>();
                        // The amount is followed by a white, size-36 rich-text suffix, which needs
                        // rich text enabled on the Text component.
                        amountText.text = item.amount.ToString() + "<color=white><size=36>元</size></color>";
                        Text time = taskItem.transform.Find("TextTime").GetComponent<Text>();
                        time.text = item.createTime;
                        GameObject failedContainer = taskItem.transform.Find("ContainerFailed").gameObject;
                        Text stateText = taskItem.transform.Find("TextState").GetComponent<Text>();
                        // Assigning onClick replaces the previous handler, so reusing a pooled row
                        // does not stack listeners.
                        EventTriggerListener.Get(failedContainer).onClick = delegate (GameObject obj) {
                            ShowReasonDialog();
                        };
                        // Both state displays are reset before the branch, because a pooled row
                        // may still show the previous record's state.
                        failedContainer.SetActive(false);
                        stateText.gameObject.SetActive(false);
                        // States 0 to 2 show white in-progress text, and state 5 shows orange
                        // success text. Every other value counts as failed and shows the reason
                        // container.
                        if (item.state == 0 || item.state == 1 || item.state == 2)//"提现中"
                        {
                            ColorUtility.TryParseHtmlString("#FFFFFF", out var colorWhite);
                            stateText.gameObject.SetActive(true);
                            stateText.color = colorWhite;
                            stateText.text = "提现中";
                        }
                        else if (item.state == 5)//"打款成功"; 
                        {
                            ColorUtility.TryParseHtmlString("#FF9F00", out var colorYellow);
                            stateText.gameObject.SetActive(true);
                            stateText.color = colorYellow;
                            stateText.text = "提现成功";
                        }
                        else //"提现失败";
                        {
                            failedContainer.SetActive(true);
                        }
                    }
                }
                else
                {
                    iconEmpty.SetActive(true);
                }
            }, (c, m) =>
            {

            });
        }
        /// <summary>
        /// The dialog is shared by all rows, and nothing record-specific is passed to it here.
        /// </summary>
        void ShowReasonDialog()
        {
            failedReasonDialog.SetActive(true);
        }
        public void DismissReasonDialog()
        {
            failedReasonDialog.SetActive(false);
        }
    }
}
