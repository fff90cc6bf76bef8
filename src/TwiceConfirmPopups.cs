/*
 * A second confirmation dialog. Claim closes only this dialog, while Close also destroys the
 * epic-fish popup, found by its clone name, and returns to the fish count panel. Both buttons play
 * a click sound and a medium haptic.
 */
using UnityEngine;
using UnityEngine.UI;


public class TwiceConfirmPopups : MonoBehaviour
{
    void Awake()
    {
        transform.Find("Popups").Find("Claim_btn").GetComponent<Button>().onClick.AddListener(OnContinueClaimButtonDown);
        transform.Find("Popups").Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnCloseButtonDown);
    }

    void OnContinueClaimButtonDown()
    {
        // Claim leaves the epic-fish popup underneath open, so the player goes back to its offer.
        Destroy(this.gameObject);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    void OnCloseButtonDown()
    {
        Destroy(this.gameObject);
        Destroy(GameObject.Find("UnlockEpicFishPopups(Clone)").gameObject);
        SingletonTemplate<UIManager>.Instance.gamePanel.ShowCountFishPanel();
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
