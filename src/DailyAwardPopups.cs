/*
 * Daily award popup. Confirm claims amount at once. Double shows an ad and claims, with the fourth
 * argument true, only from the ad's callback. After a claim it refreshes coins from main page
 * info, sets GameManager's total and runs Guide.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyAwardPopups : MonoBehaviour
{
    /// <summary>
    /// Public and set from outside, then passed unchanged to both claim calls.
    /// </summary>
    public int amount;
    void Awake()
    {
        transform.Find("Popups").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(OnClaimButtonDown);
        transform.Find("Popups").Find("Double_btn").GetComponent<Button>().onClick.AddListener(OnDoubleButtonDown);
    }

    private void OnClaimButtonDown()
    {
        ApiRepository.Instance.GetDailyAward(3, amount, 1, false, s =>
        {
            RequestMainPageInfo();
        }, (code, msg) => { });

        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void OnDoubleButtonDown()
    {
        AdsManager.Instance.ShowAds("YOUR_AD_PLACEMENT_ID", () =>
        {
            ActionManager.Instance.SendAction((int)ActionEvent.LoginAds, ActionManager.action_ad_common);

            ApiRepository.Instance.GetDailyAward(3, amount, 1, true, s =>
            {
                RequestMainPageInfo();
            }, (code, msg) => { });
        });

        AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    private void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(data =>
        {
            UIManager.Instance.preparePanel.transform.Find("CoinPanel").Find("Coin_txt").GetComponent<Text>().text = Utility.TransUnit(data.coin);
            GameManager.Instance.totalCoin = data.coin;
            GameManager.Instance.Guide();
            // The popup is destroyed only after main page info arrives, so a failed request leaves
            // it open.
            Destroy(gameObject);
        }, (code, msg) => { });
    }
}
