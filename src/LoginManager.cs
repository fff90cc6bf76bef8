/*
 * Runs the login scene. On start it sets up the ad SDK, sends a login counter with an empty user
 * id and, if a login is already saved, goes straight to loading. It shows and hides the login
 * buttons and the verification-code and invite-code popups. Loading fills a slider while fish
 * info, ad permission and main-page data are fetched and saved, then switches to the Game scene.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LoginManager : MonoBehaviour
{
    /// <summary>
    /// Lazy lookup: the first read searches the scene for a LoginManager and caches it. The result
    /// is null if the scene has none.
    /// </summary>
    public static LoginManager Instance 
    {
        get 
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LoginManager>();
            }

            return _instance;
        }
    }

    private static LoginManager _instance = null;

    public GameObject login_btn;
    public GameObject guest_btn;
    public GameObject progress_slider;
    public GameObject verificationCodePopups;
    public GameObject inviteCodePopups;

    /// <summary>
    /// Holds the tip lines; one is picked at random for the loading bar. It needs at least one
    /// entry, because Random.Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    public string[] signStr;

    private void Awake() 
    {
        InitAds();
        
        CounterUtils.SendLoginCounter("");
        // A saved login skips the buttons and starts loading at once.
        if (PlayerPrefsUtils.IsLogin())
        {
            ShowProgressBar();
        }
    }

    void InitAds()
    {
        // Initializes the ad SDK and starts preloading; the callbacks only log the result.
        Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        Together.TGSDK.PreloadAd();
        Together.TGSDK.PreloadAdSuccessCallback = (string ret) => 
        {
            Debug.LogError("TGSDK PreloadAdSuccessCallback-->"+ret);
        };
        Together.TGSDK.PreloadAdFailedCallback = (string error) => 
        {
            Debug.LogError("TGSDK PreloadAdFailedCallback-->"+error);
        };
    }

    public void ShowProgressBar()
    {
        login_btn.SetActive(false);
        guest_btn.SetActive(false);
        progress_slider.transform.Find("Sign_txt").GetComponent<Text>().text = signStr[Random.Range(0, signStr.Length)];
        progress_slider.GetComponent<Slider>().value = 0;
        progress_slider.SetActive(true);
        // Loading runs in two steps. The bar fills 0 to 0.6 over 1 s, then FishInfo,
        // CheckCanShowAd and MainPageInfo run in that order. A failure at any step says so and
        // brings the login buttons back, which start the loading again.
        progress_slider.GetComponent<Slider>().DOValue(0.6f, 1).OnComplete(() => RequestFishInfo());
    }

    public void ContinueProgressBar()
    {
        // Fills from the current value to 1 over 1 s, then replaces this scene with Game.
        progress_slider.GetComponent<Slider>().DOValue(1.0f, 1).OnComplete(() => SceneManager.LoadScene("Game"));
    }

    public void ShowVerifyCodePopups()
    {
        verificationCodePopups.SetActive(true);
        login_btn.SetActive(false);
        guest_btn.SetActive(false);
    }

    public void HideVerifyCodePopups()
    {
        login_btn.SetActive(true);
        guest_btn.SetActive(true);
        verificationCodePopups.SetActive(false);
    }

    /// <summary>
    /// Moves from the code popup to the invite-code popup; the login buttons stay hidden.
    /// </summary>
    public void ShowInviteCodePopups()
    {
        verificationCodePopups.SetActive(false);
        inviteCodePopups.SetActive(true);
    }

    public void HideInviteCodePopups()
    {
        inviteCodePopups.SetActive(false);
    }

    void RequestFishInfo()
    {
        ApiRepository.Instance.FishInfo(onRequestCompleteCallBack : (data) =>
            {
                // Each request starts only from the previous one's success callback, so the fish
                // info, the ad flag and the main-page data are stored in that order.
                AppConst.canWithdraw = data.hasWallet;
                PlayerPrefsUtils.SaveFishInfo(JsonUtility.ToJson(data));
                ApiRepository.Instance.CheckCanShowAd(onRequestCompleteCallBack : (canShowAds) =>
                {
                    AppConst.hasAds = canShowAds;
                    RequestMainPageInfo();
                },
                onRequestFailedCallBack : (code, message) => ShowLoadingFailed());
            },
            onRequestFailedCallBack : (code, message) => ShowLoadingFailed());
    }

    void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(onRequestCompleteCallBack : (data) =>
        {
            PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(data));
            // Invoke finds the method by its name string, so renaming ContinueProgressBar without
            // changing this string stops the scene from loading. The 1 s wait comes before the
            // final 1 s fill.
            Invoke("ContinueProgressBar", 1);
        },
        onRequestFailedCallBack : (code, message) => ShowLoadingFailed());
    }

    /// <summary>
    /// Brings back the entry buttons for a retry. The slider is hidden here, and the next
    /// ShowProgressBar sets its value back to 0.
    /// </summary>
    void ShowLoadingFailed()
    {
        SingletonTemplate<PopupsManager>.Instance.ShowSignPopups("网络请求错误", 1f);
        progress_slider.SetActive(false);
        login_btn.SetActive(true);
        guest_btn.SetActive(true);
    }
}
