/*
 * Popup that claims a sign-in period either directly or after an ad. Each button destroys the
 * popup and sends SignIn with the period as a string and isRetro as 0 or 1. On success the sign-in
 * panel and the main-page coin text are refreshed, and failures are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class SigninPopups : MonoBehaviour
{
    /// <summary>
    /// Set by whoever spawns the popup; it is read when a button sends the request.
    /// </summary>
    public int period;
    public bool isRetro;

    void Awake()
    {
        transform.Find("Popups").Find("Claim_btn").GetComponent<Button>().onClick.AddListener(OnClaimButtonDown);
        transform.Find("Popups").Find("Double_btn").GetComponent<Button>().onClick.AddListener(OnDoubleButtonDown);
    }

    private void OnClaimButtonDown()
    {
        // Destroy takes effect at the end of the frame, so period and isRetro can still be read
        // for the request below.
        Destroy(gameObject);

        // The double flag follows isRetro, so a retro claim is sent as 1 and a normal claim as 0,
        // while the ad path sends 1.
        int isDoubleInt = isRetro ? 1 : 0;
        ApiRepository.Instance.SignIn(period.ToString(), isDoubleInt, isRetro ? 1 : 0, (string s) =>
        {
            FindObjectOfType<Signin_>().UpdateSigninPanel();
            RequestMainPageInfo();
            AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
            MultHaptic.HapticMedium();
        },
        (int c, string m) => { });
    }

    private void OnDoubleButtonDown()
    {
        Destroy(gameObject);
        // The sign-in request is sent only from the ad completion callback, after the action is
        // reported to ActionManager.
        AdsManager.Instance.ShowAds("YOUR_AD_PLACEMENT_ID", () =>
        {

            ActionManager.Instance.SendAction(ActionManager.action_sign, ActionManager.action_ad_signin);

            ApiRepository.Instance.SignIn(period.ToString(), 1, isRetro ? 1 : 0, (string s) =>
            {
                FindObjectOfType<Signin_>().UpdateSigninPanel();
                RequestMainPageInfo();
                AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
                MultHaptic.HapticMedium();
            },
            (int c, string m) => { });
        });
    }

    /// <summary>
    /// Only the coin text on PreparePanel is set from the response, formatted by Utility.TransUnit.
    /// </summary>
    private void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo((MainPageData data) =>
        {
            UIManager.Instance.preparePanel.GetComponent<PreparePanel>().gold_txt.text = Utility.TransUnit(data.coin);
        }, (int c, string m) => { });
    }
}
