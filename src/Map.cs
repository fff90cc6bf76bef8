/*
 * Hides the map panel when its Close button is pressed, with the click sound and a medium haptic.
 */
using UnityEngine;
using UnityEngine.UI;

public class Map : MonoBehaviour
{
    void Awake()
    {
        transform.Find("Close_btn").GetComponent<Button>().onClick.AddListener(OnMapCloseButtonDown);
    }

    void OnMapCloseButtonDown()
    {
        gameObject.SetActive(false);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
