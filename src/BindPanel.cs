/*
 * Binds an account to a name and account string, and for guests also to a phone number and an SMS
 * code. Awake picks one of two layouts from AppConst.isGuest and caches that layout's input
 * fields. In the non-guest layout the phone and code fields stay null, and the later methods treat
 * null as not asked for. Confirm validates locally and calls ApiRepository.Bind. The get-code
 * button sends a code and starts a 60 second countdown, which Update runs and OnEnable respects
 * when the panel reopens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BindPanel : MonoBehaviour
{
    private InputField account_if, name_if, phoneNumber_if, verifyCode_if;
    public Text sign1_txt, sign2_txt, cutdown_txt;
    public GameObject getCode_btn;
    public GameObject inviteCodePopups;
    public GameObject panel1, panel2;

    private void Awake()
    {
        // The layout is chosen only once, because Awake runs once per object; a later change of
        // AppConst.isGuest does not re-pick the fields.
        if (AppConst.isGuest)
        {
            panel1.SetActive(false);
            panel2.SetActive(true);
            account_if = panel2.transform.Find("Account").Find("Account_if").GetComponent<InputField>();
            name_if = panel2.transform.Find("Name").Find("Name_if").GetComponent<InputField>();
            phoneNumber_if = panel2.transform.Find("PhoneNumber").Find("InputField").GetComponent<InputField>();
            verifyCode_if = panel2.transform.Find("VerifyCode").Find("InputField").GetComponent<InputField>();
        }
        else
        {
            account_if = panel1.transform.Find("Account").Find("Account_if").GetComponent<InputField>();
            name_if = panel1.transform.Find("Name").Find("Name_if").GetComponent<InputField>();
            phoneNumber_if = null;
            verifyCode_if = null;
            panel1.SetActive(true);
            panel2.SetActive(false);
        }
        transform.Find("TopPanel").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        // Both layouts' confirm buttons share one handler, which tells the layouts apart by
        // whether phoneNumber_if is null.
        transform.Find("DownPanel").Find("Panel1").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(OnConfirmButtonDown);
        transform.Find("DownPanel").Find("Panel2").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(OnConfirmButtonDown);
        transform.Find("DownPanel").Find("Panel2").Find("VerifyCode").Find("GetCode_btn").GetComponent<Button>().onClick.AddListener(OnSendVerifyCodeButtonDown);
    }

    private void OnEnable()
    {
        account_if.text = "";
        name_if.text = "";
        sign1_txt.text = "";
        sign2_txt.text = "";
        // A countdown still running from an earlier opening keeps the get-code button hidden.
        cutdown_txt.gameObject.SetActive(startTimer);
        getCode_btn.SetActive(!startTimer);
        inviteCodePopups.SetActive(false);
        if (phoneNumber_if != null)
            phoneNumber_if.text = "";
        if (verifyCode_if != null)
            verifyCode_if.text = "";
    }

    //绑定按钮回调函数
    private void OnConfirmButtonDown()
    {
        string accountStr = account_if.text;
        string nameStr = name_if.text;
        // Missing fields become empty strings, so the bind request still receives four arguments
        // in the non-guest layout.
        string phoneNumStr = (phoneNumber_if == null) ? "" : phoneNumber_if.text;
        string verifyCodeStr = (verifyCode_if == null) ? "" : verifyCode_if.text;
        bool phoneValid = true;
        //请输入手机号
        if (phoneNumber_if != null && phoneNumStr.Length == 0)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号不能为空"));
            phoneValid = false;
        }
        //手机号长度不为11
        else if (phoneNumber_if != null && phoneNumStr.Length != 11)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号格式不正确"));
            phoneValid = false;
        }
        bool verifyCodeValid = true;
        //请输入验证码
        if (verifyCode_if != null && verifyCodeStr.Length == 0)
        {
            StartCoroutine(ShowSignStr(sign2_txt, "验证码不能为空"));
            verifyCodeValid = false;
        }
        if (phoneValid && verifyCodeValid)
        {
            ApiRepository.Instance.Bind(
                nameStr, 
                accountStr, 
                phoneNumStr, 
                verifyCodeStr, 
                (string s) =>
                {
                    // On success the player stops being a guest, the invite-code popup opens and
                    // the withdraw panel is told to update.
                    AppConst.isGuest = false;
                    inviteCodePopups.SetActive(true);
                    SingletonTemplate<UIManager>.Instance.preparePanel.personalCenterPanel.GetComponent<PersonalCenter>().withdrawPanel.GetComponent<WithdrawPanel>().UpdateWithdrawPanel();
                }, 
                (int c, string m) =>
                {
                    // Codes 1 and 68 share one message, and 69 shares the fallback message, so
                    // only two distinct popups can appear.
                    if (c == 1)
                    {
                        SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("账户信息不能为空", 1);
                    }
                    else if (c == 68)
                    {
                        SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("账户信息不能为空", 1);
                    }
                    else if (c == 69)
                    {
                        SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("绑定失败", 1);
                    }
                    else
                    {
                        SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("绑定失败", 1);
                    }
                });
        }
        //播放音效
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        //震动反馈
        MultHaptic.HapticMedium();
    }

    //发送验证码回调函数
    private void OnSendVerifyCodeButtonDown()
    {
        // Expects the guest layout, where Awake assigned phoneNumber_if. The same length rules as
        // confirm apply before any request is sent.
        if (phoneNumber_if.text.Length == 0)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号不能为空"));
            return;
        }
        if (phoneNumber_if.text.Length != 11)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号格式不正确"));
            return;
        }
        ApiRepository.Instance.SendVerifyCode(
            phoneNumber_if.text, 
            (string s) =>
            {
                //开始倒计时
                startTimer = true;
                timer = 60;
                //倒计时显示显示60s，开始计时后再显示会卡顿一帧
                cutdown_txt.gameObject.SetActive(true);
                //获取验证码按钮不可见
                getCode_btn.SetActive(false);
                //播放音效
                SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
                //震动反馈
                MultHaptic.HapticMedium();
            },
            (int c, string m) =>
            {
                // Every failure code gets the same too-frequent message.
                SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("发送验证码过于频繁", 1f);
            });
    }

    //占位符文字等待2s消失
    private IEnumerator ShowSignStr(Text txt, string str)
    {
        
        // Each call clears the text 2 s after it started, so overlapping calls can cut a later
        // message short: messages set at 0 s and at 1.5 s on one Text are both gone at 2 s.
        txt.text = str;
        yield return new WaitForSeconds(2);
        txt.text = "";
    }

    //关闭按钮回调函数
    private void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        //播放音效
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        //震动反馈
        MultHaptic.HapticMedium();
    }

    //60S倒计时
    private bool startTimer;
    /// <summary>
    /// Seconds left in the countdown, set to 60 by a successful send. startTimer survives the panel
    /// closing, and Update does not run while the object is inactive, so the countdown pauses until
    /// the panel reopens.
    /// </summary>
    private float timer;
    private void Update()
    {
        if (startTimer)
        {
            timer -= Time.deltaTime;
            // Truncation shows 59s right after the first frame of a 60 s countdown, and 0s during
            // the last fraction of a second before the button returns.
            cutdown_txt.text = $"{(int)timer}s";
            //获取验证码按钮可见
            if (timer <= 0)
            {
                startTimer = false;
                timer = 0;
                //倒计时显示不可见
                cutdown_txt.gameObject.SetActive(false);
                getCode_btn.SetActive(true);
            }
        }
    }
}
