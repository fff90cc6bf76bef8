/*
 * A one-button unlock notice: confirming stores a ClickUnlockPopups flag of 1 in PlayerPrefs,
 * destroys the popup, starts the game manager's guide and plays click feedback.
 */
using UnityEngine;
using UnityEngine.UI;


public class UnlockPopups : MonoBehaviour
{
    void Awake()
    {
        transform.Find("Popups").transform.Find("Confirm_btn").GetComponent<Button>().onClick
            .AddListener(OnConfirmButtonDown);
    }

    void OnConfirmButtonDown()
    {
        PlayerPrefs.SetInt("ClickUnlockPopups", 1);
        Destroy(this.gameObject);
        SingletonTemplate<GameManager>.Instance.Guide();
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
