/*
 * Withdrawal panel: each time it is enabled it fetches the withdraw state and fills six amount
 * toggles, the diamond balance and the bound account. Each toggle's WithdrawItem keeps the amount
 * and type that OnWithdrawButtonDown later sends for the toggle that is on. Server error codes
 * become toasts, and closing refreshes the personal center.
 */
using UnityEngine;
using UnityEngine.UI;

public class WithdrawPanel : MonoBehaviour
{
    private Text diamond_txt;
    private Text account_txt;
    private Button bind_btn;

    /// <summary>
    /// Its children must each carry a Toggle and a WithdrawItem, since OnWithdrawButtonDown reads
    /// both from every child.
    /// </summary>
    public Transform parent;
    public GameObject withdrawRecordPanel;
    public GameObject bindPanel;

    private void Awake()
    {
        diamond_txt = transform.Find("DownPanel").Find("Panel1").transform.Find("DiamondCount_txt").GetComponent<Text>();
        account_txt = transform.Find("DownPanel").Find("Panel2").Find("Account").Find("Account_txt").GetComponent<Text>();
        bind_btn = transform.Find("DownPanel").Find("Panel2").Find("Account").Find("Bind_btn").GetComponent<Button>();

        transform.Find("TopPanel").Find("Close_btn").GetComponent<Button >().onClick.AddListener(OnCloseButtonDown);
        transform.Find("DownPanel").Find("Panel1").Find("WithdrawRecord_btn").GetComponent<Button >().onClick.AddListener(OnWithdrawRecordButtonDown);
        bind_btn.onClick.AddListener(OnBindButtonDown);
        transform.Find("DownPanel").Find("Panel2").Find("Withdraw_btn").GetComponent<Button >().onClick.AddListener(OnWithdrawButtonDown);
    }

    private void OnEnable()
    {
        UpdateWithdrawPanel();
    }

    /// <summary>
    /// 更新提现面板
    /// </summary>
    public void UpdateWithdrawPanel()
    {
        ApiRepository.Instance.WithdrawState(delegate (WithdrawStateData data)
        {
            // A null response leaves the panel showing its previous values.
            if (data == null) return;

            // The diamond count is written twice, once as diamonds and once as yuan, so one
            // diamond shows as one yuan: 30 gives 30 followed by =30元 in smaller grey text.
            diamond_txt.text = string.Format("{0} <size=25><color=#666666>={1}元</color></size>", data.diamond, data.diamond);

            // Exactly six children of this ToggleGroup are filled, so limitAndCountList must hold
            // at least six entries.
            Transform toggleGroup_tf = transform.Find("DownPanel").Find("Panel2").Find("WithdrawSum").Find("ToggleGroup").transform;
            for (int i = 0; i < 6; i++)
            {
                Text txt1 = toggleGroup_tf.GetChild(i).Find("txt1").GetComponent<Text>();
                Text txt2 = toggleGroup_tf.GetChild(i).Find("txt2").GetComponent<Text>();
                GameObject img = toggleGroup_tf.GetChild(i).Find("img").gameObject;
                GameObject unlockGo = null;
                // Only the sixth child has an UnlockGo, and unlockGo stays null for the others, so
                // the type 3 branch below needs type 3 entries at index 5.
                if (i == 5) 
                {
                    unlockGo = toggleGroup_tf.GetChild(i).Find("UnlockGo").gameObject;
                }

                // The same limit is shown in both labels and as the diamond cost.
                txt1.text = string.Format("{0}元", data.limitAndCountList[i].limit);
                txt2.text = string.Format("{0}元", data.limitAndCountList[i].limit);
                txt2.transform.Find("Info_txt").GetComponent<Text>().text = string.Format("消耗{0}钻石", data.limitAndCountList[i].limit);

                // The limit is stored as a float count and later sent as the withdraw amount.
                toggleGroup_tf.GetChild(i).GetComponent<WithdrawItem>().count = (float)data.limitAndCountList[i].limit;
                toggleGroup_tf.GetChild(i).GetComponent<WithdrawItem>().type = data.limitAndCountList[i].type;
                // Type 3 turns the item's tooltip on; any other type turns it off.
                if (data.limitAndCountList[i].type ==3)
                {
                    toggleGroup_tf.GetChild(i).GetComponent<WithdrawItem>().showTooltip = true;
                }
                else
                {
                    toggleGroup_tf.GetChild(i).GetComponent<WithdrawItem>().showTooltip = false;
                }

                // The account display does not depend on i, so each pass sets it to the same
                // state: a null or empty thirdParty shows the bind button, otherwise the account
                // text.
                if (data.thirdParty == null || data.thirdParty == "")
                {
                    account_txt.gameObject.SetActive(false);
                    bind_btn.gameObject.SetActive(true);
                }
                else
                {
                    account_txt.gameObject.SetActive(true);
                    bind_btn.gameObject.SetActive(false);
                    account_txt.text = data.thirdParty;
                }

                // The img marker shows for types 0 and 3 only.
                if (data.limitAndCountList[i].type == 0 || data.limitAndCountList[i].type == 3)
                {
                    img.SetActive(true);
                }
                else
                {
                    img.SetActive(false);
                }

                if (data.limitAndCountList[i].type == 3)
                {
                    // State "0" shows one label and "1" another, and any other state hides the
                    // unlock marker.
                    if(data.limitAndCountList[i].state == "0")
                    {
                        unlockGo.SetActive(true);
                        unlockGo.transform.Find("txt").GetComponent<Text>().text = "待解锁";
                    }
                    else if (data.limitAndCountList[i].state == "1")
                    {
                        unlockGo.SetActive(true);
                        unlockGo.transform.Find("txt").GetComponent<Text>().text = "明日可提";
                    }
                    else
                    {
                        unlockGo.SetActive(false);
                    }
                }
            }
        }, delegate (int code, string msg)
        {
        });
    }

    /// <summary>
    /// 提现按键
    /// </summary>
    private void OnWithdrawButtonDown()
    {
        float count = 0f;
        int type = 0;

        // Every child is checked, so if several toggles are on the last one wins; if none is on,
        // count 0 and type 0 are sent.
        foreach (Transform tf in parent.transform)
        {
            if (tf.GetComponent<Toggle>().isOn)
            {
                count = tf.GetComponent<WithdrawItem>().count;
                type = tf.GetComponent<WithdrawItem>().type;
            }
        }

        // A success sends counter "3", shows a toast and refetches the panel.
        ApiRepository.Instance.CreateWithdrawOrder(count, type, delegate (string s)
        {
            CounterUtils.SendFuncClickCounter("3");
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("提交成功～", 1f);
            UpdateWithdrawPanel();
        }, delegate (int c, string m)
        {
            // Codes 24, 47, 49, 54, 55 and 66 map to their own toasts; any other error code shows
            // nothing.
            switch (c)
            {
                case 24:
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("绑定的账户存在问题～", 1f);
                    break;
                case 47:
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("提现金额不足～", 1f);
                    break;
                case 49:
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("金额已被提现～", 1f);
                    break;
                case 54:
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("重复提交订单～", 1f);
                    break;
                case 55:
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("暂未解锁该提现机会～", 1f);
                    break;
                case 66:
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("请完善账户信息～", 1f);
                    break;
            }
        });

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 提现记录
    /// </summary>
    private void OnWithdrawRecordButtonDown()
    {
        // This panel stays active while the record panel is shown.
        withdrawRecordPanel.SetActive(true);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 绑定账户
    /// </summary>
    private void OnBindButtonDown()
    {
        // The bind panel opens without hiding this panel, so OnEnable does not run again when the
        // bind panel closes.
        bindPanel.SetActive(true);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 关闭按键
    /// </summary>
    private void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        // After hiding, the personal center panel is asked to update itself.
        SingletonTemplate<UIManager>.Instance.preparePanel.personalCenterPanel.GetComponent<PersonalCenter>().UpdatePersonCenterPanel();

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
