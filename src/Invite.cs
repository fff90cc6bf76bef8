/*
 * Drives the invite panel. Awake connects the ShareSDK result handler and all buttons, and every
 * OnEnable reloads the invite code, valid invite count and award through ApiRepository.Invite. The
 * loaded code is kept in inviteCode for the copy and share buttons. The invite button slides the
 * share-choice panel to pos. Its two choices share either a text message to a WeChat chat or an
 * image to WeChat Moments, and each share is followed by a share counter. The record and earnings
 * buttons open the info panel on the matching tab.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using cn.sharesdk.unity3d;


public class Invite : MonoBehaviour
{
    public GameObject inviteWayPanel;
    public GameObject inviteInfoPanel;
    public GameObject pos;

    private Text inviteCode_txt;
    private Text invitePerson_txt;
    private Text inviteEarn_txt;
    private string inviteCode;

    ShareSDK ssdk;

    void Awake()
    {
        // Needs a ShareSDK component somewhere in the scene. If none is found, the next line
        // throws and the rest of Awake does not run.
        ssdk = FindObjectOfType<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;

        inviteCode_txt = transform.Find("DownPanel").transform.Find("Panel1").transform.Find("InviteCode_txt").GetComponent<Text>();
        invitePerson_txt = transform.Find("DownPanel").transform.Find("Panel2").transform.Find("InvitePersonNum_txt").GetComponent<Text>();
        inviteEarn_txt = transform.Find("DownPanel").transform.Find("Panel2").transform.Find("InviteEarn_txt").GetComponent<Text>();
        transform.Find("TopPanel").transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
        // The first Button under DownPanel is taken as the copy button, so the order of buttons
        // under DownPanel matters.
        transform.Find("DownPanel").GetComponentInChildren<Button>().onClick.AddListener(OnCopyButtonDown);
        transform.Find("Invite_btn").GetComponent<Button>().onClick.AddListener(OnInviteButtonDown);
        
        inviteWayPanel.transform.Find("Panel").transform.Find("InviteToPerson_btn").GetComponent<Button>().onClick.AddListener(OnInviteToPersonButtonDown);
        inviteWayPanel.transform.Find("Panel").transform.Find("InviteToWechat_btn").GetComponent<Button>().onClick.AddListener(OnInviteToWechatButtonDown);
        inviteWayPanel.GetComponent<Button>().onClick.AddListener(OnCloseInviteWayPanelButtonDown);
        

        transform.Find("DownPanel").transform.Find("Panel2").transform.Find("InviteRecord_btn").GetComponent<Button>().onClick.AddListener(OnInviteRecordButtonDown);
        transform.Find("DownPanel").transform.Find("Panel2").transform.Find("InviteEarn_btn").GetComponent<Button>().onClick.AddListener(OnInviteEarnButtonDown);
    }

    void OnEnable()
    {
        UpdateInvitePanel();
    }

    private void UpdateInvitePanel()
    {
        //onRequestCompleteCallBack, onRequestFailedCallBack
        ApiRepository.Instance.Invite(onRequestCompleteCallBack : (data) =>
        {
            // A null payload leaves the previous texts and inviteCode untouched.
            if (data != null)
            {
                inviteCode_txt.text = data.inviteCode;
                invitePerson_txt.text = data.validUserNum.ToString();
                inviteEarn_txt.text = data.inviteAward.ToString();
                // Until a response arrives, inviteCode is null. The share text then contains no
                // code, because concatenating null adds nothing.
                inviteCode = data.inviteCode;
            }
        },
        onRequestFailedCallBack : (code, message) => {});
    }

    void OnInviteRecordButtonDown()
    {
        inviteInfoPanel.SetActive(true);
        // Selects the record tab, then asks InviteInfo to refresh that list, passing true.
        inviteInfoPanel.transform.Find("TopPanel").transform.Find("ToggleGroup").transform.Find("InviteRecord_toggle").GetComponent<Toggle>().isOn = true;
        inviteInfoPanel.GetComponent<InviteInfo>().UpdateInviteRecordPanel(true);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnInviteEarnButtonDown()
    {
        inviteInfoPanel.SetActive(true);
        inviteInfoPanel.transform.Find("TopPanel").transform.Find("ToggleGroup").transform.Find("InviteEarn_toggle").GetComponent<Toggle>().isOn = true;
        inviteInfoPanel.GetComponent<InviteInfo>().UpdateInviteEarnPanel(true);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnInviteButtonDown()
    {
        inviteWayPanel.SetActive(true);
        // The panel slides from its current position to pos's local y over half a second. Closing
        // later moves it back to -1000.
        inviteWayPanel.transform.Find("Panel").DOLocalMoveY(pos.transform.localPosition.y, 0.5f);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnInviteToPersonButtonDown()
    {
        ShareContent content = new ShareContent();
        content.SetText("邀请你的好友来捞鱼，邀请码：" + inviteCode + ",点击下载！" + "https://downloads.example/game/apk/fish.apk");
        // Plain text goes to a WeChat chat. The Moments button below sends an image together with
        // the same text.
        content.SetShareType(ContentType.Text); // text类型

        ssdk.ShareContent(PlatformType.WeChat, content);

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
        CounterUtils.SendShareCounter();
    }
    
    void OnInviteToWechatButtonDown()
    {
        ShareContent content = new ShareContent();
        content.SetText("邀请你的好友来捞鱼，邀请码：" + inviteCode + ",点击下载！" + "https://downloads.example/game/apk/fish.apk");

        content.SetImageUrl("https://downloads.example/game/images/fish_share_image.png");
        // With the Image share type, the image URL is the content that gets shared.
        content.SetShareType(ContentType.Image);

        ssdk.ShareContent(PlatformType.WeChatMoments, content);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
        CounterUtils.SendShareCounter();
    }

    void OnCopyButtonDown()
    {
        // Puts the cached code on the system clipboard. Nothing is read from the text field
        // itself.
        GUIUtility.systemCopyBuffer = inviteCode;
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnCloseButtonDown()
    {
        gameObject.SetActive(false);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
    
    void OnCloseInviteWayPanelButtonDown()
    {
        // The backdrop button is disabled during the half-second slide out and re-enabled in
        // OnComplete once the panel is hidden, so further backdrop taps cannot start overlapping
        // tweens.
        inviteWayPanel.GetComponent<Button>().interactable = false;
        inviteWayPanel.transform.Find("Panel").DOLocalMoveY(-1000, 0.5f).OnComplete(() => {
            inviteWayPanel.SetActive(false);
            inviteWayPanel.GetComponent<Button>().interactable = true;
        });

        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    // SSDK回调示例方法
    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Only logs the outcome: success prints the result table as JSON, failure prints its stack
        // and msg entries, and cancel prints a short note.
        if (state == ResponseState.Success)
        {
            Debug.Log("share result :");
            Debug.Log(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            Debug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            Debug.Log("cancel !");
        }
    }
}
