/*
 * Closes this sign-in popup when Popups/Confirm_btn is clicked, with a click sound and a medium
 * haptic.
 */
using UnityEngine;
using UnityEngine.UI;

//展示签到弹框
public class SignPopupss : MonoBehaviour
{
	private void Awake()
	{
		transform.Find("Popups").Find("Confirm_btn").GetComponent<Button>().onClick.AddListener(() =>
		{
			Destroy(gameObject);
			SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
			MultHaptic.HapticMedium();
		});
	}
}
