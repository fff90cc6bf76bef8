/*
 * Offers an epic fish reward in exchange for watching an ad. Confirm shows the ad, and its
 * callback reports the action, requests diamonds for the current level, closes the popup and shows
 * the fish count panel. Close opens the twice-confirm prefab under the Canvas, and that dialog may
 * then destroy this popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class UnlockEpicFishPopups : MonoBehaviour
{
    public GameObject twiceConfirmPopups;
    
    void Awake()
    {
        transform.Find("Popups").transform.Find("Confirm_btn").GetComponent<Button>().onClick
            .AddListener(OnConfirmButtonDown);
        transform.Find("Popups").transform.Find("Close_btn").GetComponent<Button>().onClick
            .AddListener(OnCloseButtonDown);
    }

    void OnConfirmButtonDown()
    {
        // The reward steps run only when the ad manager invokes this callback, not when the button
        // is pressed.
        SingletonTemplate<AdsManager>.Instance.ShowAds("EPIC_AD_UNIT_ID", () =>
        {
            ActionManager.Instance.SendAction(ActionManager.action_diamondFish, ActionManager.action_ad_common);
            GetDimaond();
            Destroy(this.gameObject);
            SingletonTemplate<UIManager>.Instance.gamePanel.ShowCountFishPanel();
            SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
            MultHaptic.HapticMedium();
        });
       
    }

    void OnCloseButtonDown()
    {
        Instantiate(twiceConfirmPopups, GameObject.Find("Canvas").transform);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void GetDimaond()
    {
        // Both result handlers are empty, so the response and any error code are ignored.
        ApiRepository.Instance.GetDiamond(SingletonTemplate<GameManager>.Instance.level,s =>
        {
        }, (code, msg) =>
        {
           
        });
    }
}
