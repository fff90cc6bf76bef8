using CommonLibrary.Http;
using CommonLibrary.Utils;
using FishGame.Entity;
using FishGame.Manager;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class SettingPageUIForm : BaseUIForm
    {
        private string androidVersionStr = "v0.1.4";
        private string iosVersionStr = "v0.1.3";
        public Toggle audioSwitch;
        public Toggle boomSwitch;
        public GameObject btnLogout;
        public ScrollRect scrollParent;
        public Text versionText;

        private BindStateEntity _bindStateEntity;
        /// <summary>
        /// Skips audio playback for the toggle change that OnEnable makes when it sets isOn from
        /// saved prefs (that set fires no change when the switch already shows the saved value).
        /// </summary>
        private bool isInitializing=true;
        private void Awake()
        {
            audioSwitch.onValueChanged.AddListener((value) => { OnAudioToggleClick(audioSwitch, value); });
            // The audio toggle is passed here, but the handler only uses the value.
            boomSwitch.onValueChanged.AddListener((value) => { OnBoomToggleClick(audioSwitch, value); });
            btnLogout.SetActive(true);
            versionText.text = Application.platform == RuntimePlatform.IPhonePlayer ? iosVersionStr : androidVersionStr;
        }

        private void OnAudioToggleClick(Toggle toggle, bool value)
        {
            PlayerPrefsUtils.SetAudioEnable(value);
            // The pref is always saved, but play or pause only happens for the user's changes.
            if(isInitializing)
            isInitializing=false;
            else
            {
            if (value)
                Camera.main.gameObject.GetComponent<AudioSource>().Play();
            else
                Camera.main.gameObject.GetComponent<AudioSource>().Pause();

            }


        }

        private void OnBoomToggleClick(Toggle toggle, bool value)
        {
            PlayerPrefsUtils.SetBoomEnable(value);
            
        }

        private void OnEnable()
        {
            // Returns early on a fast repeat activation, so the reset and the request below are
            // skipped.
            if(checkFastDouble())
            return;
            scrollParent.verticalNormalizedPosition = 1f;
            audioSwitch.isOn = PlayerPrefsUtils.GetAudioEnable();
            isInitializing=false;
            boomSwitch.isOn = PlayerPrefsUtils.GetBoomEnable();

            // Re-reads bind state whenever the bind form reports a change.
            ReceiveMessage("RefreshWithdrawLimit", p => { RequestBindState(); });

            RequestBindState();
        }

        private void RequestBindState()
        {
            // Set to null while a request is in flight; a failed request leaves it null, so the
            // bind button does nothing, and shows the network error.
            _bindStateEntity = null;
            var apiService = ApiRepository.Instance;
            apiService.BindingState(data => { _bindStateEntity = data; },
                (c, m) => { CarGame.Utils.Toast.ToastManager.ShowNetError(); });
        }

        private void ClosePage()
        {
            CloseUIForm();
        }



        public  void OnCloseBtnClickEvent()
        {
            ClosePage();
        }

        public  void OnBindAccountBtnClickEvent()
        {
            if (_bindStateEntity == null)
            {
                return; 
            }
            // 绑定账号
            OpenUIForm("BindAccountPageUIForm");
        }

        public  void OnLogOutBtnClickEvent()
        {
            AccountManager.LogOut();
        }

        public void OnQABtnClickEvent()
        {
            OpenUIForm("QAPageUIForm");
        }
    }
}
