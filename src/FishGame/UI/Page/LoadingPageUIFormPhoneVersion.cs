/*
 * Drives the loading screen. A DOTween fill takes the progress bar to full over two seconds,
 * pauses at 60% to run a chain of server requests, then resumes and loads the main scene when the
 * fill completes. The chain runs guest login when no login is saved, then local config, fish
 * config, bubble count and main page info. Each step starts the next only from its success
 * callback and writes its results to AppConst or PlayerPrefs. Any failure or null reply stops the
 * chain and shows the HTTP error dialog; RequestLocalConfigInfo is public and hides that dialog
 * before it starts the chain again.
 */
using System.Collections.Generic;
using System.Linq;
using Constant;
using CommonLibrary.Http;
using CommonLibrary.Utils.CounterUtils;
using DG.Tweening;
using FishGame.Entity;
using FishGame.Message;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CommonLibrary.Entity;
using CommonLibrary.Utils;

namespace FishGame.UI.Page
{
    public class LoadingPageUIFormPhoneVersion : MonoBehaviour
    {
        public Image progressBar;
        public GameObject HttpErrorDialog;
        private Tweener progressTweener;
        private CommonLibrary.Entity.MainPageInfoEntity mainPageInfoEntity;
        /// <summary>
        /// Stays true until the request chain has finished, so the update callback does not pause
        /// the tween again once it resumes above 60%.
        /// </summary>
        private bool isCheck = true;
        private void Start()
        {
        }

        /// <summary>
        /// ShowWord is called by name through Invoke two seconds after main page info is saved.
        /// Clearing isCheck first lets the resumed tween run to completion.
        /// </summary>
        private void ShowWord()
        {
            isCheck = false;
            progressTweener.Play();
        }

        private void StartLoading()
        {
            CounterUtils.SendLoadingCounter(0);
            // The tween is built only once, so a second StartLoading call does not add a second
            // pair of callbacks.
            if (progressTweener == null)
            {
                progressTweener = progressBar.DOFillAmount(1, 2);
                progressTweener.OnUpdate(() =>
                {
                    // OnUpdate fires on every tween frame, but pausing at the 60% mark stops
                    // further updates until ShowWord resumes the tween.
                    if (isCheck && progressBar.fillAmount >= 0.6f)
                    {
                        progressTweener.Pause();
                        if (PlayerPrefsUtils.HasLogin())
                        {
                            RequestLocalConfigInfo();
                        }
                        else
                        {
                            DoGuestLogin();
                        }
                    }
                });
                // On completion, the saved eat-fish intent flag is cleared before the main scene
                // is loaded.
                progressTweener.OnComplete(() =>
                {
                    PlayerPrefsUtils.SaveIsEatFishIntent(false);
                    SceneManager.LoadScene("Scenes/MainScene");
                });
            }
        }

        private void DoGuestLogin()
        {
            DismissHttpErrorDialog();
            // A null entity is treated like a request error. On success, the guest flag and guest
            // id are saved and the register counters and tracking are sent. Only the token, user
            // id and invite code are copied into the LoginEntity passed to LoginSuccess.
            ApiRepository.Instance.GuestLogin(loginEntity =>
            {
                if (loginEntity != null)
                {
                    CounterUtils.SendRegisterCounter(loginEntity.userId);
                    TrackingUtils.Register(loginEntity.userId);
                    SendGameRegisterLog();
                    PlayerPrefsUtils.SaveIsGuest(loginEntity.isGuest == 1);
                    PlayerPrefsUtils.SaveGuestId(loginEntity.guestId);
                    LoginEntity userInfo = new LoginEntity()
                    {
                        token = loginEntity.token,
                        userId = loginEntity.userId,
                        inviteCode = loginEntity.inviteCode
                    };
                    LoginSuccess(userInfo, 1);
                    
                }
                else
                {
                    ShowHttpErrorDialog();
                }
            }, (code, msg) =>
            {
                ShowHttpErrorDialog();
            });
        }
        
        /// <summary>
        /// Saves the login to PlayerPrefs, sends the login counter with the given type along with
        /// tracking, then continues the chain with the config request.
        /// </summary>
        private void LoginSuccess(LoginEntity userInfo, int type)
        {
            PlayerPrefsUtils.SaveToken(userInfo.token);
            PlayerPrefsUtils.SaveUserName(userInfo.nickname);
            PlayerPrefsUtils.SaveUserId(userInfo.userId);
            CounterUtils.SendLoginCounter(type);
            TrackingUtils.Login(userInfo.userId);
            RequestLocalConfigInfo();
            
        }

        public void RequestLocalConfigInfo()
        {
            DismissHttpErrorDialog();
            var apiService = ApiRepository.Instance;
            apiService.LocalConfig(config =>
                {
                    if (config != null)
                    {
                        PlayerPrefsUtils.SaveLocalConfigInfo(JsonUtility.ToJson(config));
                        AppConst.autoCombineBuffTotalTime = config.autoCombineBuffTotalTime;
                        AppConst.accelerateBuffTotalTime = config.accelerateBuffTotalTime;
                        AppConst.loveStarsBuffTotalTime = config.loveStarsBuffTotalTime;
                        AppConst.FlyBoxIntervalTime = config.flyBoxIntervalTime;
                        AppConst.fishMarketAdsPossibility = config.fishMarketAdsPossibility;
                        AppConst.fishBubbleDiamondPossibility = config.fishBubbleDiamondPossibility;
                        AppConst.luckyDrawTimes = config.luckyDrawTimes;
                        AppConst.CounterSwitch = config.counterSwitch;
                        AppConst.LuckDrawPanSwitch = config.nineCaseSwitch;
                        AppConst.pitBoxDiamondPossibility = config.pitBoxDiamondPossibility;
                        // An empty or missing eggMachineAdsConfig leaves the earlier AppConst
                        // value in place.
                        if (config.eggMachineAdsConfig != null && config.eggMachineAdsConfig.Length > 0)
                        {
                            AppConst.eggMachineAdsConfig = config.eggMachineAdsConfig;
                        }

                        // The star buff table is used only when exactly ten values arrive, keyed 1
                        // to 10: index 0 becomes key 1 and index 9 becomes key 10. Any other
                        // length keeps the old table.
                        if (config.loveStarsBuffData != null && config.loveStarsBuffData.Length == 10)
                        {
                            var loveStarsBuffDataDict = new Dictionary<int, float>();
                            for (var i = 0; i < config.loveStarsBuffData.Length; i++)
                            {
                                loveStarsBuffDataDict.Add(i + 1, config.loveStarsBuffData[i]);
                            }

                            AppConst.loveStarsBuffData = loveStarsBuffDataDict;
                        }

                        RequestFishConfig();
                    }
                    else
                    {
                        ShowHttpErrorDialog();
                    }
                },
                (code, msg) =>
                {
                    ShowHttpErrorDialog();
                });
        }

        /**
         * 获得鱼的配置
         */
        private void RequestFishConfig()
        {
            ApiRepository.Instance.GetFishConfig(configList =>
            {
                if (configList == null)
                {
                    ShowHttpErrorDialog();
                    return;
                }

                // Each table is keyed by levelNum. ToDictionary throws if two entries share a
                // levelNum, and the chain then stops before the bubble count request.
                var nameDict = configList.ToDictionary(key => key.levelNum, value => value.levelName);
                var coinDict = configList.ToDictionary(key => key.levelNum, value => value.output);
                var priceDict = configList.ToDictionary(key => key.levelNum, value => value.price);
                var priceMultipleDict = configList.ToDictionary(key => key.levelNum, value => value.odds);
                var produceIntervalDict = configList.ToDictionary(key => key.levelNum, value => value.outputInterval);
                var productSecIncomeDict = configList.ToDictionary(key => key.levelNum, value => value.secondEarnings);
                var fishRecycleCoin = configList.ToDictionary(key => key.levelNum, value => value.recoveryPrice);
                var fishProductNeedDiamonds = configList.ToDictionary(key => key.levelNum, value => value.diamondPrice);
                var upgradeDiamondsAmountDictionary = configList.ToDictionary(key => key.levelNum, value => value.upgradeDiamonds);
                AppConst.fishName = nameDict;
                AppConst.fishProduceCoin = coinDict;
                AppConst.fishProductNeedCoin = priceDict;
                AppConst.priceMultiple = priceMultipleDict;
                AppConst.fishProduceInterval = produceIntervalDict;
                AppConst.fishProduceSecIncome = productSecIncomeDict;
                AppConst.fishRecycleCoin = fishRecycleCoin;
                AppConst.fishProductNeedDiamonds = fishProductNeedDiamonds;
                AppConst.upgradeDiamondsAmount = upgradeDiamondsAmountDictionary;
                RequestBubbleCount();
            }, (c, m) =>
            {
                ShowHttpErrorDialog();
            });
        }

        /**
         * 获得泡泡鱼10倍次数
         */
        private void RequestBubbleCount()
        {
            ApiRepository.Instance.GetSynthesisCount(data =>
            {
                AppConst.bubbleCount = data;
                RequestMainPageInfo();
            }, (code, msg) =>
            {
                ShowHttpErrorDialog();
            });
        }

        /**
         * 获得主界面详情
         */
        private void RequestMainPageInfo()
        {
            // The cached main page info is removed first, so a failed request leaves no earlier
            // copy in PlayerPrefs.
            PlayerPrefsUtils.ClearWithKey("mainPageInfo");
            ApiRepository.Instance.MainPageInfo(mainPageInfoEntity =>
            {
                PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(mainPageInfoEntity));
                // Invoke finds ShowWord by its name string, so renaming that method would stop the
                // loading bar from resuming.
                Invoke("ShowWord", 2);
            }, (code, msg) =>
            {
                ShowHttpErrorDialog();
            });
        }


        /// <summary>
        /// Sends the loading counter with 1, instead of the 0 sent at the start, and shows the
        /// error dialog. The tween stays paused at 60% until a retried chain reaches ShowWord.
        /// </summary>
        private void ShowHttpErrorDialog()
        {
            CounterUtils.SendLoadingCounter(1);
            HttpErrorDialog.SetActive(true);
        }

        private void DismissHttpErrorDialog()
        {
            HttpErrorDialog.SetActive(false);
        }

        public void SendGameRegisterLog()
        {
            // Calls a static Java method through Unity's Android bridge, so this works only in an
            // Android build.
            new AndroidJavaClass("com.dranevex.fish.AppLogReportHelper").CallStatic("onEventRegister", "WeChat", true);
        }
    }
}
