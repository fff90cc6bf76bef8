/*
 * Wires the entry screen's two buttons. Login opens the verification-code popup through
 * LoginManager. Guest login asks the server for a guest account, stores its token and user id,
 * marks the session as a guest in AppConst and starts the loading bar. Both buttons give the click
 * sound and a medium haptic.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EnterPanel : MonoBehaviour
{
    void Awake()
    {
        // Transform.Find with a plain name searches only direct children, so both buttons must sit
        // right under this panel.
        transform.Find("Login_btn").GetComponent<Button>().onClick.AddListener(OnLoginButtonDown);
        transform.Find("Guest_btn").GetComponent<Button>().onClick.AddListener(OnGuestButtonDown);
    }

    void OnLoginButtonDown()
    {
        LoginManager.Instance.ShowVerifyCodePopups();
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }

    public void OnGuestButtonDown()
    {
        // The sound and haptic below play as soon as the request is sent; the success callback
        // runs later, when the answer arrives.
        ApiRepository.Instance.GuestLogin(onRequestCompleteCallBack : (data) =>
        {
            CounterUtils.SendLoginCounter(data.userId);
            PlayerPrefsUtils.SaveToken(data.token);
            PlayerPrefsUtils.SaveUserId(data.userId);
            LoginManager.Instance.ShowProgressBar();
            AppConst.isGuest = true;
            AppConst.guestId = data.guestId;
        },
        onRequestFailedCallBack : (code, message) => 
        {

        });
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
