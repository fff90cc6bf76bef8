/*
 * Collects a name and an ID card number for real-name verification. Both fields are cleared each
 * time the panel opens, empty input is rejected locally, and anything else is sent to the server.
 * Success closes the panel, which also makes the personal-center panel reload so its real-name
 * button updates. Failures turn the returned code into a short-lived error popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RealName : MonoBehaviour
{
    private InputField name_if;
    private InputField identityCardNumber_if;
    public GameObject errorPanel;

    void Awake()
    {
        name_if = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("Name_if").GetComponent<InputField>();
        identityCardNumber_if = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("IdentityCardNumber_if").GetComponent<InputField>();

        transform.Find("TopPanel").transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        transform.Find("DownPanel").GetComponentInChildren<Button>().onClick.AddListener(OnConfirmButtonDown);
    }

    void OnEnable()
    {
        name_if.text = "";
        identityCardNumber_if.text = "";
    }

    /// <summary>
    /// Only emptiness is checked here; whether the values are valid is left to the server's error
    /// codes.
    /// </summary>
    private void OnConfirmButtonDown()                                                                                          //点击确定
    {
        string name = name_if.text;
        string identityCardNumber = identityCardNumber_if.text;

        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(identityCardNumber))
        {
            ShowErrorPopups("请输入正确的姓名和身份证号！");
            return;
        }

        ApiRepository.Instance.RealName(name, identityCardNumber, (string data) =>
        {
            OnCloseButtonDown();
        }, (int c, string m) =>                                                                                                     //如果失败
        {
            // Code 58 shows the already-verified message and 57 the ID-number message. Any other
            // code shows the combined name-and-ID message.
            if (c == 58)
            {
                ShowErrorPopups("此用户已被实名认证！");                                                      //如果已实名认证
                return;
            }

            if (c == 57)
            {
                ShowErrorPopups("请输入正确的身份证号！");                                                      //如果有其他错误
                return;
            }

            if (c == 58)
            {
                ShowErrorPopups("请输入正确的姓名！");                                                      //如果有其他错误
                return;
            }

            ShowErrorPopups("请输入正确的姓名和身份证号！");                                                      //如果有其他错误
        });
    }

    /// <summary>
    /// Reloads the personal-center panel through UIManager before hiding, so both a successful
    /// submit and the close button refresh it.
    /// </summary>
    private void OnCloseButtonDown()                                                                                            //点击关闭
    {
        UIManager.Instance.preparePanel.personalCenterPanel.GetComponent<PersonalCenter>().UpdatePersonCenterPanel();                    //更新个人面板
        gameObject.SetActive(false);                                                                                                     //关闭面板
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// Each call makes a new copy of errorPanel under this panel, 40 units above its centre, and
    /// puts the message in its first child Text. The copy is destroyed after one second, so quick
    /// repeated errors overlap.
    /// </summary>
    private void ShowErrorPopups(string signStr)                                                                                //错误弹窗
    {
        GameObject go = Instantiate(errorPanel);
        go.transform.SetParent(transform);
        go.transform.localPosition = new Vector3(0f, 40f);
        go.transform.GetComponentInChildren<Text>().text = signStr;
        Destroy(go, 1.0f);
    }
}
