/*
 * Lists withdrawal records. Every OnEnable requests ApiRepository.WithdrawRecord and fills one row
 * per entry in panel. Each row shows the amount, date and a state label, and the failure-reason
 * button appears only for failed states. An empty list shows emptyPage. The close button
 * deactivates the panel with a sound and a haptic tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawRecord : MonoBehaviour
{
    public GameObject withdrawRecordItem;
    public GameObject emptyPage;
    public Transform panel;


    void Awake()
    {
        transform.Find("TopPanel").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    void OnEnable()
    {
        UpdateWithdrawRecordPanel();
    }

    private void UpdateWithdrawRecordPanel()
    {
        // Failures are ignored, and the list stays as it was.
        ApiRepository.Instance.WithdrawRecord((WithdrawRecordData data) =>                                                            //发送网络请求
        {
            // A null payload changes nothing, so the previous list stays on screen.
            if (data == null)
            {
                return;
            }

            if (data.content.Count == 0)
            {
                emptyPage.SetActive(true);
            }
            else
            {
                emptyPage.SetActive(false);
            }

            // Existing children are reused by index. Extra children left over from a longer
            // earlier list are hidden, not removed.
            int needCount = data.content.Count;                                                                                                                               //需要生成的对象数
            int nowCount = panel.childCount;                                                                                                                                  //已有存在的对象数

            for (int i = 0; i < needCount; i++)
            {
                GameObject go = null;
                // Row i already exists when i <= nowCount - 1. For example, with 3 rows and 5
                // entries, rows 0 to 2 are reused and two new ones are instantiated.
                if (i <= nowCount - 1)
                {
                    go = panel.GetChild(i).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = Instantiate(withdrawRecordItem, panel);
                }

                Text earn_txt = go.transform.Find("Earn_txt").GetComponent<Text>();                                                                                            //生成提现记录
                Text date_txt = go.transform.Find("Date_txt").GetComponent<Text>();
                Text state_txt = go.transform.Find("State_txt").GetComponent<Text>();
                GameObject failReason_btn = go.transform.Find("FailReason_btn").gameObject;
                GameObject sign = go.transform.Find("Sign").gameObject;

                // The amount is shown at an enlarged size followed by the yuan unit, so 1.5
                // renders as <size=45>1.5</size>元.
                earn_txt.text = string.Format("<size=45>{0}</size>元", data.content[i].amount);
                date_txt.text = data.content[i].createTime;
                int state = data.content[i].state;

                // States 0, 1 and 2 read as in progress and 5 as succeeded. Any other value reads
                // as failed and shows the reason button.
                if (state == 0 || state == 1 || state == 2)
                {
                    state_txt.text = string.Format("<color=#FDA925>提现中</color>");
                    failReason_btn.SetActive(false);
                }
                else if (state == 5)
                {
                    state_txt.text = string.Format("<color=#2F90FF>提现成功</color>");
                    failReason_btn.SetActive(false);
                }
                else
                {
                    state_txt.text = string.Format("<color=#333333>提现失败</color>");
                    failReason_btn.SetActive(true);
                }

                // Only the last row shows its Sign object.
                if (i == needCount - 1)
                {
                    sign.SetActive(true);
                }
                else
                {
                    sign.SetActive(false);
                }
            }

            // For example, 5 existing rows and 2 entries now hide rows 2 to 4.
            for (int i = needCount; i < nowCount; i++)
            {
                panel.GetChild(i).gameObject.SetActive(false);
            }
        }, (int c, string m) => {  });
    }

    private void OnCloseButtonDown()                                                                //关闭面板
    {
        gameObject.SetActive(false);                                                                //关闭自己
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
