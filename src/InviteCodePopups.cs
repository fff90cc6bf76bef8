/*
 * Lets the player enter an invite code, which confirming checks with the server. A successful
 * check and closing both hand over to LoginManager's progress bar, so the flow continues whether
 * or not a code is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteCodePopups : MonoBehaviour
{
    public InputField inviteCode_if;
    public Text sign_txt;
    private void Awake()
    {
        transform.Find("Popups").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(OnConfirmButtonDown);
        transform.Find("Popups").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    private void OnEnable()
    {
        sign_txt.text = "";
    }

    //点击确定邀请码按钮
    private void OnConfirmButtonDown()
    {
        // Only an empty field is caught locally; every other check and every failure code end in
        // the same error text.
        if (inviteCode_if.text == "")
        {
            sign_txt.text = "邀请码错误";
            return;
        }
        ApiRepository.Instance.CheckInviteCode(
            inviteCode_if.text, 
            (string s) =>
            {
                sign_txt.text = "";
                // On this path the popup is hidden through LoginManager, whereas the close path
                // deactivates it directly.
                LoginManager.Instance.HideInviteCodePopups();
                LoginManager.Instance.ShowProgressBar();
            },
            (int c, string m) =>
            {
                sign_txt.text = "邀请码错误";
            });
        //播放音效
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        //震动反馈
        MultHaptic.HapticMedium();
    }

    //点击关闭按钮
    private void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        LoginManager.Instance.ShowProgressBar();
        //播放音效
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        //震动反馈
        MultHaptic.HapticMedium();
    }
}
