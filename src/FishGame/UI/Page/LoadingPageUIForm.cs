/*
 * Drives the loading screen. A progress bar tween fills toward full, pauses at 60% and starts a
 * chain of server requests, then resumes and loads the main scene once every request has
 * succeeded. The requests run strictly one after another, each started from the previous one's
 * success callback: local config, then fish config, then bubble count, then main page info.
 * Results are written into Constant.AppConst fields and PlayerPrefs. Any failure shows the HTTP
 * error dialog and leaves the tween paused, so the scene does not load until
 * RequestLocalConfigInfo is called again and the whole chain succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using DG.Tweening;
using FishGame.Entity;
using FishGame.UI.Dialog;
using FishGame.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    public class LoadingPageUIForm : SUIFW.BaseUIForm
    {
        public Image progressBar;
        public GameObject HttpErrorDialog;
        /// <summary>
        /// Created once in StartLoading. It is paused by its own update callback and resumed only
        /// by ShowWord.
        /// </summary>
        private Tweener progressTweener;
        /// <summary>
        /// While true, the update callback pauses the bar at 60% and starts the requests. ShowWord
        /// clears it so the resumed tween can run to completion without pausing again.
        /// </summary>
        private bool isCheck = true;

        // Use this for initialization
        void Awake()
        {
            // Loading starts when the object is first activated, with no input needed.
            StartLoading();
        }

        /// <summary>
        /// Invoked by name from RequestMainPageInfo two seconds after the last request succeeds, so
        /// renaming this method breaks that Invoke string.
        /// </summary>
        private void ShowWord() {
            isCheck = false;
            progressTweener.Play();
        }

        private void StartLoading()
        {
            //计数器上报 1
            CounterUtils.SendLoadingCounter(0);
            // The null check keeps a second call from building another tween with its own set of
            // callbacks.
            if (progressTweener == null)
            {
                // Fills the bar from its current amount to 1 over two seconds. The callbacks below
                // split that run into a wait at 60% and a scene change at the end.
                progressTweener = progressBar.DOFillAmount(1, 2f);
                progressTweener.OnUpdate(() =>
                {
                    // Because isCheck is tested first, the pause triggers only once per load, and
                    // later updates past 0.6 are ignored after ShowWord resumes. A paused tween
                    // gets no further updates, so RequestLocalConfigInfo is not fired again while
                    // the requests are pending.
                    if (isCheck && progressBar.fillAmount >= 0.6f)
                    {
                        progressTweener.Pause();
                        RequestLocalConfigInfo();
                    }
                });
                progressTweener.OnComplete(() =>
                {
                    // Resets the stored eat-fish intent flag to false before the main scene loads.
                    PlayerPrefsUtils.SaveIsEatFishIntent(false);
                    SceneManager.LoadScene("Scenes/MainScene");
                });
            }
        }

        /// <summary>
        /// 获取后台配置信息
        /// </summary>
        public void RequestLocalConfigInfo() {
            // Hides any error dialog left by an earlier failed attempt, since calling this public
            // method is how the chain is restarted.
            DismissHttpErrorDialog();
            ApiRepository.Instance.LocalConfig(
                config =>
                {
                    // A null config is handled the same way as an error callback, and the chain
                    // stops here.
                    if (config != null)
                    {
                        // The whole config is cached as JSON before its individual fields are
                        // copied into AppConst.
                        PlayerPrefsUtils.SaveLocalConfigInfo(JsonUtility.ToJson(config));
                        Constant.AppConst.autoCombineBuffTotalTime = config.autoCombineBuffTotalTime;
                        Constant.AppConst.accelerateBuffTotalTime = config.accelerateBuffTotalTime;
                        Constant.AppConst.loveStarsBuffTotalTime = config.loveStarsBuffTotalTime;
                        Constant.AppConst.FlyBoxIntervalTime = config.flyBoxIntervalTime;
                        Constant.AppConst.fishMarketAdsPossibility = config.fishMarketAdsPossibility;
                        Constant.AppConst.fishBubbleDiamondPossibility = config.fishBubbleDiamondPossibility;
                        Constant.AppConst.luckyDrawTimes = config.luckyDrawTimes;
                        Constant.AppConst.CounterSwitch = config.counterSwitch;
                        Constant.AppConst.LuckDrawPanSwitch = config.nineCaseSwitch;
                        Constant.AppConst.pitBoxDiamondPossibility = config.pitBoxDiamondPossibility;
                        // The egg machine ads config is replaced only when the server sends a
                        // non-empty array; otherwise the existing AppConst value stays.
                        if (config.eggMachineAdsConfig != null && config.eggMachineAdsConfig.Length > 0)
                        {
                            Constant.AppConst.eggMachineAdsConfig = config.eggMachineAdsConfig;
                        }
                        // Only an array of exactly ten values is used. It becomes a dictionary
                        // keyed 1 to 10, so loveStarsBuffData[0] is stored under key 1 and [9]
                        // under key 10. Any other length keeps the existing AppConst value.
                        if (config.loveStarsBuffData != null && config.loveStarsBuffData.Length == 10)
                        {
                            Dictionary<int, float> loveStarsBuffDic = new Dictionary<int, float>();
                            for (int i = 0; i < config.loveStarsBuffData.Length; i++)
                            {
                                loveStarsBuffDic.Add(i + 1, config.loveStarsBuffData[i]);
                            }
                            Constant.AppConst.loveStarsBuffData = loveStarsBuffDic;
                        }
                        // The next step of the chain runs only after every config field above has
                        // been stored.
                        RequestFishConfig();
                    }
                    else
                    {
                        Debug.LogError("loadingError-RequestLocalConfigInfo:date return null");
                        ShowHttpErrorDialog();
                    }
                },
                (code, msg) =>
                {
                    Debug.LogError("loadingError-RequestLocalConfigInfo:code="+code);
                    ShowHttpErrorDialog();
                }
            );
        }

        /// <summary>
        /// 请求鱼相关的配置信息
        /// </summary>
        private void RequestFishConfig()
        {
            ApiRepository.Instance.GetFishConfig(
                configList =>
                {
                    // A null list stops the chain with the error dialog. An empty list passes this
                    // check and produces nine empty tables.
                    if (configList == null) 
                    {
                        Debug.LogError("loadingError-RequestFishConfig:data return null");
                        ShowHttpErrorDialog();
                        return;
                    }
                    //鱼的名称
                    Dictionary<int, string> fishNames = configList.ToDictionary(key => key.levelNum, value => value.levelName);
                    //每条鱼产出的金币
                    Dictionary<int, double> fishProduceCoin = configList.ToDictionary(key => key.levelNum, value => value.output);
                    //每条鱼合成时候需要的金币
                    Dictionary<int, double> fishProductNeedCoin = configList.ToDictionary(key => key.levelNum, value => value.price);
                    //鱼鱼倍数价格
                    Dictionary<int, double> priceMultiple = configList.ToDictionary(key => key.levelNum, value => value.odds);
                    //每条鱼产出间隔
                    Dictionary<int, int> fishProduceInterval = configList.ToDictionary(key => key.levelNum, value => value.outputInterval);
                    //每条鱼秒收益
                    Dictionary<int, double> fishProduceSecIncome = configList.ToDictionary(key => key.levelNum, value => value.secondEarnings);
                    //鱼被回收获得的金币
                    Dictionary<int, double> fishRecycleCoin = configList.ToDictionary(key => key.levelNum, value => value.recoveryPrice);
                    //每条鱼升级价格
                    Dictionary<int, int> fishProductNeedDiamonds = configList.ToDictionary(key => key.levelNum, value => value.diamondPrice);
                    //升级钻石
                    Dictionary<int, int> upgradeDiamonds = configList.ToDictionary(key => key.levelNum, value => value.upgradeDiamonds);
                    
                    // All nine tables are keyed by levelNum and are built before any is assigned.
                    // ToDictionary throws on a duplicate levelNum, and in that case none of these
                    // AppConst tables is replaced.
                    Constant.AppConst.fishName = fishNames;
                    Constant.AppConst.fishProduceCoin = fishProduceCoin;
                    Constant.AppConst.fishProductNeedCoin = fishProductNeedCoin;
                    Constant.AppConst.priceMultiple = priceMultiple;
                    Constant.AppConst.fishProduceInterval = fishProduceInterval;
                    Constant.AppConst.fishProduceSecIncome = fishProduceSecIncome;
                    Constant.AppConst.fishRecycleCoin = fishRecycleCoin;
                    Constant.AppConst.fishProductNeedDiamonds = fishProductNeedDiamonds;
                    Constant.AppConst.upgradeDiamondsAmount = upgradeDiamonds;

                    RequestBubbleCount();
                },
                (c, m) =>
                {
                    Debug.LogError("loadingError-RequestFishConfig:code=" + c);
                    ShowHttpErrorDialog();
                }
            );
        }

        /// <summary>
        /// 请求气泡池可生存的数量
        /// </summary>
        private void RequestBubbleCount()
        {
            ApiRepository.Instance.GetSynthesisCount(data =>
            {
                // The synthesis count from the server is stored as the bubble pool size before the
                // last request starts.
                Constant.AppConst.bubbleCount = data;
                RequestMainPageInfo();
            }, (code, msg) =>
            {
                Debug.LogError("loadingError-RequestBubbleCount:code=" + code);
                ShowHttpErrorDialog();
            });
        }
        
        private void RequestMainPageInfo() {
            // Clears the cached main page info first, so a failed request leaves no entry from an
            // earlier run in PlayerPrefs.
            PlayerPrefsUtils.ClearWithKey("mainPageInfo");
            ApiRepository.Instance.MainPageInfo(
                mainPageInfoEntity =>
                {
                    PlayerPrefsUtils.SaveMainPageInfo(JsonUtility.ToJson(mainPageInfoEntity));
                    // Waits two more seconds before resuming the bar. The string must match the
                    // ShowWord method name.
                    Invoke("ShowWord", 2f);
                },
                (code, msg) =>
                {
                    Debug.LogError("loadingError-RequestMainPageInfo:code=" + code);
                    ShowHttpErrorDialog();
                }
            );
        }

        /// <summary>
        /// Sends loading counter 1 on every failure, paired with counter 0 sent when loading
        /// starts, and then shows the dialog. The progress tween stays paused.
        /// </summary>
        private void ShowHttpErrorDialog()
        {
            //计数器上报 2
            CounterUtils.SendLoadingCounter(1);
            HttpErrorDialog.SetActive(true);
        }

        private void DismissHttpErrorDialog() {
            HttpErrorDialog.SetActive(false);
        }
    }
}
