/*
 * Profile settings panel: each time it is enabled it fetches the nickname and avatar from the
 * server. The user can pick a new avatar from the gallery, which is shown and uploaded at once.
 * Saving sends the nickname together with the uploaded avatar URL kept in PlayerPrefs, and a
 * successful save refreshes this panel, the personal center and the cached main page data.
 */
using UnityEngine;
using UnityEngine.UI;
using CommonLibrary.Http;

public class SettingPanel : MonoBehaviour
{
    private InputField name_if;         //昵称
    private RawImage headIcon_img;      //头像

    public Texture defaultHeadIcon;

    private void Awake()
    {
        // All child references are resolved by fixed hierarchy paths in Awake, before OnEnable
        // first calls UpdateSettingPanel.
        name_if = transform.Find("DownPanel").Find("Panel1").Find("Name_if").GetComponent<InputField>();
        headIcon_img = transform.Find("DownPanel").Find("Panel1").Find("HeadIcon_Mask").Find("HeadIcon_img").GetComponent<RawImage>();
        transform.Find("TopPanel").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        transform.Find("DownPanel").Find("Panel1").Find("HeadIcon_Mask").GetComponent<Button>().onClick.AddListener(OnSettingHeadIconButtonDown);
        transform.Find("DownPanel").Find("Panel1").Find("Save_btn").GetComponent<Button>().onClick.AddListener(OnSaveButtonDown);
    }

    private void OnEnable()
    {
        UpdateSettingPanel();
    }

    /// <summary>
    /// 更新设置面板
    /// </summary>
    void UpdateSettingPanel()
    {
        ApiRepository.Instance.PersonCenter(delegate (PersonCenterData data)
        {
            // Nothing is changed when the response has no data, so the previous name and avatar
            // stay.
            if (data == null) return;

            // A null name falls back to a guest label built from AppConst.guestId; both cases go
            // through Utility.AddEllipsis.
            if (data.name == null)
            {
                name_if.text = Utility.AddEllipsis("游客" + AppConst.guestId);
            }
            else
            {
                name_if.text = Utility.AddEllipsis(data.name);
            }

            // An empty or missing avatar URL shows the default head icon; otherwise the image is
            // downloaded and assigned when it arrives.
            if (string.IsNullOrEmpty(data.avatar))
            {
                SingletonTemplate<UIManager>.Instance.SetDefaultHeadIcon(headIcon_img);
            }
            else
            {
                WebManager._instance.RequestTexture(data.avatar, delegate (Texture2D texture)
                {
                    headIcon_img.texture = texture;
                });
            }
        }, delegate (int code, string msg)
        {
        });
    }

    /// <summary>
    /// 保存
    /// </summary>
    private void OnSaveButtonDown()
    {
        //判断昵称
        if (name_if.text.Length == 0)
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("昵称不可为空～", 1f);
            return;
        }

        // Length counts UTF-16 code units of the text, so 12 is the upper bound: a 13-character
        // name is rejected with a toast and nothing is sent.
        if (name_if.text.Length > 12)
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("昵称不可超过12位～", 1f);
            return;
        }

        //发送昵称
        ApiRepository.Instance.SaveInfo(PlayerPrefs.GetString("headiconURL", ""), name_if.text, delegate (string s)
        {
            gameObject.SetActive(false);
            UpdateSettingPanel();
            SingletonTemplate<UIManager>.Instance.preparePanel.personalCenterPanel.GetComponent<PersonalCenter>().UpdatePersonCenterPanel();
            RequestMainPageInfo();
        }, delegate (int code, string msg)
        {
            SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("昵称保存失败～", 1f);
        });

        // The panel hides at once, before the server answers; the success callback hides it again
        // and refreshes the panel, the personal center and the main page data; a failure is toasted.
        gameObject.SetActive(false);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 设置头像按键
    /// </summary>
    private void OnSettingHeadIconButtonDown()
    {
        // Gallery selection runs asynchronously; the sound and haptics below play before the user
        // has picked anything.
        SelectHeadIconFromAlbum();

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    //关闭按键
    private void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        SingletonTemplate<UIManager>.Instance.preparePanel.personalCenterPanel.GetComponent<PersonalCenter>().UpdatePersonCenterPanel();
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    /// <summary>
    /// 从相册中选择
    /// </summary>
    public void SelectHeadIconFromAlbum(int maxSize = -1)
    {
        // NativeGallery passes a null path when no image is picked, and then nothing happens.
        NativeGallery.GetImageFromGallery((path) =>
        {
            Debug.Log("Image path: " + path);
            if (path != null)
            {
                Texture2D texture = NativeGallery.LoadImageAtPath(path, maxSize, true, true, false);
                // A file that cannot be decoded is only logged; the avatar change and the upload
                // are skipped.
                if (texture == null)
                {
                    Debug.Log("Couldn't load texture from " + path);
                    return;
                }

                //設定頭像
                SetHeadIcon(texture);

                //上传头像
                ApiRepository.Instance.UploadHeadIcon(TextureToByte(texture), delegate (string s)
                {
                    // The server's returned string is kept under "headiconURL", which
                    // OnSaveButtonDown sends with the nickname; until an upload succeeds it sends
                    // an empty string.
                    PlayerPrefs.SetString("headiconURL", s);
                }, delegate (int code, string msg)
                {
                    // On upload failure the new texture stays displayed locally while a toast
                    // reports the failure.
                    SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("头像上传失败～", 1f);
                });
            }
        }, title: "", mime: "image/*");
    }

    /// <summary>
    /// 设置头像
    /// </summary>
    /// <param name="texture"></param>
    void SetHeadIcon(Texture2D texture)
    {
        headIcon_img.texture = texture;
    }

    /// <summary>
    /// Texture2D转Byte[]
    /// </summary>
    /// <param name="_texture"></param>
    /// <returns></returns>
    private byte[] TextureToByte(Texture2D _texture)
    {
        // PNG encoding gives the byte array sent by UploadHeadIcon.
        return _texture.EncodeToPNG();
    }

    /// <summary>
    /// 请求主页面信息
    /// </summary>
    void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(delegate (MainPageData data)
        {
            // The main page data is cached as JSON in PlayerPrefs before UIManager is told to
            // refresh the main page.
            PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(data));

            SingletonTemplate<UIManager>.Instance.UpdateMainPageInfo();
            
        }, delegate (int code, string msg)
        {
        });
    }
}
