/*
 * Phone login popup: it validates the phone number and verification code locally, requests a code
 * with a 60-second resend countdown, and submits both to the server. A success stores the token
 * and user id. LoginManager then moves new users to the invite-code popup and others to the
 * progress bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LitJson;

public class VerifyCodePopups : MonoBehaviour
{
    public Text sign1_txt;
    public InputField phoneNumber_if;       //手机号

    public Text sign2_txt;
    public InputField verificationCode_if;  //验证码

    public Text cutdown_txt;
    public GameObject getCode_btn;

    /// <summary>
    /// True while the resend countdown runs; Update only counts down then.
    /// </summary>
    private bool startTimer = false;
    /// <summary>
    /// Seconds left before a code can be requested again.
    /// </summary>
    private float timer = 0f;

    private void Awake()
    {
        transform.Find("Popups").Find("VerificationCode").Find("GetCode_btn").GetComponent<Button>().onClick.AddListener(OnSendVerifyCodeButtonDown);
        transform.Find("Popups").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(OnConfirmButtonDown);
        transform.Find("Popups").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    private void OnEnable()
    {
        // Every opening clears the inputs and messages and shows the get-code button again.
        phoneNumber_if.text = "";
        verificationCode_if.text = "";
        sign1_txt.text = "";
        sign2_txt.text = "";
        cutdown_txt.gameObject.SetActive(false);
        getCode_btn.SetActive(true);
    }

    /// <summary>
    /// 确认按键
    /// </summary>
    private void OnConfirmButtonDown()
    {
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();

        // Both fields are checked before deciding, so both error messages can show at once.
        bool phoneValid = true;
        if (phoneNumber_if.text.Length == 0)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号不能为空"));
            phoneValid = false;
        }
        else if (phoneNumber_if.text.Length != 11)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号格式不正确"));
            phoneValid = false;
        }

        bool verifyCodeValid = true;
        if (verificationCode_if.text.Length == 0)
        {
            StartCoroutine(ShowSignStr(sign2_txt, "验证码不能为空"));
            verifyCodeValid = false;
        }

        if (phoneValid && verifyCodeValid)
        {
            ApiRepository.Instance.CheckVerifyCode(phoneNumber_if.text, verificationCode_if.text, delegate (VerifyCodeData data)
            {
                CounterUtils.SendLoginCounter(data.userId);

                PlayerPrefsUtils.SaveToken(data.token);
                PlayerPrefsUtils.SaveUserId(data.userId);

                // newUser chooses the next screen; in both branches this popup is hidden first.
                if (data.newUser)
                {
                    LoginManager.Instance.HideVerifyCodePopups();
                    LoginManager.Instance.ShowInviteCodePopups();
                }
                else
                {
                    LoginManager.Instance.HideVerifyCodePopups();
                    LoginManager.Instance.ShowProgressBar();
                }
            }, delegate (int code, string msg)
            {
                // Any failure shows the same message under the code field.
                StartCoroutine(ShowSignStr(sign2_txt, "验证码不正确"));
            });
        }
    }

    /// <summary>
    /// 发送验证码按键
    /// </summary>
    private void OnSendVerifyCodeButtonDown()
    {
        //判断手机号是否为空
        if (phoneNumber_if.text.Length == 0)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号不能为空"));
            return;
        }

        //判断手机号格式是否正确
        if (phoneNumber_if.text.Length != 11)
        {
            StartCoroutine(ShowSignStr(sign1_txt, "手机号格式不正确"));
            return;
        }

        ApiRepository.Instance.SendVerifyCode(phoneNumber_if.text, delegate (string s)
        {
            // The countdown starts only after the server accepts the request, and the button stays
            // hidden until it ends.
            startTimer = true;
            timer = 60f;

            cutdown_txt.gameObject.SetActive(true);
            getCode_btn.SetActive(false);
        }, delegate (int c, string m)
        {
            // Every failure is reported as sending too often, whatever code came back.
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("发送验证码过于频繁", 1f);
        });
    }

    /// <summary>
    /// 关闭按键
    /// </summary>
    private void OnCloseButtonDown()
    {
        LoginManager.Instance.HideVerifyCodePopups();

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void Update()
    {
        if(startTimer)
        {
            timer -= Time.deltaTime;
            // The cast truncates, so 59.7 seconds left shows "59s".
            cutdown_txt.text = string.Format("{0}s", (int)timer);
            // When the time runs out the get-code button comes back and the countdown text is
            // hidden.
            if (timer <= 0f)
            {
                startTimer = false;
                timer = 0f;

                cutdown_txt.gameObject.SetActive(false);
                getCode_btn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows a message for two seconds and then clears it; an earlier coroutine on the same Text
    /// can clear a newer message before its two seconds end.
    /// </summary>
    IEnumerator ShowSignStr(Text txt, string str)
    {
        txt.text = str;

        yield return new WaitForSeconds(2f);

        txt.text = "";
    }
}
