/*
 * Invite-code popup: an empty code is rejected locally. Otherwise the code is sent to the server,
 * and a success closes both this popup and the bind panel and shows a toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteCodePopups2 : MonoBehaviour
{
    public InputField inviteCode_if;        //邀请码
    public Text sign_txt;
    public GameObject bindPanel;

    private void Awake()
    {
        // Buttons are found by path under the Popups child, so renaming either object breaks this
        // lookup in Awake.
        transform.Find("Popups").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(OnConfirmButtonDown);
        transform.Find("Popups").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    private void OnEnable()
    {
        // Clears any earlier error each time the popup is shown.
        sign_txt.text = "";
    }

    /// <summary>
    /// 确认按键
    /// </summary>
    private void OnConfirmButtonDown()
    {
        if (inviteCode_if.text == "")
        {
            sign_txt.text = "邀请码错误";
            return;
        }

        // Only the success callback closes the popups; a failure leaves them open with the error
        // text.
        ApiRepository.Instance.CheckInviteCode(inviteCode_if.text, delegate (string s)
        {
            sign_txt.text = "";
            bindPanel.SetActive(false);
            gameObject.SetActive(false);
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("绑定成功", 1f);
        }, delegate (int c, string m)
        {
            sign_txt.text = "邀请码错误";
        });

        // Sound and haptics play at once, before the server answers.
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 关闭按键
    /// </summary>
    private void OnCloseButtonDown()
    {
        bindPanel.SetActive(false);
        gameObject.SetActive(false);
        SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("绑定成功", 1f);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
