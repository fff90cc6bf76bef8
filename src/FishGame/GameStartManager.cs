/*
 * Runs start-up setup in Awake. It first configures Bugly crash reporting, then tracking, debug
 * mode, the TGSDK and an activation counter. It then starts or pauses the camera's background
 * audio from the saved setting, chooses the loading page or the login page by login state, and
 * picks the background sprite by screen shape.
 */
using Together;
using CommonLibrary.Utils;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame
{
    public class GameStartManager : MonoBehaviour
    {
        public GameObject LoadingPage;
        public GameObject LoginPage;
        public GameObject LoginPagePhoneVersion;
        public Image mainBg;

        private void Awake()
        {
            // Bugly's exception handler is enabled first, so exceptions from the later steps of
            // Awake are already reported.
            InitBugly();
            InitTracking();
            CommonLibraryConst.isDebug = false;
            TGSDK.Initialize("TGSDK_APP_ID_PLACEHOLDER");
            CommonLibrary.Utils.CounterUtils.CounterUtils.SendActiveCounter();

            if (PlayerPrefsUtils.GetAudioEnable())
            {
                // The main camera must carry an AudioSource, or both branches throw.
                Camera.main.gameObject.GetComponent<AudioSource>().Play();
            }
            else
            {
                Camera.main.gameObject.GetComponent<AudioSource>().Pause();
            }

            LoginPagePhoneVersion.SetActive(false);
            if (PlayerPrefsUtils.HasLogin())
            {
                LoadingPage.SetActive(true);
                LoginPage.SetActive(false);
            }
            else
            {
                LoginPage.SetActive(true);
            }

            mainBg.sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>(
                ScreenUtils.IsXScreen() ? "UI/Sprite/bg_login_xx" : "UI/Sprite/bg_login", false);
        }

        private void InitTracking()
        {
            TrackingUtils.Init();
        }

        private void InitBugly()
        {
            BuglyAgent.ConfigDebugMode(false);
            BuglyAgent.InitWithAppId("BUGLY_APP_ID_PLACEHOLDER");
            BuglyAgent.EnableExceptionHandler();
        }
    }
}
