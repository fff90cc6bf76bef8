/*
 * Closes an award popup: its confirm button destroys the popup, plays the click sound and a
 * haptic, then asks for main page info to refresh the coin text on the prepare panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardPopups : MonoBehaviour
{
    void Awake()
    {
        transform.Find("Popups").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Destroy takes effect at the end of the frame, so the lines after it still run.
            Destroy(gameObject);
            RequestMainPageInfo();

            AudioManager.Instance.PlayClip(AudioManager.Instance.click_clip);
            MultHaptic.HapticMedium();
        });
    }

    private void RequestMainPageInfo()
    {
        ApiRepository.Instance.MainPageInfo(data =>
        {
            UIManager.Instance.preparePanel.transform.Find("CoinPanel").Find("Coin_txt").GetComponent<Text>().text = Utility.TransUnit(data.coin);
        }, (code, msg) => { });
    }
}
