/*
 * Drives a personal-center panel. Awake caches the two switch icons and wires every button. Each
 * activation shows or hides the withdraw button from AppConst.canWithdraw and requests profile
 * data, whose callback fills the avatar, name, diamond text and real-name button, then redraws
 * both switches from stored preferences. The other buttons open inspector-assigned panels or hide
 * this one, each with a click sound and medium haptic.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;

public class PersonalCenter : MonoBehaviour
{
    public GameObject settingPanel;
    public GameObject withdrawPanel;
    public GameObject realNamePanel;
    public GameObject withdraw_btn;

    private Image musicSwitch_img;
    private Image vibratorSwitch_img;

    /// <summary>
    /// Index 0 is the on sprite and index 1 the off sprite, so the array needs at least two
    /// entries.
    /// </summary>
    public Sprite[] switchSprite;


    /// <summary>
    /// Children are found by name; if a name does not match, Find returns null and the chained call
    /// throws. Awake runs before OnEnable, so the cached switch images exist before the first
    /// response redraws them.
    /// </summary>
    void Awake()
    {
        musicSwitch_img = transform.Find("Music_Switch").transform.Find("Image").GetComponent<Image>();
        vibratorSwitch_img = transform.Find("Vibrator_Switch").transform.Find("Image").GetComponent<Image>();
        transform.Find("Music_Switch").GetComponentInChildren<Button>().onClick.AddListener(SwitchMusic);
        transform.Find("Vibrator_Switch").GetComponentInChildren<Button>().onClick.AddListener(SwitchVibrator);
        transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        transform.Find("Panel").transform.Find("Withdraw_btn").GetComponent<Button>().onClick.AddListener(OnWithdrawButtonDown);
        transform.Find("RealName_btn").GetComponent<Button>().onClick.AddListener(OnRealNameButtonDown);
        transform.Find("Setting_btn").GetComponent<Button>().onClick.AddListener(OnSettingButtonDown);
    }

    void OnEnable()
    {
        if (AppConst.canWithdraw)
        {
            withdraw_btn.SetActive(true);
        }
        else
        {
            withdraw_btn.SetActive(false);
        }
        UpdatePersonCenterPanel();
    }

    /// <summary>
    /// Public so RealName can reload this panel when it closes. The UI is touched only in the
    /// success callback; a null response or a failure, whose handler is empty, leaves the old
    /// values on screen.
    /// </summary>
    public void UpdatePersonCenterPanel()                                                           //更新个人面板
    {
        ApiRepository.Instance.PersonCenter((PersonCenterData data) =>                                                            //发送网络请求
        {
            if (data == null)
            {
                return;
            }

            RawImage headIcon_img = transform.Find("HeadIcon_Mask").transform.Find("HeadIcon_img").GetComponent<RawImage>();               //获取当前对象
            Text realNameBtn_txt = transform.Find("RealName_btn").GetComponentInChildren<Text>();
            Text name_txt = transform.Find("Name_txt").GetComponent<Text>();
            Text diamondCount_txt = transform.Find("Panel").transform.Find("DiamondCount_txt").GetComponent<Text>();
            Text version_txt = transform.Find("Version").transform.Find("Version_txt").GetComponent<Text>();

            if (string.IsNullOrEmpty(data.avatar))
            {
                UIManager.Instance.SetDefaultHeadIcon(headIcon_img);
            }
            else
            {
                // The texture arrives asynchronously, so the previous image stays until the
                // download finishes.
                WebManager._instance.RequestTexture(data.avatar, (Texture2D texture) => { headIcon_img.texture = texture; });
            }


            // Only a null name falls back to the guest label; an empty string is passed to
            // AddEllipsis unchanged.
            if (data.name == null)
            {
                name_txt.text = Utility.AddEllipsis("游客" + AppConst.guestId);
            }
            else
            {
                name_txt.text = Utility.AddEllipsis(data.name);                                                       //得到数据
            }

            // Both numbers come from Utility.ConvertDiamonds(data.diamond); the rich-text tags
            // make the second one small and grey.
            diamondCount_txt.text = string.Format("{0} <size=25><color=#666666>={1}元</color></size>", Utility.ConvertDiamonds(data.diamond), Utility.ConvertDiamonds(data.diamond));

            // The flag is a string, and any value other than "true" or "false" leaves the button
            // text and interactable state unchanged.
            if (data.authenticated == "true")
            {
                realNameBtn_txt.text = "已实名";
                transform.Find("RealName_btn").GetComponent<Button>().interactable = false;
            }
            else if (data.authenticated == "false")
            {
                realNameBtn_txt.text = "未实名";
                transform.Find("RealName_btn").GetComponent<Button>().interactable = true;
            }

            UpdateMusicSwitch(PlayerPrefsUtils.MusicEnable());                                     //更新音乐震动状态
            UpdateVibratorSwitch(PlayerPrefsUtils.VibratorEnable());

        }, (int c, string m) => { });
    }

    /// <summary>
    /// Off both swaps the sprite and mirrors the icon with x scale -1; on restores scale (1,1,1)
    /// and sprite 0.
    /// </summary>
    private void UpdateMusicSwitch(bool isOn)
    {
        if (isOn)
        {
            musicSwitch_img.transform.localScale = new Vector3(1f, 1f, 1f);
            musicSwitch_img.sprite = switchSprite[0];
        }
        else
        {
            musicSwitch_img.transform.localScale = new Vector3(-1f, 1f, 1f);
            musicSwitch_img.sprite = switchSprite[1];
        }
    }

    private void UpdateVibratorSwitch(bool isOn)
    {
        if (isOn)
        {
            vibratorSwitch_img.transform.localScale = Vector3.one;
            vibratorSwitch_img.sprite = switchSprite[0];
        }
        else
        {
            vibratorSwitch_img.transform.localScale = new Vector3(-1f, 1f, 1f);
            vibratorSwitch_img.sprite = switchSprite[1];
        }
    }

    private void SwitchMusic()                                                                      //切换音乐
    {
        // Saves the inverse of the stored flag and then reads it back, so the icon follows what
        // was stored; a stored true becomes false and shows switchSprite[1].
        PlayerPrefsUtils.SavaMusicSwitchState(!PlayerPrefsUtils.MusicEnable());                                //反状态值存储
        UpdateMusicSwitch(PlayerPrefsUtils.MusicEnable());                                                     //反状态值更新
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void SwitchVibrator()                                                                   //切换震动
    {
        PlayerPrefsUtils.SavaVibratorSwitchState(!PlayerPrefsUtils.VibratorEnable());
        UpdateVibratorSwitch(PlayerPrefsUtils.VibratorEnable());
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }


    private void OnRealNameButtonDown()
    {
        realNamePanel.SetActive(true);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void OnSettingButtonDown()
    {
        settingPanel.SetActive(true);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void OnWithdrawButtonDown()
    {
        withdrawPanel.SetActive(true);
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// Only deactivates, so the next activation runs OnEnable and refreshes the data again.
    /// </summary>
    private void OnCloseButtonDown()                                                                //关闭面板
    {
        gameObject.SetActive(false);                                                                //关闭自己
        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
