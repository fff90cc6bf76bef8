/*
 * Runs the main fish-merging screen. Start builds a pool of twelve swimming fish, restores coins,
 * diamonds and the fish pool from PlayerPrefsUtils or the cached main page data, unlocks features
 * by the highest fish level and registers message handlers. Every fish enters through CreateFish,
 * which pairs an inactive combine-panel slot (FishMoveCombine) with a pooled swimming object
 * (FishMove) and gives the slot this form's callbacks for removal, recycling, coin output, merging
 * and bubbles. Coins live in _currentCoins and are saved on most refreshes, while prices, unlock
 * flags and buff state sit in shared static Constant.AppConst tables. Buff and timer coroutines
 * are started and stopped by name, so their method names must match those strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CounterUtils = CommonLibrary.Utils.CounterUtils;
using DefaultNamespace;
using DG.Tweening;
using System.Data;
using UI.Widget;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using FishGame.Entity;
using FishGame.Manager;
using FishGame.Message;
using FishGame.UI.Dialog;
using FishGame.UI.Widget;
using FishGame.Utils;
using FishGame.Utils.Ad;
using SUIFW;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FishGame.UI.Page
{
    /// <summary>
    /// Inspector references come first; the private state after them is shared by the coroutines,
    /// message handlers and server callbacks of this form.
    /// </summary>
    public class MainPageUIForm : BaseUIForm
    {
        public GameObject fishPrefab;//鱼预制体
        public GameObject fishBubblePrefab;//气泡预制体
        public RectTransform fishPanel; //鱼展示面板
        public Text currentCoinText;  //当前钓鱼币
        public Text currentCoinSecText;  //当前钓鱼币
        public Text currentDiamondsText; //当前钻石
        public GameObject taskRemindPoint; //任务提醒点
        public GameObject newUserAwardDialog;
        public Text bonusEarningYesterdayText;//昨日奖励收益
        public Text onlineRewardCountDownText;//在线计时
        public Text onlineRewardTipsText;//在线领红包
        public Text onlineRewardStateText;//在线领红包状态
        public Text maxFishLevelText; //当前最高打开等级
        public RawImage avatarImg; //用户头像
        public Text nextAddFishNeedCoinsText;//快速购买所需钓鱼币数量
        public Text accelerateBuffText;//加速buff剩余时间
        public Image accelerateBuffImg;//加速buff图片
        public GameObject autoCombineBtn;//自动合成buff
        public GameObject accelerateBtn;//加速buff
        public GameObject btnLuckDrawPan;//拉杆按钮
        public GameObject btnEatFishGame;//吃鱼小游戏按钮
        public GameObject loveStarsBtn;//爱心加成按钮
        public Text loveStarsBuffText;//爱心加成按钮
        public Text loveStarsBuffTimeText;//爱心加成按钮
        public Text autoCombineBuffText;//自动合成剩余时间
        public Image autoCombineBuffImg;//自动合成图片
        public GameObject luckDrawBtn;//抽奖按钮
        public GameObject earnMoneyBtn;//抽奖按钮
        public GameObject mapBtn;//抽奖按钮
        public Button fastAddBtn; //快速购买按钮
        public GameObject fishStoreDialog; //鱼店对话框
        public GameObject taskDialog; //任务对话框
        public GameObject signDialog; //签到对话框
        public GameObject loveStarDialog; //爱心加成对话框
        public GameObject accelerateDialog; //加速buff对话框
        public GameObject autoCombineDialog; //自动合成buff对话框
        public GameObject onlineDialog; //在线领奖对话框
        public GameObject investmentDialog; //投资对话框
        public GameObject imgLoveLock;    //爱心收益加成的Lock
        public GameObject imgLuckDrawLock; //抽奖Lock
        public GameObject imgAutoLock; //抽奖Lock
        public GameObject imgAccelerateLock;  //加速Lock
        public GameObject eatFishGameLock; //小游戏体力Lock
        public GameObject flyBoxObj; //气泡宝箱
        public GameObject fishFoodObj;//鱼粮
        public GameObject taskRemind;//任务提醒
        public GameObject investmentRemindPoint;//投资提醒
        public GameObject signRemind;//签到提醒
        /// <summary>
        /// Half the size of fishPanel minus a 100-unit margin, set in Start; fish and bubbles get
        /// random local positions within plus or minus these values, e.g. a 900 by 1200 panel gives
        /// X 350 and Y 500.
        /// </summary>
        private float _fishPanelRangeY;//展示区域x y范围
        private float _fishPanelRangeX;
        /// <summary>
        /// Snapshot of the price table's values taken at the end of Start and passed to
        /// SearchFishLevel each time the fast-add offer is recomputed.
        /// </summary>
        private double[] _fishProductNeedCoinArray;
        /// <summary>
        /// Level offered by the fast-add button, or -1 when nothing in range is affordable; written
        /// only by SetNextFastAddFish.
        /// </summary>
        private int _nextAddFishLevel; //下一条鱼级别
        private int _currentDiamonds; //当前钻石
        private int _loveStarsCount = 0;//爱心加成buff次数
        /// <summary>
        /// Reward fish owed from bubble boxes and pit boxes that could not be placed yet because
        /// the pool was full; CheckAndAddFlyFishAwardFish drains it whenever a slot may have freed
        /// up.
        /// </summary>
        private int _flyFishRewardCache = 0;   //气泡鱼缓存
        /// <summary>
        /// Seconds left on the auto-combine buff; the countdown coroutine decrements it and the
        /// merge-interval coroutine loops only while it is positive, so both end together.
        /// </summary>
        private volatile int _autoCombineBuffTotalTime = Constant.AppConst.autoCombineBuffTotalTime;
        private int _accelerateBuffTotalTime = Constant.AppConst.accelerateBuffTotalTime;
        private int _loveStarsBuffTotalTime = Constant.AppConst.loveStarsBuffTotalTime;
        /// <summary>
        /// Swimming fish currently shown; its Count is what IsFishPanelFull compares with the free
        /// slot total.
        /// </summary>
        private readonly List<GameObject> _fishList = new List<GameObject>(); //鱼食列表
        /// <summary>
        /// Pool of inactive swimming fish filled with twelve objects by InitFishListCache;
        /// CreateFish dequeues from it and RemoveTopFishWithLevel puts objects back.
        /// </summary>
        private readonly Queue _fishListCache = new Queue();//鱼食列表缓存 用于性能优化
        /// <summary>
        /// For one auto-combine pass, maps a fish level to the first combine slot seen at that
        /// level so a later slot of the same level can be merged into it; cleared at the start of
        /// each pass.
        /// </summary>
        private readonly Dictionary<int, GameObject> _autoFishTemp = new Dictionary<int, GameObject>();//鱼自动合成参照对象
        /// <summary>
        /// Active combine slots collected and sorted by descending level in each auto-combine pass.
        /// </summary>
        private readonly List<GameObject> _combineFishListTemp = new List<GameObject>();//合成盘鱼的集合  自动合成排序
        /// <summary>
        /// Starting value only; InitAccount replaces it from prefs or server data before it is
        /// shown.
        /// </summary>
        private double _currentCoins = 1000; //当前钓鱼币
        /// <summary>
        /// Highest fish level reached; it gates features and bounds which levels the store and
        /// fast-add offer.
        /// </summary>
        private int _unlockFishMaxLevel = 1;//解锁鱼池最大等级
        /// <summary>
        /// Set by the IsUnLockNewFishDialogShowing message; while true both auto-combine coroutines
        /// wait instead of ticking.
        /// </summary>
        private bool _isUnLockNewFishDialogShowing; //解锁鱼弹窗状态
        /// <summary>
        /// Rebuilt by UpdateCurrentFishPanelInfo from the active combine slots and saved as the
        /// pool cache that InitAccount restores on the next launch.
        /// </summary>
        private readonly List<FishModel> currentFishPanelFishModelList = new List<FishModel>();//当前鱼池Info

        //新用户引导
        public Transform newUserGuideFishPos1;
        public Transform newUserGuideFishPos2;
        public GameObject guideCombine;
        public GameObject guideLoveStars;
        public GameObject guideAccelerate;
        public GameObject guideAutoCombine;
        public GameObject guideFastAdd;
        public GameObject guideRecovery;
        public GameObject guideUserCenter;
        public GameObject guideFastAdd2;
        public GameObject guideEatFishGame;
        /// <summary>
        /// Guide flags: each is set when a feature first unlocks and cleared on its first click,
        /// and that first click grants the feature without the ad or dialog path.
        /// </summary>
        private bool isNewUserModeFastAdd;
        private bool isNewUserModeAccelerate;
        private bool isNewUserModeAutoCombine;
        private bool isNewUserModeLoveStars;

        //特效
        public ParticleSystem updateTexiao;
        public ParticleSystem autoCombineTexiao;
        public ParticleSystem qipaoTexiao;

        //合成池
        public Transform fixedCombinePanel;
        public Transform fixedCombinePitPanel; //格子拥有者

        //背景
        public Image bgView;

        //小游戏体力值
        [Header("小游戏体力值")]
        public Text txtEatFishGameEngine;

        //吃鱼小游戏byte数据
        private CommonLibrary.Entity.EatGameEngineInfoEntity _eatGameEngineInfoEntity;

        //爱心Buff图标
        public Image imgLoveBuff;

        /// <summary>
        /// Number of outstanding hide requests for the auto-combine effect; the
        /// ShowingAutoCombineTexiao handler plays the effect again only once every hide has been
        /// matched by a show.
        /// </summary>
        private int autoCombineCount;

        /// <summary>
        /// Limits the locked-pit preview tip in AddFish to the first time the pool is found full
        /// during this form's life.
        /// </summary>
        private bool isAlreadyShowPreUnLockTips;

        /// <summary>
        /// 匠心独特的气泡位置
        /// </summary>
        private int lastBubblePos = 0;

        //爱心光效
        public global::UI.Widget.LoveGif loveImg;


        public GameObject coinFlyPrefabs;

        public GameObject diamondFlyPrefabs;

        /// <summary>
        /// Seconds until the next online reward; starting at 0, the first StartOnlineCountDown run
        /// skips its loop and goes straight to FetchOnlineTime, which loads the real value.
        /// </summary>
        private long _onlineCountDownTime = 0L;

        //初始化鱼价格表
        private void InitFishConfigJson(string jsonPath)
        {
            // A level-1 price of zero or less means no price table has been saved yet, so the
            // current static table is written to prefs and kept unchanged.
            var firstPriceWithLevel = PlayerPrefsUtils.GetFishBuyPriceWithLevel(1);
            if (firstPriceWithLevel <= 0)
            {
                PlayerPrefsUtils.UpdateFishBuyPriceWithLevel();
                return;
            }
            // Otherwise the saved table replaces the static one, so price rises from earlier
            // purchases carry over between launches; a null result leaves the defaults in place.
            Dictionary<int, double> result = PlayerPrefsUtils.GetFishBuyPrice();
            if (result != null)
            {
                Constant.AppConst.fishProductNeedCoin = result;
            }
        }

        private void Awake()
        {
            // Chooses the tall-screen background variant when ScreenUtils reports such a screen.
            Sprite bg = ResourcesMgr.GetInstance().LoadResource<Sprite>(ScreenUtils.IsXScreen() ? "UI/Sprite/bg_main_xx" : "UI/Sprite/bg_main");
            bgView.sprite = bg;

            // Background music on the main camera's AudioSource follows the saved audio setting
            // each time the form wakes.
            if (PlayerPrefsUtils.GetAudioEnable())
            {
                Camera.main.gameObject.GetComponent<AudioSource>().Play();
            }
            else
            {
                Camera.main.gameObject.GetComponent<AudioSource>().Pause();
            }
        }

        private void Start()
        {
            // The stamina request is asynchronous; its callback fills _eatGameEngineInfoEntity,
            // which OnEatFishBtnClickEvent needs before it can open the mini game.
            RequestEatFishGameEngineInfo();
            btnLuckDrawPan.SetActive(Constant.AppConst.LuckDrawPanSwitch);
            Rect rect = fishPanel.rect;
            // The 100-unit margin keeps randomly placed fish away from the panel edges.
            _fishPanelRangeX = rect.width / 2 - 100;
            _fishPanelRangeY = rect.height / 2 - 100;
            // Read early so code before InitAccount sees the saved level; InitAccount may replace
            // it with the server level when nothing above 1 is stored.
            _unlockFishMaxLevel = PlayerPrefsUtils.GetMaxUnLockFishLevel();
            // All combine slots start hidden; CreateFish reactivates one slot per fish placed.
            for (int i = 0; i < fixedCombinePanel.childCount; i++)
            {
                fixedCombinePanel.GetChild(i).gameObject.SetActive(false);
            }

            // Order matters: prices must be loaded before InitAccount builds FishModels from them,
            // the swimming pool must exist before InitAccount calls CreateFish, which dequeues
            // from it, and feature locks come after InitAccount because they depend on the final
            // unlocked level.
            InitFishConfigJson("FishConfig");
            InitMessageReceiver();
            InitFishListCache();
            InitAccount();
            InitGameFunctionWithFishLevel();
            // A pending eat-fish intent means the player is coming back from the mini game, so the
            // flag is cleared and the offline reward is not offered this time.
            if (PlayerPrefsUtils.IsEatFishIntent())
            {
                //吃鱼小游戏
                PlayerPrefsUtils.SaveIsEatFishIntent(false);

            }
            else
            {
                //离线收益 
                ShowOfflineReward();
            }
            currentDiamondsText.text = _currentDiamonds.ToString();
            maxFishLevelText.text = "当前等级: Lv." + _unlockFishMaxLevel + " " + Constant.AppConst.fishName[_unlockFishMaxLevel];
            // Taken after InitAccount so it reflects the loaded price table; ToArray copies the
            // values, so later price rises go into the static dictionary and not into this array.
            _fishProductNeedCoinArray = Constant.AppConst.fishProductNeedCoin.Values.ToArray();
            // Sets the first fast-add offer now that coins and prices are known.
            SetNextFastAddFish();
        }

        private void RequestEatFishGameEngineInfo()
        {
            // The loading overlay is delayed by 1.5 s, so quick responses finish without showing
            // it.
            ShowLoadingAfterSeconds(1.5f);
            ApiRepository.Instance.EatFishGameEngineInfo(data =>
            {
                DismissLoading();
                _eatGameEngineInfoEntity = data;
                // A running stamina countdown is stopped before a new one may start, so repeated
                // requests never leave two timers writing the same label.
                StopCoroutine("StartEatFishGameEngineCountDown");
                // A positive count shows remaining plays out of 3; with none left, a positive ttl
                // is the wait in seconds until stamina refills. On failure only the overlay is
                // dismissed and the previous entity stays.
                if (data.count > 0)
                {
                    txtEatFishGameEngine.text = data.count + "/3";
                }
                else
                {
                    if (data.ttl > 0)
                    {
                        StartCoroutine("StartEatFishGameEngineCountDown", data.ttl);
                    }
                }
            }, (i, message) =>
            {
                DismissLoading();
            });
        }

        /**
         * 开始吃鱼小游戏体力倒计时
         */
        private IEnumerator StartEatFishGameEngineCountDown(int time)
        {
            // Ticks once a second and shows minutes and seconds, e.g. 125 left prints 02:05; at
            // zero it prints 0 and requests the stamina info again, which either shows the new
            // count or starts another countdown.
            int totalTime = time;
            while (totalTime > 0)
            {
                yield return new WaitForSeconds(1f);
                totalTime--;
                txtEatFishGameEngine.text = totalTime > 0 ? string.Format("{0:D2}:{1:D2}", totalTime / 60, totalTime % 60) : totalTime.ToString();
            }
            RequestEatFishGameEngineInfo();
        }

        #region 离线奖励

        private void ShowOfflineReward()
        {
            // Offline time is capped at three hours (10800 s) and paid at a fifth of the stored
            // per-second income, e.g. 3600 s at 50 coins/s gives floor(3600 × 50 × 0.2) = 36000
            // coins.
            int offlineSeconds = TimeManager.Instance.GetOfflineSeconds();
            Debug.Log("离线时间" + offlineSeconds);
            if (offlineSeconds > 0)
            {
                if (offlineSeconds > 3 * 3600)
                {
                    offlineSeconds = 3 * 3600; //最多3h
                }
                double fishIncomeSec = PlayerPrefsUtils.GetFishIncomeSec();
                double offlineCoins = CoinsConvertUtils.DoubleFloor(offlineSeconds * fishIncomeSec * 0.2);
                Debug.Log("offline-离线收益-->" + offlineCoins + ",之前收益：" + PlayerPrefsUtils.GetProduceCoins());
                // Nothing is shown when the result is zero, e.g. with no income saved. The
                // dialog's first callback claims the base amount and the second claims double,
                // both through ClaimOfflineReward.
                if (offlineCoins > 0)
                {
                    CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.offline_award);
                    GameObject coinsAwardDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.OfflineAwardDialog);
                    coinsAwardDialog.GetComponent<OfflineAwardDialog>()?.InitInfo(
                        "恭喜获得" + CoinsConvertUtils.TransUnit(offlineCoins) + "鱼币", PlayerPrefsUtils.GetTotalCoins(),
                        Constant.RewardChannel.OfflineReward,
                        () =>
                        {
                            ClaimOfflineReward(offlineCoins, coinsAwardDialog);
                        }, () =>
                        {
                            ClaimOfflineReward(offlineCoins * 2, coinsAwardDialog);
                        }, "离线收益");
                }
            }
        }

        private void ClaimOfflineReward(double coins, GameObject dialog)
        {
            // Coins are added locally only after the server accepts the claim, together with the
            // daily task report; on failure the dialog's requesting flag is reset so the player
            // can try again.
            ApiRepository.Instance.ClaimOfflineReward(coins,
                (s) =>
                {
                    ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.RECEIVE_THREE_OFFLINE);
                    AddCoins(coins);
                    if (dialog != null)
                    {
                        // The dialog may already be destroyed by the time the response arrives,
                        // hence the null check before dismissing it.
                        dialog.GetComponent<OfflineAwardDialog>()?.ResetRequestingTag();
                        DialogHelper.Dismiss(dialog, true);
                    }
                },
                (c, m) =>
                {
                    dialog.GetComponent<OfflineAwardDialog>()?.ResetRequestingTag();
                    ToastManager.ShowNetError();
                });
        }
        #endregion


        //从钻石库中请求数据
        private void RequestDiamondsAmount(bool isAnim = true)
        {
            // The server's diamond count replaces the local one instead of being added to it; a
            // null result or a failed request leaves the display unchanged.
            ApiRepository.Instance.QueryAccount(data =>
            {
                if (data == null)
                {
                    return;
                }
                _currentDiamonds = data.diamond;
                if (isAnim)
                {
                    StartDiamondAnim();
                }
                RefreshDiamonds();
            }, (c, m) =>
            {
            });
        }

        /**
         * 初始化用户基础信息
         */
        private void InitAccount()
        {
            MainPageInfoEntity mainPageInfoEntity = PlayerPrefsUtils.GetMainPageInfo();
            // Without cached main page data the form stops here, so the online, task and sign
            // checks never start and coins keep their default value.
            if (mainPageInfoEntity == null)
            {
                Debug.LogError("MainPageUIForm init userInfo failed");
                return;
            }

            // The yesterday bonus is stored in hundredths, e.g. 150 shows as 1.5元.
            bonusEarningYesterdayText.text = mainPageInfoEntity?.bonusEarningYesterday * 1f / 100 + "元";
            // StartOnlineCountDown begins with a zero timer and so fetches the online reward state
            // at once; CheckTaskState then repeats every minute.
            StartCoroutine("StartOnlineCountDown");
            StartCoroutine("CheckTaskState");
            CheckSignState();

            //获取本地已解锁鱼最大level
            if (PlayerPrefsUtils.GetMaxUnLockFishLevel() <= 1)
            {
                _unlockFishMaxLevel = mainPageInfoEntity != null ? mainPageInfoEntity.level : 1;
            }
            else
            {
                _unlockFishMaxLevel = PlayerPrefsUtils.GetMaxUnLockFishLevel();
            }
            PlayerPrefsUtils.UpdateMaxUnLockFishLevel(_unlockFishMaxLevel);

            // The locked-pit count is reset before each pit's InitLockState runs, and the pool
            // trimming below reads lockPitCount after that loop.
            Constant.AppConst.lockPitCount = 0;
            for (int i = 0; i < fixedCombinePitPanel.childCount; i++)
            {
                CombinePanelIndex index = fixedCombinePitPanel.GetChild(i).GetComponent<CombinePanelIndex>();
                if (index != null)
                {
                    index.InitLockState();
                }
            }
            
            //初始化钓鱼币
            if (PlayerPrefsUtils.GetTotalCoins() <= 0)
            {
                if (mainPageInfoEntity == null || mainPageInfoEntity.coin == 0)
                    _currentCoins = 500;
                else
                    _currentCoins = mainPageInfoEntity?.coin ?? 0;
            }
            else
            {
                _currentCoins = PlayerPrefsUtils.GetTotalCoins();
            }
            List<FishModel> fishModelList = PlayerPrefsUtils.GetFishPanelInfo();
            // The local pool cache is preferred over the server pool; on either path fish beyond
            // the open slot count are dropped first.
            if (fishModelList != null && fishModelList.Count > 0)
            {
                //有鱼池缓存
                try
                {
                    // Capacity is 12 minus locked pits, e.g. 12 cached fish with 3 locked pits
                    // leaves room for 9, so 3 are removed, each time the first fish below the top
                    // level or, if none is lower, the first fish. Exceptions during trimming are
                    // ignored and the list is still loaded.
                    if (fishModelList.Count > 0 && fishModelList.Count > (12 - Constant.AppConst.lockPitCount))
                    {
                        //移除未解锁池子显示出来的鱼
                        int delCount = fishModelList.Count - (12 - Constant.AppConst.lockPitCount);
                        for (int i = 0; i < delCount; i++)
                        {
                            var delItem = fishModelList.FirstOrDefault(item => item.level < _unlockFishMaxLevel) ??
                                          fishModelList[0];
                            if (delItem != null && fishModelList.Count > 0)
                            {
                                fishModelList.Remove(delItem);
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                }

                // Restored fish are marked FreeAdd and created with isUpdateFishConfig false, so
                // reloading neither raises prices nor plays the purchase sound.
                foreach (FishModel fishModelItem in fishModelList)
                {
                    fishModelItem.fishAddType = Constant.FishAddType.FreeAdd;
                    CreateFish(fishModelItem, false);
                    //批量添加特殊鱼需要本地化
                    int type = fishModelItem.topLevelFishType;
                    // Special fish types found in the pool are flagged in the shared unlock map.
                    if (type > 0 && Constant.AppConst.unlockSpecialFishType.ContainsKey(type))
                    {
                        Constant.AppConst.unlockSpecialFishType[type] = 1;
                    }
                }
            }
            else if (mainPageInfoEntity?.fishPool != null && mainPageInfoEntity.fishPool.Count > 0)
            {

                //有鱼池缓存
                try
                {
                    // Same trimming as the local path, applied to the server's pool list.
                    if (mainPageInfoEntity.fishPool.Count > 0 &&
                        mainPageInfoEntity.fishPool.Count > (12 - Constant.AppConst.lockPitCount))
                    {
                        //移除未解锁池子显示出来的鱼
                        int delCount = (mainPageInfoEntity.fishPool.Count) - (12 - Constant.AppConst.lockPitCount);
                        for (int i = 0; i < delCount; i++)
                        {
                            var delItem = mainPageInfoEntity.fishPool.FirstOrDefault(item =>
                                              item.fishLevel < _unlockFishMaxLevel) ??
                                          mainPageInfoEntity.fishPool[0];
                            if (delItem != null && mainPageInfoEntity.fishPool.Count > 0)
                            {
                                mainPageInfoEntity.fishPool.Remove(delItem);
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                }

                foreach (FishPoolItem fishPoolItem in mainPageInfoEntity.fishPool)
                {
                    var fishLevel = fishPoolItem.fishLevel;
                    var type = fishPoolItem.fishType;
                    // Server entries carry only level and type, so name, output and price come
                    // from the static tables indexed by that level.
                    FishModel fishModel = new FishModel(fishLevel, Constant.AppConst.fishName[fishLevel],
                        Constant.AppConst.fishProduceCoin[fishLevel],
                        Constant.AppConst.fishProductNeedCoin[fishLevel], Constant.FishAddType.FreeAdd, type);
                    CreateFish(fishModel, false);
                    //批量添加特殊鱼需要本地化
                    int specialType = fishModel.topLevelFishType;
                    if (specialType > 0 && Constant.AppConst.unlockSpecialFishType.ContainsKey(specialType))
                    {
                        Constant.AppConst.unlockSpecialFishType[specialType] = 1;
                    }
                    // The special-type map is saved after each server fish, not once at the end.
                    PlayerPrefsUtils.UpdateUnlockSpecialFishTypeMap();//本地化本地数据
                }
            }
            else
            {
                // A player with no fish at all gets one free level-1 fish at the first guide
                // position plus the fast-add guide, starting the new-user flow that
                // OnFastAddFishClickEvent continues.
                FishModel fishModel = new FishModel(1, Constant.AppConst.fishName[1],
                    Constant.AppConst.fishProduceCoin[1],
                    Constant.AppConst.fishProductNeedCoin[1], Constant.FishAddType.FreeAdd);
                CreateFish(fishModel, true, true, newUserGuideFishPos1);
                isNewUserModeFastAdd = true;
                guideFastAdd.SetActive(true);
            }

            // A missing server entity gives 0 diamonds.
            _currentDiamonds = mainPageInfoEntity?.diamond ?? 0;
            if (!string.IsNullOrEmpty(mainPageInfoEntity?.avatar))
            {
                // The avatar is fetched asynchronously and applied when the texture arrives.
                WebManager._instance.RequestTexture(mainPageInfoEntity?.avatar, texture => { avatarImg.texture = texture; });
            }
            // RefreshCoins(false) updates the label without writing the coins back to prefs.
            RefreshCoins(false);
            RefreshDiamonds();
        }

        private void InitLoveStars()
        {
            // A saved stack count resumes the love buff with the remaining seconds of the current
            // stack; without one both saved values are reset to zero and the empty icon is shown.
            int savedLoveStarsCount = PlayerPrefsUtils.GetLoveStarsCount();
            if (savedLoveStarsCount > 0)
            {
                _loveStarsCount = savedLoveStarsCount;
                _loveStarsBuffTotalTime = PlayerPrefsUtils.GetLoveStarsTimes();
                PlayerPrefsUtils.UpdateLoveStarsCount(_loveStarsCount);
                UpdateLoveStarsBuffText();
                StartCoroutine("StartLoveStarsBuffCountDown");
            }
            else
            {
                PlayerPrefsUtils.UpdateLoveStarsCount(0);
                PlayerPrefsUtils.UpdateLoveStarsTimes(0);
                Sprite sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_love_empty");
                imgLoveBuff.sprite = sprite;
            }
        }

        //初始化鱼池列表缓存 12条
        private void InitFishListCache()
        {
            // Twelve objects match the largest slot count used by IsFishPanelFull.
            for (int i = 0; i < 12; i++)
            {
                // Each pooled fish is parented to fishPanel with local placement kept, then hidden
                // until CreateFish needs it.
                GameObject itemObject =
                    Instantiate(fishPrefab, fishPanel.position, Quaternion.identity);
                itemObject.transform.SetParent(fishPanel, false);
                _fishListCache.Enqueue(itemObject);
                itemObject.SetActive(false);
            }
        }

        private void InitGameFunctionWithFishLevel()
        {
            // Thresholds by highest fish level: accelerate at 3, auto-combine and the flying box
            // at 4, the eat-fish game and pit box countdown at 5, love stars at 6, luck draw at 8.
            // Below each threshold the lock image shows and the Button component is disabled.
            if (_unlockFishMaxLevel < 3)
            {
                imgAccelerateLock.SetActive(true);
                accelerateBtn.GetComponent<Button>().enabled = false;
            }
            else
            {
                imgAccelerateLock.SetActive(false);
                accelerateBtn.GetComponent<Button>().enabled = true;
            }

            if (_unlockFishMaxLevel < 4)
            {
                imgAutoLock.SetActive(true);
                autoCombineBtn.GetComponent<Button>().enabled = false;
            }
            else
            {
                imgAutoLock.SetActive(false);
                autoCombineBtn.GetComponent<Button>().enabled = true;
                if (flyBoxObj != null)
                {
                    flyBoxObj.GetComponent<global::UI.Widget.FlyFish>()?.StartFlyWithDelay();
                }
            }

            // The pit box manager is initialised at every level, before the level-5 branch may
            // start its interval.
            CombinePanelBoxAwardManager.GetInstance().Init(fixedCombinePitPanel, fixedCombinePanel);
            if (_unlockFishMaxLevel < 5)
            {
                eatFishGameLock.SetActive(true);
                btnEatFishGame.GetComponent<Button>().enabled = false;
            }
            else
            {
                // The box countdown starts only after the server's box count has arrived.
                RequestCombineBoxCount(() => CombinePanelBoxAwardManager.GetInstance().StartIntervalCountDown(false));
                eatFishGameLock.SetActive(false);
                btnEatFishGame.GetComponent<Button>().enabled = true;
            }

            if (_unlockFishMaxLevel < 6)
            {
                imgLoveLock.SetActive(true);
                loveStarsBtn.GetComponent<Button>().enabled = false;
            }
            else
            {
                // Love star state is restored only once that feature is unlocked.
                InitLoveStars();
                imgLoveLock.SetActive(false);
                loveStarsBtn.GetComponent<Button>().enabled = true;
            }

            if (_unlockFishMaxLevel < 8)
            {
                imgLuckDrawLock.SetActive(true);
                luckDrawBtn.GetComponent<Button>().enabled = false;
            }
            else
            {
                imgLuckDrawLock.SetActive(false);
                luckDrawBtn.GetComponent<Button>().enabled = true;
            }
            
        }

        /// <summary>
        /// The action runs only when the count request succeeds; a failure does nothing.
        /// </summary>
        private void RequestCombineBoxCount(Action action)
        {
            ApiRepository.Instance.GetBoxCount(count =>
            {
                Constant.AppConst.pitBoxDiamondCount = count;
                action();
            }, (i, s) =>
            {
            });
        }

        /**
        * 初始化消息接收
        */
        private void InitMessageReceiver()
        {
            // Currency messages: type 1 adds the coin amount locally, type 2 re-reads diamonds
            // from the server; other types are ignored.
            ReceiveMessage("RefreshMainPageCurrency", p =>
            {
                if (p.Values is RefreshMainPageCurrencyMsg msg)
                {
                    switch (msg.awardType)
                    {
                        case 1:
                            AddCoins(msg.awardAmount);
                            break;
                        case 2:
                            RequestDiamondsAmount(msg.isAnim);
                            break;
                    }
                }
            });

            // Plays the upgrade effect on request from other screens.
            ReceiveMessage("ShowingUpdateTexiao", p => { updateTexiao.Play(); });

            ReceiveMessage("CheckTaskState", p => { SyncTaskState(); });

            ReceiveMessage("CheckSignState", p => { CheckSignState(); });

            // The bubble effect follows each message directly, but the auto-combine effect counts
            // only in auto-combine mode. Each hide increments autoCombineCount and each show
            // decrements it, so with two dialogs open the count is 2 and the effect plays again
            // only when both close and it reaches 0.
            ReceiveMessage("ShowingAutoCombineTexiao", p =>
            {
                bool isShowing = (bool)p.Values;
                if (isShowing)
                {
                    qipaoTexiao.Play();
                }
                else
                {
                    qipaoTexiao.Stop();
                }

                if (!Constant.AppConst.isAutoCombineModel)
                {
                    return;
                }

                if (isShowing)
                {
                    autoCombineCount--;
                    if (autoCombineCount <= 0)
                    {
                        autoCombineCount = 0;
                        autoCombineTexiao.Play();
                    }
                }
                else
                {
                    autoCombineCount++;
                    autoCombineTexiao.Stop();
                }
            });

            ReceiveMessage("RefreshMainPageAvatar", p =>
            {
                // An empty avatar string is ignored; otherwise the new texture replaces the shown
                // one when it loads.
                string avatar = (string)p.Values;
                if (string.IsNullOrEmpty(avatar))
                {
                    return;
                }
                WebManager._instance.RequestTexture(avatar, texture => { avatarImg.texture = texture; });
            });

            // Tracks whether the unlock-new-fish dialog is up, which pauses auto-combine, and
            // hides the merge guide.
            ReceiveMessage("IsUnLockNewFishDialogShowing", p =>
            {
                _isUnLockNewFishDialogShowing = (bool)p.Values;
                if (guideCombine.activeSelf)
                {
                    guideCombine.SetActive(false);
                }
            });

            // Bubble box rewards arrive as a dictionary of doubles: award type 0 is a number of
            // fish, type 1 an amount of coins; other types only log.
            ReceiveMessage("FlyFishReward", p =>
            {
                if (p.Values is Dictionary<string, double> mapData)
                {
                    CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.fly_box);
                    ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.CLICK_TWO_BUBBLE);
                    double awardType = mapData["KeyAwardType"];
                    double awardAmount = mapData["KeyAwardAmount"];
                    switch (awardType)
                    {
                        case 0:
                            GameObject fishAwardDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.FlyBoxAwardDialog);
                            FlyBoxAwardDialog flyBoxAwardDialog = fishAwardDialog.GetComponent<FlyBoxAwardDialog>();
                            if (flyBoxAwardDialog != null)
                            {
                                // The first callback closes the dialog with no reward; the second
                                // confirms with the server, then adds the fish to the pending
                                // cache and places as many as fit.
                                flyBoxAwardDialog.InitInfo("恭喜获得" + awardAmount + "条鱼", -1, () =>
                                {
                                    if (fishAwardDialog != null)
                                    {
                                        fishAwardDialog.GetComponent<FlyBoxAwardDialog>()?.ResetRequestingTag();
                                        DialogHelper.Dismiss(fishAwardDialog, true);
                                    }
                                    CounterUtils.CounterUtils.SendFlotRewardCounter(2, 0);
                                }, () =>
                                {
                                    ApiRepository.Instance.UpdateFlyingBox(c =>
                                    {
                                        if (fishAwardDialog != null)
                                        {
                                            fishAwardDialog.GetComponent<FlyBoxAwardDialog>()?.ResetRequestingTag();
                                            DialogHelper.Dismiss(fishAwardDialog, true);
                                        }
                                        CounterUtils.CounterUtils.SendFlotRewardCounter(2, 1);
                                        ToastManager.GetInstance().CreatToast("获得" + awardAmount + "条鱼");
                                        Debug.Log("获得" + awardAmount + "条鱼");
                                        // The double amount is truncated to an int fish count
                                        // before being added to the cache.
                                        _flyFishRewardCache += (int)awardAmount;
                                        CheckAndAddFlyFishAwardFish();
                                    }, (c, m) =>
                                    {
                                        ToastManager.ShowNetError();
                                        fishAwardDialog.GetComponent<FlyBoxAwardDialog>()?.ResetRequestingTag();
                                    });

                                }, "宝箱奖励");
                            }
                            break;
                        case 1:
                            GameObject coinsAwardDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.FlyBoxAwardDialog);
                            // For coins the second callback adds the amount directly, with no
                            // server call here.
                            coinsAwardDialog.GetComponent<FlyBoxAwardDialog>()?.InitInfo(
                                "恭喜获得" + CoinsConvertUtils.TransUnit(awardAmount) + "鱼币", _currentCoins, () =>
                                {
                                    if (coinsAwardDialog != null)
                                    {
                                        coinsAwardDialog.GetComponent<FlyBoxAwardDialog>()?.ResetRequestingTag();
                                        DialogHelper.Dismiss(coinsAwardDialog, true);
                                    }
                                    CounterUtils.CounterUtils.SendFlotRewardCounter(1, 0);
                                }, () =>
                                {
                                    CounterUtils.CounterUtils.SendFlotRewardCounter(1, 1);
                                    AddCoins(awardAmount);
                                    ToastManager.GetInstance().CreatToast("获得" + CoinsConvertUtils.TransUnit(awardAmount) + "金币");
                                    if (coinsAwardDialog != null)
                                    {
                                        coinsAwardDialog.GetComponent<FlyBoxAwardDialog>()?.ResetRequestingTag();
                                        DialogHelper.Dismiss(coinsAwardDialog, true);
                                    }
                                }, "宝箱奖励");
                            break;
                    }
                }
                Debug.Log("气泡鱼奖励 type->" + p.Values);
            });
            // Pit box rewards use int values: type 0 queues fish for placement, type 1 means
            // diamonds were granted and are re-read from the server.
            ReceiveMessage("PitBoxReward", p =>
            {
                if (p.Values is Dictionary<string, int> mapData)
                {
                    int awardType = mapData["KeyAwardType"];
                    int awardAmount = mapData["KeyAwardAmount"];
                    switch (awardType)
                    {
                        case 0:
                            ToastManager.GetInstance().CreatToast("获得" + awardAmount + "条鱼");
                            Debug.Log("获得" + awardAmount + "条鱼");
                            _flyFishRewardCache += awardAmount;
                            // When the pool is full the fish simply stay cached until a slot frees
                            // up.
                            CheckAndAddFlyFishAwardFish(() =>
                            {
                                //面板已满
                            });
                            break;
                        case 1:
                            //更新钻石
                            RequestDiamondsAmount();
                            break;
                    }
                }
            });

            // Lets other screens open the mini game through the same checks as its button.
            ReceiveMessage("OpenEatFishGame", p =>
            {
                OnEatFishBtnClickEvent();
            });
        }

        /// <summary>
        /// Places cached reward fish until the cache is empty or the pool fills; the optional
        /// action runs only when the pool is already full on entry, and any leftover count waits
        /// for the next RemoveFishAction or RecoveryFishAction.
        /// </summary>
        private void CheckAndAddFlyFishAwardFish(Action fishPanelIsFullAction = null)
        {
            //鱼池满
            if (IsFishPanelFull())
            {
                fishPanelIsFullAction?.Invoke();
                Debug.Log("气泡鱼生成鱼Log->鱼池已满,剩余缓存条数" + _flyFishRewardCache);
                return;
            }

            // A negative cache is normalised back to zero.
            if (_flyFishRewardCache <= 0)
            {
                _flyFishRewardCache = 0;
                Debug.Log("气泡鱼生成鱼Log->缓存条数为0");
                return;
            }

            //添加缓存气泡鱼
            int level = _unlockFishMaxLevel - 5;
            if (level <= 0 || !Constant.AppConst.fishProduceCoin.ContainsKey(level))
            {
                level = 1;
            }

            // The loop bound is copied at the start because the cache is decremented inside it; it
            // stops early once the pool is full.
            for (int i = 0, length = _flyFishRewardCache; i < length; i++)
            {
                //鱼池满
                if (IsFishPanelFull())
                {
                    break;
                }

                // Created with isUpdateFishConfig false, so placing reward fish never changes
                // prices.
                FishModel fishModel = new FishModel(level, "",
                    Constant.AppConst.fishProduceCoin[level],
                    Constant.AppConst.fishProductNeedCoin[level], Constant.FishAddType.FlyFishAdd);
                CreateFish(fishModel, false);
                _flyFishRewardCache--;
                Debug.Log("气泡鱼生成鱼Log->添加鱼,剩余缓存条数" + _flyFishRewardCache);
            }
        }

        /// <summary>
        /// Capacity is 12 minus pits holding a box reward minus locked pits, e.g. 2 boxes and 3
        /// locked pits make the pool full at 7 swimming fish.
        /// </summary>
        private bool IsFishPanelFull()
        {
            return _fishList.Count >= 12 - CombinePanelBoxAwardManager.GetInstance().GetBoxCount() -
                Constant.AppConst.lockPitCount;
        }

        /// <summary>
        /// 快速购买鱼
        /// </summary>
        public void OnFastAddFishClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            // During the new-user guide the first tap grants a free level-1 fish at the second
            // guide position, giving the player two fish to merge, and switches to the merge
            // guide.
            if (isNewUserModeFastAdd)
            {
                guideFastAdd.SetActive(false);
                //√ 新手引导快速领取鱼
                FishModel fishModel = new FishModel(1, Constant.AppConst.fishName[1],
                    Constant.AppConst.fishProduceCoin[1],
                    Constant.AppConst.fishProductNeedCoin[1], Constant.FishAddType.FreeAdd);
                CreateFish(fishModel, true, true, newUserGuideFishPos2);
                isNewUserModeFastAdd = false;
                guideCombine.SetActive(true);
            }
            else
            {
                // The button's enabled flag is set by SetNextFastAddFish from affordability, so a
                // disabled button shows the not-enough-coins toast instead.
                if (fastAddBtn.enabled)
                {
                    guideFastAdd2.SetActive(false);
                    AddFish(Constant.FishAddType.FastAdd, _nextAddFishLevel);
                }
                else
                {
                    ToastManager.GetInstance().CreatToast("当前鱼币不够");
                }
            }
        }

        /// <summary>
        /// Shared path for every paid or granted fish: checks capacity, charges coins where needed,
        /// creates the fish (which raises the level's price for coin and free types), then
        /// refreshes the balance and the fast-add offer.
        /// </summary>
        private void AddFish(Constant.FishAddType fishAddType, int addFishLevel, int diamondPrice = -1)
        {
            if (IsFishPanelFull())
            {
                // On the first full-pool attempt, the first locked pit with index 9 or more shows
                // its pre-unlock tip.
                if (!isAlreadyShowPreUnLockTips)
                {
                    for (int i = 0; i < fixedCombinePitPanel.childCount; i++)
                    {
                        CombinePanelIndex index = fixedCombinePitPanel.GetChild(i).GetComponent<CombinePanelIndex>();
                        if (index.GetIndex() >= 9 && index.IsLock())
                        {
                            index.SetPreUnLockTipsVisible(true);
                            isAlreadyShowPreUnLockTips = true;
                            break;
                        }
                    }
                }
                ToastManager.GetInstance().CreatToast("鱼池已满");
                return;
            }
            // A non-positive level is treated as level 1.
            if (addFishLevel <= 0)
            {
                addFishLevel = 1;
            }
            // The price is read before CreateFish raises it, so the player pays, and the model
            // records, the current price.
            var pointNeedCoin = GetPointLevelFishProduceWithCount(addFishLevel);
            // Only coin-paid types are checked and charged locally; diamond purchases were already
            // charged by the server in BuyFishAction.
            if (fishAddType == Constant.FishAddType.StoreCoinsBuy || fishAddType == Constant.FishAddType.FastAdd)
            {
                if (_currentCoins < pointNeedCoin)
                {
                    ToastManager.GetInstance().CreatToast("鱼币不够");
                    return;
                }
                _currentCoins -= pointNeedCoin;

                if (fishAddType == Constant.FishAddType.StoreCoinsBuy)
                {
                    ToastManager.GetInstance().CreatToast("购买成功");
                }
                if (fishAddType == Constant.FishAddType.FastAdd)
                {
                    // Each fast-add level is appended to a saved list.
                    List<int> listFastAddFish = PlayerPrefsUtils.GetFastAddFishInfo() ?? new List<int>();
                    listFastAddFish.Add(addFishLevel);
                    PlayerPrefsUtils.UpdateFastAddFishInfo(listFastAddFish);
                }
                else if (fishAddType == Constant.FishAddType.StoreCoinsBuy)
                {
                    // Store coin purchases are reported with the remaining balance; both result
                    // callbacks do nothing.
                    ApiRepository.Instance.BuyFish(addFishLevel, 1, s =>
                    {
                    }, (c, m) =>
                    {
                    }, _currentCoins);
                }
            }
            else if (Constant.FishAddType.StoreDiamondsBuy == fishAddType)
            {
                // -1 is the default for diamondPrice, so a diamond purchase without a price is
                // rejected before any fish is made.
                if (-1 == diamondPrice)
                {
                    ToastManager.GetInstance().CreatToast("错误请重试");
                    return;
                }
                ToastManager.GetInstance().CreatToast("购买成功");
            }
            else if (Constant.FishAddType.AdAdd == fishAddType)
            {
                ToastManager.GetInstance().CreatToast("添加成功");
            }
            FishModel fishModel = new FishModel(addFishLevel, Constant.AppConst.fishName[addFishLevel],
                Constant.AppConst.fishProduceCoin[addFishLevel], pointNeedCoin, fishAddType);
            CreateFish(fishModel);
            CounterUtils.CounterUtils.SendFishBuyCounter(fishAddType);

            // Store and ad fish refresh the store list starting at the bought level's index and
            // re-read diamonds without the animation.
            if (fishAddType == Constant.FishAddType.StoreCoinsBuy || fishAddType == Constant.FishAddType.StoreDiamondsBuy || fishAddType == Constant.FishAddType.AdAdd)
            {
                fishStoreDialog.GetComponent<FishStore>()?.InitFishList(addFishLevel - 1);
                ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.BUY_FIVE_FISH);
                RequestDiamondsAmount(false);
            }
            // Filling the pool reports its own daily task.
            if (IsFishPanelFull())
            {
                ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.HAVE_LIMIT_FISH);
            }

            RefreshCoins();
            SetNextFastAddFish();
        }

        /**
         * 指定已解锁fish最大等级  获取快速添加所需fish等级
         */
        private void SetNextFastAddFish()
        {
            // Picks the best affordable level; a positive result shows its price and level and
            // enables the button, otherwise the price of the store's top level is shown with the
            // locked sprite and the button disabled.
            _nextAddFishLevel = SearchFishLevel(_fishProductNeedCoinArray, _currentCoins);
            if (_nextAddFishLevel > 0)
            {
                var pointPrice = GetPointLevelFishProduceWithCount(_nextAddFishLevel);
                nextAddFishNeedCoinsText.text = CoinsConvertUtils.TransUnit(pointPrice) + "  Lv." + _nextAddFishLevel;
                fastAddBtn.enabled = true;
                fastAddBtn.GetComponent<Image>().sprite =
                    ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_fast_buy");
            }
            else
            {
                var fishStoreBuyMaxFishLevel = GetStoreBuyFishLevelMax();
                var lockFishProduceCount = GetPointLevelFishProduceWithCount(fishStoreBuyMaxFishLevel);
                nextAddFishNeedCoinsText.text = CoinsConvertUtils.TransUnit(lockFishProduceCount) + "  Lv." + fishStoreBuyMaxFishLevel;
                fastAddBtn.enabled = false;
                fastAddBtn.GetComponent<Image>().sprite =
                    ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/btn_fast_buy_lock");
            }
        }

        /**
         * 创建钻石气泡动作
         */
        private void CreateDiamondsBubbleAction(Vector2 pos)
        {
            // Bubbles are limited by the shared bubbleCount; one spawns only after the server
            // accepts the decrement, and the local count drops afterwards.
            if (Constant.AppConst.bubbleCount <= 0)
            {
                return;
            }
            ApiRepository.Instance.RemoveBubbleCount(d =>
            {
                GameObject diamondBubble = Instantiate(fishBubblePrefab);
                diamondBubble.transform.SetParent(fishPanel, false);
                // Consecutive bubbles alternate halves: with lastBubblePos 0 the bubble goes to x
                // in [0, rangeX] and y in [0, rangeY]; with 1 it goes to x in [-rangeX, 0] and y
                // in [-rangeY + 100, 0], staying 100 above the bottom bound.
                float valueX = UnityEngine.Random.Range(lastBubblePos == 0 ? 0 : -_fishPanelRangeX, lastBubblePos == 0 ? _fishPanelRangeX : 0);
                float valueY = UnityEngine.Random.Range(lastBubblePos == 0 ? 0 : -_fishPanelRangeY + 100, lastBubblePos == 0 ? _fishPanelRangeY : 0);
                Vector3 randomPos = new Vector3(valueX, valueY, 0);
                lastBubblePos = lastBubblePos == 0 ? 1 : 0;
                diamondBubble.transform.localPosition = randomPos;
                diamondBubble.GetComponent<DiamondsBubble>().StartAnim();
                // Bubble type 0 offers coins and type 1 diamonds; in both dialogs the first
                // callback claims the amount and the second claims double, and the bubble is
                // destroyed only after a successful claim.
                diamondBubble.GetComponent<DiamondsBubble>().SetClaimDiamondsSuccessAction((bubbleType, amount) =>
                {
                    switch (bubbleType)
                    {
                        case 0:
                            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.coin_bubble);
                            GameObject coinsAwardDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.CoinsAwardDialog);
                            coinsAwardDialog.GetComponent<CoinsAwardDialog>()?.InitInfo(Constant.AppConst.GetCoinBubbleADSceneID(), 2,
                                "恭喜获得" + CoinsConvertUtils.TransUnit(amount) + "鱼币", _currentCoins,
                                Constant.RewardChannel.DiamondsBubble,
                                () =>
                                {
                                    // Coin bubbles are credited locally with no server call.
                                    AddCoins(amount);
                                    ToastManager.GetInstance().CreatToast("获得" + CoinsConvertUtils.TransUnit(amount) + "鱼币");
                                    if (null != coinsAwardDialog && null != coinsAwardDialog.GetComponent<CoinsAwardDialog>())
                                    {
                                        coinsAwardDialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                                    }
                                    DialogHelper.Dismiss(coinsAwardDialog, true);
                                    Destroy(diamondBubble);
                                },
                                () =>
                                {
                                    double adAmount = amount * 2;
                                    AddCoins(adAmount);
                                    ToastManager.GetInstance().CreatToast("获得" + CoinsConvertUtils.TransUnit(adAmount) + "鱼币");
                                    if (null != coinsAwardDialog && null != coinsAwardDialog.GetComponent<CoinsAwardDialog>())
                                    {
                                        coinsAwardDialog.GetComponent<CoinsAwardDialog>()?.ResetRequestingTag();
                                    }
                                    DialogHelper.Dismiss(coinsAwardDialog, true);
                                    Destroy(diamondBubble);
                                },
                                "鱼币奖励");
                            break;
                        case 1:
                            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.diamond_bubble);
                            GameObject diamondsAwardDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.DiamondsAwardDialog);
                            diamondsAwardDialog.GetComponent<DiamondsAwardDialog>()?.InitInfo(Constant.AppConst.GetDiamondBubbleADSceneID(), 1,
                                "恭喜获得" + amount + "钻石", _currentDiamonds, Constant.RewardChannel.DiamondsBubble,
                                () =>
                                {
                                    // Diamond claims go through the server with 20 as the claim
                                    // type; on failure only the requesting flag is reset, so the
                                    // bubble stays and can be tapped again.
                                    ClaimDiamondsRewardWithType(20, (int)amount, () =>
                                        {
                                            RequestDiamondsAmount();
                                            ToastManager.GetInstance().CreatToast("获得" + amount + "钻石");
                                            if (null != diamondsAwardDialog && null != diamondsAwardDialog.GetComponent<DiamondsAwardDialog>())
                                            {
                                                diamondsAwardDialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                                            }
                                            DialogHelper.Dismiss(diamondsAwardDialog, true);
                                            Destroy(diamondBubble);
                                        }, () =>
                                        {
                                            if (null != diamondsAwardDialog && null != diamondsAwardDialog.GetComponent<DiamondsAwardDialog>())
                                            {
                                                diamondsAwardDialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                                            }
                                        });

                                },
                                () =>
                                {
                                    // The doubled amount is cast to int for the server call.
                                    double adAmount = amount * 2;
                                    ClaimDiamondsRewardWithType(20, (int)adAmount, () =>
                                    {
                                        RequestDiamondsAmount();
                                        ToastManager.GetInstance().CreatToast("获得" + adAmount + "钻石");
                                        if (null != diamondsAwardDialog && null != diamondsAwardDialog.GetComponent<DiamondsAwardDialog>())
                                        {
                                            diamondsAwardDialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                                        }
                                        DialogHelper.Dismiss(diamondsAwardDialog, true);
                                        Destroy(diamondBubble);
                                    }, () =>
                                    {
                                        if (null != diamondsAwardDialog && null != diamondsAwardDialog.GetComponent<DiamondsAwardDialog>())
                                        {
                                            diamondsAwardDialog.GetComponent<DiamondsAwardDialog>()?.ResetRequestingTag();
                                        }
                                    });

                                },
                                "钻石奖励");
                            break;
                        default:
                            ToastManager.GetInstance().CreatToast("未知错误");
                            break;
                    }
                });
                // Runs only on the decrement request's success path, so a failed request leaves
                // the local count unchanged.
                Constant.AppConst.bubbleCount--;
            }, (i, s) =>
            {
            });

        }

        //钻石气泡领取接口
        private void ClaimDiamondsRewardWithType(int type, int amount, Action successAction, Action failedAction)
        {
            // Shows the network error toast before the caller's failure action, so callers only
            // reset their own dialog state.
            ApiRepository.Instance.ClaimDiamondsReward(type, amount, s =>
            {
                successAction();
            }, (c, m) =>
            {
                ToastManager.ShowNetError();
                failedAction();
            });
        }

        /**
         * 创建基础鱼
         */
        private void CreateFish(FishModel nextAddFishModel, bool isUpdateFishConfig = true, bool isNewUser = false, Transform newUserGuidePos = null)
        {
            // Walks the combine slots in child order and uses the first inactive one whose pit has
            // the same index, is unlocked and shows no box reward; if none qualifies no fish
            // appears, but the price update and pool save below still run.
            for (int i = 0; i < fixedCombinePanel.childCount; i++)
            {
                GameObject currentFishUI = fixedCombinePanel.GetChild(i).gameObject;
                if (!currentFishUI.activeSelf)
                {
                    bool shouldAdd = false;
                    // Every pit is checked, and the last pit whose index matches decides
                    // shouldAdd.
                    for (int j = 0; j < fixedCombinePitPanel.childCount; j++)
                    {
                        Transform pointPanel = fixedCombinePitPanel.GetChild(j);
                        int index = pointPanel.GetComponent<CombinePanelIndex>().GetIndex();
                        int fishIndex = currentFishUI.GetComponent<CombineFishIndex>().GetIndex();
                        if (index == fishIndex && !pointPanel.GetComponent<CombinePanelIndex>().IsLock())
                        {
                            shouldAdd = !pointPanel.GetComponent<CombinePanelBoxAward>().IsBoxAwardShowing();
                        }
                    }
                    if (shouldAdd)
                    {
                        //移除之前鱼控制脚本
                        DestroyImmediate(currentFishUI.GetComponent(typeof(FishMoveCombine)));
                        currentFishUI.AddComponent<FishMoveCombine>();
                        //{鱼移动类加载 合成监听}
                        FishMoveCombine fishMove = currentFishUI.GetComponent<FishMoveCombine>();
                        if (null == fishMove)
                        {
                            return;
                        }
                        // The slot receives this form's callbacks, which is how removals,
                        // recycling, coin output, merges and bubbles come back here.
                        fishMove.InitFish(nextAddFishModel, fishPanel, _fishPanelRangeX, _fishPanelRangeY,
                            RemoveFishAction, RecoveryFishAction, FishProduceCoinsAction, CombineFishAction,
                            CreateDiamondsBubbleAction, isNewUser);
                        Debug.Log("添加鱼---》" + nextAddFishModel.level);
                        currentFishUI.SetActive(true);
                        FishModel fishModel = nextAddFishModel;
                        float valueX = UnityEngine.Random.Range(-_fishPanelRangeX, _fishPanelRangeX);
                        float valueY = UnityEngine.Random.Range(-_fishPanelRangeY, _fishPanelRangeY);

                        Vector3 randomPos = new Vector3(valueX, valueY, 0);

                        // The swimming fish comes from the pool; a non-GameObject entry ends the
                        // method without saving the pool.
                        if (!(_fishListCache.Dequeue() is GameObject fish))
                        {
                            return;
                        }

                        fish.transform.localPosition = randomPos;
                        // Same immediate replacement as for the slot, so FishMove state from an
                        // earlier fish does not carry over.
                        DestroyImmediate(fish.GetComponent(typeof(FishMove)));
                        fish.AddComponent<FishMove>();
                        _fishList.Add(fish);
                        //鱼游来游去类加载
                        FishMove move = fish.GetComponent<FishMove>();
                        if (null == move)
                        {
                            return;
                        }
                        move.InitFish(fishModel, fishPanel, isNewUser);

                        // Only non-free additions play the buy sound, so restored pools load
                        // silently.
                        if (Constant.FishAddType.FreeAdd != fishModel.fishAddType)
                        {
                            SoundManager._instance.PlayAudioByType(GameAudioType.BuyFish);
                        }
                        fish.SetActive(true);
                        // One fish per call.
                        break;
                    }
                }
            }

            // For free, coin-store and fast-add fish the level's purchase count is incremented and
            // its price raised; fast-add also reports the fish to the server.
            if (isUpdateFishConfig)
            {
                if (nextAddFishModel.fishAddType == Constant.FishAddType.FreeAdd
                    || nextAddFishModel.fishAddType == Constant.FishAddType.StoreCoinsBuy
                    || Constant.FishAddType.FastAdd == nextAddFishModel.fishAddType)
                {
                    PlayerPrefsUtils.UpdateFishBuyCoinCountWithLevel(nextAddFishModel.level);
                    UpdateLevelFishProduceNeedCoins(nextAddFishModel.level);
                    if (Constant.FishAddType.FastAdd == nextAddFishModel.fishAddType)
                    {
                        ApiRepository.Instance.AddFishWithLevel(nextAddFishModel.level, 1);
                    }
                }
            }
            //鱼池更新本地缓存
            UpdateCurrentFishPanelInfo();
        }


        /**
         * 移除鱼回调
         */
        private void RemoveFishAction(GameObject fishObj, int removeLevel)
        {
            // Called when a combine slot loses its fish: its control script is removed and one
            // swimming fish of that level is returned to the pool, keeping both views in step,
            // then the freed slot may take a cached reward fish.
            if (fishObj == null)
            {
                return;
            }
            Destroy(fishObj.GetComponent(typeof(FishMoveCombine)));
            RemoveTopFishWithLevel(removeLevel);
            Debug.Log("移除鱼，剩余size--》" + _fishList.Count);
            CheckAndAddFlyFishAwardFish();
        }
        /**
         * 移除缓存池中指定等级鱼
         */
        private void RemoveTopFishWithLevel(int removeLevel)
        {
            // Removes only the first swimming fish at that level; the break right after Remove
            // stops the loop before it walks the shifted list.
            for (var i = 0; i < _fishList.Count; i++)
            {
                var fishObject = _fishList[i];
                var fishMoveScript = fishObject.GetComponent<FishMove>();
                if (null != fishMoveScript && fishMoveScript.GetFishModel() != null && fishMoveScript.GetFishModel().level == removeLevel)
                {
                    Destroy(fishObject.GetComponent(typeof(FishMove)));
                    _fishList.Remove(fishObject);
                    _fishListCache.Enqueue(fishObject);
                    fishObject.SetActive(false);
                    break;
                }
            }
        }

        /**
         * 合成缓存池中顶替移除的鱼
         */
        private void CombineTopFishWithLevel(FishModel fishModelNew, int level)
        {
            // Upgrades the first swimming fish at the old level in place to level + 1 with the new
            // type's image, instead of creating a new object.
            for (var i = 0; i < _fishList.Count; i++)
            {
                var fishMoveScript = _fishList[i].GetComponent<FishMove>();
                FishModel fishModel = fishMoveScript.GetFishModel();
                if (null != fishMoveScript && fishModel != null && fishMoveScript.GetFishModel().level == level)
                {
                    fishModel.level = level + 1;
                    fishModel.topLevelFishType = fishModelNew.topLevelFishType;
                    fishMoveScript.UpdateFishImg(fishModelNew.topLevelFishType);
                    fishMoveScript.fishLevelText.text = "Lv." + fishModel.level;
                    Debug.Log("合成鱼-->" + fishModel.level);
                    break;
                }
            }
        }

        /**
        * 鱼回收动作
        */
        private void RecoveryFishAction(GameObject fishObj, double coinsAmount, int recoveryLevel)
        {
            // Recycling pays coinsAmount, advances the recovery guide, returns one swimming fish
            // of that level to the pool, saves the pool and tries to place cached reward fish.
            if (fishObj == null)
            {
                return;
            }
            Destroy(fishObj.GetComponent(typeof(FishMoveCombine)));
            //回收鱼 添加相应的鱼币
            AddCoins(coinsAmount);
            SoundManager._instance.PlayAudioByType(GameAudioType.RecoveryFish);
            CounterUtils.CounterUtils.SendRecycleCounter();
            DismissRecoveryGuide();
            ToastManager.GetInstance().CreatToast("回收成功");
            RemoveTopFishWithLevel(recoveryLevel);
            ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.RECYCLE_THREE_FISH);
            UpdateCurrentFishPanelInfo();
            Debug.Log("回收鱼，添加金币，剩余size--》" + _fishList.Count);
            CheckAndAddFlyFishAwardFish();
        }
        /**
        * 鱼产出钓鱼币动作
        */
        private void FishProduceCoinsAction(double coinsAmount)
        {
            // Called for each coin payout from a slot: adds without the fly animation, though
            // RefreshCoins still saves the total, adds to the period income, and re-evaluates
            // fast-add because the balance changed.
            if (Constant.AppConst.isProduceCoinAudioEnable)
            {
                SoundManager._instance.PlayAudioByType(GameAudioType.ProduceCoin);
            }
            AddCoins(coinsAmount, false);
            PlayerPrefsUtils.UpdateIncomeCoinsPeriod(PlayerPrefsUtils.GetIncomeCoinsPeriod() + coinsAmount);
            SetNextFastAddFish();
        }
        /**
        * 合成鱼动作
        */
        private void CombineFishAction(FishModel fishModel, int preFishLevel)
        {
            // fishModel is the merged result and preFishLevel the level of the fish that were
            // merged; the matching swimming fish is upgraded first.
            guideCombine.SetActive(false);
            if (fishModel == null)
            {
                return;
            }
            SoundManager._instance.PlayAudioByType(GameAudioType.CombineFish);
            CounterUtils.CounterUtils.SendMergeCounter();
            CombineTopFishWithLevel(fishModel, preFishLevel);
            // A new highest level is saved and unlocks the feature for that level: 2 opens the
            // new-user diamond dialog, 3 accelerate with its guide, 4 auto-combine and the flying
            // box, 5 the eat-fish game and pit boxes, 6 love stars, 8 luck draw; other levels only
            // update the label.
            if (fishModel.level > _unlockFishMaxLevel)
            {
                _unlockFishMaxLevel = fishModel.level;
                ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.UNLOCK_NEW_FISH);
                PlayerPrefsUtils.UpdateMaxUnLockFishLevel(_unlockFishMaxLevel);
                switch (_unlockFishMaxLevel)
                {
                    case 2:
                        CloseAllDialog();
                        newUserAwardDialog.SetActive(true);
                        break;
                    case 3:
                        CloseAllDialog();
                        isNewUserModeAccelerate = true;
                        guideAccelerate.SetActive(true);
                        imgAccelerateLock.SetActive(false);
                        accelerateBtn.GetComponent<Button>().enabled = true;
                        break;
                    case 4:
                        CloseAllDialog();
                        guideAutoCombine.SetActive(true);
                        imgAutoLock.SetActive(false);
                        autoCombineBtn.GetComponent<Button>().enabled = true;
                        ToastManager.GetInstance().CreatToast("解锁了自动合成");
                        if (flyBoxObj != null)
                        {
                            flyBoxObj.GetComponent<global::UI.Widget.FlyFish>()?.StartFlyWithDelay();
                        }
                        isNewUserModeAutoCombine = true;
                        guideAutoCombine.SetActive(true);
                        break;
                    case 5:
                        RequestCombineBoxCount(() => CombinePanelBoxAwardManager.GetInstance().StartIntervalCountDown(true));
                        eatFishGameLock.SetActive(false);
                        btnEatFishGame.GetComponent<Button>().enabled = true;
                        guideEatFishGame.SetActive(true);
                        break;
                    case 6:
                        CloseAllDialog();
                        imgLoveLock.SetActive(false);
                        loveStarsBtn.GetComponent<Button>().enabled = true;
                        ToastManager.GetInstance().CreatToast("解锁了爱心收益加成buff");

                        isNewUserModeLoveStars = true;
                        guideLoveStars.SetActive(true);
                        break;
                    case 8:
                        imgLuckDrawLock.SetActive(false);
                        luckDrawBtn.GetComponent<Button>().enabled = true;
                        ToastManager.GetInstance().CreatToast("解锁了抽奖");
                        break;
                }
            }
            // Every merge reports the merge task, saves the pool and refreshes income, since the
            // pool's contents changed.
            ApiRepository.Instance.SendDailyTaskAction(Constant.DailyTaskIdEnum.MERGE_SIX_FISH);
            UpdateCurrentFishPanelInfo();
            RefreshCoins();
            // The label reads the fish name for the current top level, so fishName must hold every
            // reachable level.
            maxFishLevelText.text = "当前等级: Lv." + _unlockFishMaxLevel + " " + Constant.AppConst.fishName[_unlockFishMaxLevel];
        }
        /**
        * 解锁鱼池
        */
        private void UnLockPitWithIndex(int index)
        {
            // On failure an error dialog retries the same index.
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.DiffLockPitCount(s =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.GetInstance().CreatToast("解锁成功");
                CombinePanelIndex itemScript = FindCombinePitScriptWithIndex(index);
                if (null != itemScript)
                {
                    itemScript.UnLockPit(0);
                }
            }, (c, m) =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.ShowNetError();
                DialogFactory.CreateDialog(DialogFactory.DialogName.HttpErrorDialog).GetComponent<HttpErrorDialog>().AddOnOKBtnClickAction(() => { UnLockPitWithIndex(index); });
            });
        }
        /// <summary>
        /// 找到格子对应脚本
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private CombinePanelIndex FindCombinePitScriptWithIndex(int index)
        {
            // Linear search over the pits; returns null when no pit has that index.
            for (var j = 0; j < fixedCombinePitPanel.childCount; j++)
            {
                CombinePanelIndex pointCombinePanelIndex = fixedCombinePitPanel.GetChild(j).GetComponent<CombinePanelIndex>();
                if (null != pointCombinePanelIndex && pointCombinePanelIndex.GetIndex() == index)
                {
                    return pointCombinePanelIndex;
                }
            }
            return null;
        }
        /// <summary>
        /// Dialogs are closed through their own close handlers; the accelerate and auto-combine
        /// helpers also send the show message for the auto-combine effect.
        /// </summary>
        private void CloseAllDialog()
        {
            if (fishStoreDialog.active)
            {
                fishStoreDialog.GetComponent<FishStore>()?.OnCloseBtnClickEvent();
            }
            if (taskDialog.active)
            {
                taskDialog.GetComponent<TaskDialog>()?.OnCloseBtnClickEvent();
            }
            if (signDialog.active)
            {
                signDialog.GetComponent<SignDialogPre>()?.OnCloseBtnClickEvent();
            }
            if (loveStarDialog.active)
            {
                loveStarDialog.GetComponent<LoveStarDialogUIForm>()?.OnCloseBtnClickEvent();
            }
            if (accelerateDialog.active)
            {
                CloseAccelerateDialog();
            }
            if (autoCombineDialog.active)
            {
                CloseAutoCombineDialog();
            }
        }
        #region 鱼食算法

        /// <summary>
        /// From level 6 on, the store and fast-add top level trails the unlocked level by 4, e.g.
        /// 10 gives 6; below 6 only level 1 is offered.
        /// </summary>
        private int GetStoreBuyFishLevelMax()
        {
            int fishStoreBuyMaxFishLevel = 1;
            if (_unlockFishMaxLevel >= 6)
            {
                fishStoreBuyMaxFishLevel = _unlockFishMaxLevel - 4;
            }
            return fishStoreBuyMaxFishLevel;
        }
        /**
         * 搜索匹配的鱼
         */
        private int SearchFishLevel(double[] fishProductNeedCoinArray, double value)
        {
            // With only level 1 offered, the result is 1 if the balance covers its price and -1
            // otherwise.
            int fishStoreBuyMaxFishLevel = GetStoreBuyFishLevelMax();
            if (fishStoreBuyMaxFishLevel == 1)
            {
                if (value < Constant.AppConst.fishProductNeedCoin[1])
                {
                    //钱不足
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            // From a top level of 6 the range starts 6 below it, e.g. a top of 8 gives levels 2 to
            // 8; a top of exactly 6 would give 0 and is raised to 1.
            int fishStoreBuyMinFishLevel = 1;
            if (fishStoreBuyMaxFishLevel >= 6)
            {
                fishStoreBuyMinFishLevel = fishStoreBuyMaxFishLevel - 6;
                //不存在0级fish
                if (fishStoreBuyMinFishLevel == 0)
                {
                    fishStoreBuyMinFishLevel = 1;
                }
            }

            // Filters the shared price table to that range and scans from the last entry back, so
            // with keys stored in ascending order the first price within the balance is the
            // highest affordable level.
            List<KeyValuePair<int, double>> filterNeedCoinList =
                Constant.AppConst.fishProductNeedCoin.Where(p => p.Key <= fishStoreBuyMaxFishLevel && p.Key >= fishStoreBuyMinFishLevel).ToList();
            int level = -1;
            for (var i = filterNeedCoinList.Count - 1; i >= 0; i--)
            {
                if (filterNeedCoinList[i].Value <= value)
                {
                    level = filterNeedCoinList[i].Key;
                    break;
                }
            }
            if (level > 0 && level >= fishStoreBuyMinFishLevel)
            {
                if (level == fishStoreBuyMinFishLevel)
                {
                    return level;
                }
                else
                {
                    //判断钱是否够买两条低一级的鱼且比一条目标级别的鱼便宜 是则生成低一级的鱼 反之生成目标级别的鱼
                    int preLevel = level - 1;
                    double consume = Constant.AppConst.fishProductNeedCoin[preLevel] * 2;
                    if (consume < Constant.AppConst.fishProductNeedCoin[level] && consume <= value)
                    {
                        return preLevel;
                    }
                    else
                    {
                        return level;
                    }
                }
            }
            // -1 means nothing in range is affordable.
            return -1;
        }

        #endregion

        #region 鱼币

        /// <summary>
        /// Adds to the balance, optionally plays the fly animation, then refreshes and saves
        /// through RefreshCoins.
        /// </summary>
        private void AddCoins(double coinsAmount, bool isAnim = true)
        {
            _currentCoins += coinsAmount;
            if (isAnim)
            {
                StartCoinAnim();
            }
            RefreshCoins();
        }
        /// <summary>
        /// Pushes the balance to the store dialog, pulses the label, shows 0 for non-positive
        /// balances, recomputes the per-second label and saves unless isSave is false.
        /// </summary>
        private void RefreshCoins(bool isSave = true)
        {
            fishStoreDialog.GetComponent<FishStore>()?.RefreshCoins(_currentCoins);
            TextZoom script = currentCoinText.GetComponent<TextZoom>();
            if (script != null)
            {
                script.zoom();
            }
            currentCoinText.text = _currentCoins > 0 ? CoinsConvertUtils.TransUnit(_currentCoins) : "0";
            RefreshSecInCome();
            if (isSave)
            {
                PlayerPrefsUtils.UpdateTotalCoins(_currentCoins);
            }
        }

        private void RefreshSecInCome()
        {
            // Per-second display: stored income, ×1.5 while accelerated, then plus the love-star
            // fraction, e.g. 100/s accelerated with a 0.2 buff gives 150 + 30 = 180/s.
            double fishIncomeSecond = PlayerPrefsUtils.GetFishIncomeSec();
            if (Constant.AppConst.isAccelerateModel)
            {
                fishIncomeSecond *= 1.5;
            }
            if (Constant.AppConst.loveStarsBuff > 0)
            {
                fishIncomeSecond += fishIncomeSecond * Constant.AppConst.loveStarsBuff;
            }
            currentCoinSecText.text = CoinsConvertUtils.TransUnit(fishIncomeSecond) + "/秒";
        }

        #endregion





        #region 钻石

        private void RefreshDiamonds(bool isSave = true)
        {
            // Diamonds are shown, optionally saved, and pushed to the store dialog.
            currentDiamondsText.text = _currentDiamonds.ToString();
            if (isSave)
            {
                PlayerPrefsUtils.UpdateTotalDiamonds(_currentDiamonds);
            }
            fishStoreDialog.GetComponent<FishStore>()?.RefreshDiamonds(_currentDiamonds);
        }

        #endregion

        #region 爱心加成开放

        /// <summary>
        /// 开启爱心加成
        /// </summary>
        public void GetOneLoveStarsBuff()
        {
            // During the guide the first tap grants the full 10 stacks with no ad; otherwise the
            // dialog opens with AddOnLove as its OK action.
            guideLoveStars.SetActive(false);
            if (isNewUserModeLoveStars)
            {
                isNewUserModeLoveStars = false;
                DoLoveStars(true);
            }
            else
            {
                loveStarDialog.SetActive(true);
                CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.love_buff);
                SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
                LoveStarDialogUIForm loveStarDialogUIForm = loveStarDialog.GetComponent<LoveStarDialogUIForm>();
                loveStarDialogUIForm.AddOKBtnClickAction(() =>
                {
                    AddOnLove();
                });
                // Total remaining time is full stacks plus the current one, e.g. 600 s per stack,
                // 3 stacks and 200 s left in the current stack gives 600 × 2 + 200 = 1400 s.
                loveStarDialogUIForm.UpdateLoveUI(_loveStarsCount, Constant.AppConst.loveStarsBuffTotalTime * (_loveStarsCount - 1) + _loveStarsBuffTotalTime);
                MessageManager.SendShowingAutoCombineTexiao(false);
            }

        }

        /// <summary>
        /// 添加爱心加成
        /// </summary>
        private void AddOnLove()
        {
            // Stacks are capped at 10; each new stack needs a watched ad.
            if (_loveStarsCount >= 10)
            {
                ToastManager.GetInstance().CreatToast("爱心收益加成已封顶");
                return;
            }
            CounterUtils.CounterUtils.SendAdActionCounter(CounterUtils.CounterUtils.ActionADSceneId.love_buff, CounterUtils.CounterUtils.WatchedAdFlag.watched_ad_yes);
            ADShowUtils.Instance.ShowAD(Constant.AppConst.GetLoveBuffADSceneID(), () =>
            {
                CounterUtils.CounterUtils.SendFuncClickCounter(3, 1);
                DoLoveStars(false);
            }, "");
        }

        /// <summary>
        /// The new-user path sets 10 stacks and starts the countdown; the normal path adds one and
        /// starts the countdown only when the count goes from 0 to 1, since a running countdown
        /// already uses later stacks.
        /// </summary>
        private void DoLoveStars(bool isNewUser)
        {
            if (isNewUser)
            {
                _loveStarsCount = 10;
                PlayerPrefsUtils.UpdateLoveStarsCount(_loveStarsCount);
                loveStarDialog.GetComponent<LoveStarDialogUIForm>().UpdateLoveUI(_loveStarsCount, Constant.AppConst.loveStarsBuffTotalTime * (_loveStarsCount - 1) + _loveStarsBuffTotalTime);
                UpdateLoveStarsBuffText();
                StartCoroutine("StartLoveStarsBuffCountDown");
            }
            else
            {
                _loveStarsCount++;
                PlayerPrefsUtils.UpdateLoveStarsCount(_loveStarsCount);
                loveStarDialog.GetComponent<LoveStarDialogUIForm>().UpdateLoveUI(_loveStarsCount, Constant.AppConst.loveStarsBuffTotalTime * (_loveStarsCount - 1) + _loveStarsBuffTotalTime);
                UpdateLoveStarsBuffText();
                if (_loveStarsCount == 1)
                {
                    StartCoroutine("StartLoveStarsBuffCountDown");
                }
            }
        }

        private IEnumerator StartLoveStarsBuffCountDown()
        {
            loveImg.Play();
            // Counts down the current stack each second and saves the time so InitLoveStars can
            // resume it.
            while (_loveStarsBuffTotalTime > 0)
            {
                yield return new WaitForSeconds(1f);
                _loveStarsBuffTotalTime--;
                PlayerPrefsUtils.UpdateLoveStarsTimes(_loveStarsBuffTotalTime);
                loveStarDialog.GetComponent<LoveStarDialogUIForm>().UpdateLoveUI(_loveStarsCount, Constant.AppConst.loveStarsBuffTotalTime * (_loveStarsCount - 1) + _loveStarsBuffTotalTime);
            }
            // When a stack expires one is removed and the timer reset to a full stack; with stacks
            // left a new copy of this coroutine starts by name and this copy ends, otherwise the
            // shared buff is cleared and the visuals reset.
            _loveStarsCount--;
            _loveStarsBuffTotalTime = Constant.AppConst.loveStarsBuffTotalTime;
            PlayerPrefsUtils.UpdateLoveStarsCount(_loveStarsCount);
            if (_loveStarsCount > 0)
            {
                UpdateLoveStarsBuffText();
                StartCoroutine("StartLoveStarsBuffCountDown");
            }
            else
            {
                Constant.AppConst.loveStarsBuff = 0;
                loveStarsBuffText.text = "爱心";
                PlayerPrefsUtils.UpdateLoveStarsCount(0);
                PlayerPrefsUtils.UpdateLoveStarsTimes(0);
                loveStarDialog.GetComponent<LoveStarDialogUIForm>().UpdateLoveUI(0, 0);
                loveImg.Stop();
            }
        }

        /// <summary>
        /// 更新爱心加成按钮UI
        /// </summary>
        private void UpdateLoveStarsBuffText()
        {
            // loveStarsBuffData is indexed by stack count; its value becomes the shared income
            // bonus read by RefreshSecInCome, e.g. 0.25 shows +25%.
            float lovePercent = Constant.AppConst.loveStarsBuffData[_loveStarsCount];
            Constant.AppConst.loveStarsBuff = lovePercent;
            loveStarsBuffText.text = "+" + (lovePercent * 100).ToString("G7") + "%";
        }

        #endregion

        #region 加速buff

        public void OnAccelerateBuffClickEvent()
        {
            // New users get the buff free and move on to the recovery guide; others see the ad
            // dialog, which also hides the auto-combine effect.
            guideAccelerate.SetActive(false);
            if (isNewUserModeAccelerate)
            {
                isNewUserModeAccelerate = false;
                DoAccelerateBuff();
                guideRecovery.SetActive(true);
            }
            else
            {
                CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.accelerate_buff);
                accelerateDialog.SetActive(true);
                SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
                MessageManager.SendShowingAutoCombineTexiao(false);
            }
        }

        public void OnAccelerateOKBtnClickEvent()
        {
            // Checked before the ad so an active buff does not cost a watched ad.
            if (Constant.AppConst.isAccelerateModel)
            {
                ToastManager.GetInstance().CreatToast("加速中");
                return;
            }
            CounterUtils.CounterUtils.SendAdActionCounter(CounterUtils.CounterUtils.ActionADSceneId.accelerate_buff, CounterUtils.CounterUtils.WatchedAdFlag.watched_ad_yes);
            ADShowUtils.Instance.ShowAD(Constant.AppConst.GetAccelerateADSceneID(), () =>
            {
                CounterUtils.CounterUtils.SendFuncClickCounter(1, 1);
                DoAccelerateBuff();
            }, "");
        }

        private void DoAccelerateBuff()
        {
            // Ignored while already accelerated; otherwise the timer restarts from full, the
            // shared flag read by RefreshSecInCome is set and the fish food animation plays.
            if (Constant.AppConst.isAccelerateModel)
            {
                ToastManager.GetInstance().CreatToast("加速中");
                return;
            }
            _accelerateBuffTotalTime = Constant.AppConst.accelerateBuffTotalTime;
            Constant.AppConst.isAccelerateModel = true;
            ToastManager.GetInstance().CreatToast("开始加速");
            StartCoroutine("StartAccelerateBuffCountDown");
            StartFishFoodAnim();
            CloseAccelerateDialog();
        }

        public void OnAccelerateCloseBtnClickEvent()
        {
            CounterUtils.CounterUtils.SendFuncClickCounter(1, 0);
            CounterUtils.CounterUtils.SendAdActionCounter(CounterUtils.CounterUtils.ActionADSceneId.accelerate_buff, CounterUtils.CounterUtils.WatchedAdFlag.watched_ad_no);
            CloseAccelerateDialog();
        }

        /// <summary>
        /// Closing sends the show message that balances the hide sent on opening.
        /// </summary>
        private void CloseAccelerateDialog()
        {
            accelerateDialog.SetActive(false);
            MessageManager.SendShowingAutoCombineTexiao(true);
        }

        private IEnumerator StartAccelerateBuffCountDown()
        {
            accelerateBuffImg.sprite = Resources.Load<Sprite>("UI/Sprite/btn_accelerate_open");
            // Shows the remaining seconds before each one-second wait; at zero the label clears,
            // the flag drops and the off icon returns.
            while (_accelerateBuffTotalTime > 0)
            {
                accelerateBuffText.text = _accelerateBuffTotalTime + "s";
                yield return new WaitForSeconds(1f);
                _accelerateBuffTotalTime--;
            }
            accelerateBuffText.text = "";
            Constant.AppConst.isAccelerateModel = false;
            accelerateBuffImg.sprite = Resources.Load<Sprite>("UI/Sprite/icon_accelerate_off");
        }

        #endregion

        #region 自动合成buff

        public void OnAutoCombineFishBuffClickEvent()
        {
            guideAutoCombine.SetActive(false);
            // New users get auto-combine free on the first click; others see the ad dialog, which
            // hides the effect while open.
            if (isNewUserModeAutoCombine)
            {
                isNewUserModeAutoCombine = false;
                DoAutoCombine();
            }
            else
            {
                CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.auto_combine_buff);
                autoCombineDialog.SetActive(true);
                SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
                MessageManager.SendShowingAutoCombineTexiao(false);
            }
        }

        public void OnAutoCombineOKBtnClickEvent()
        {
            // Checked before the ad so a running buff does not cost a watched ad.
            if (Constant.AppConst.isAutoCombineModel)
            {
                ToastManager.GetInstance().CreatToast("自动合成中");
                return;
            }
            CounterUtils.CounterUtils.SendAdActionCounter(CounterUtils.CounterUtils.ActionADSceneId.auto_combine_buff, CounterUtils.CounterUtils.WatchedAdFlag.watched_ad_yes);
            ADShowUtils.Instance.ShowAD(Constant.AppConst.GetAutoCombineADSceneID(), () =>
            {
                CounterUtils.CounterUtils.SendFuncClickCounter(2, 1);
                DoAutoCombine();
            }, "");
        }

        public void DoAutoCombine()
        {
            // Resets the timer and sets the shared auto-combine flag; the countdown coroutine it
            // starts also starts the merge interval.
            _autoCombineBuffTotalTime = Constant.AppConst.autoCombineBuffTotalTime;
            Constant.AppConst.isAutoCombineModel = true;
            ToastManager.GetInstance().CreatToast("开始自动合成");
            autoCombineTexiao.Play();
            StartCoroutine("StartAutoCombineBuffCountDown");
            CloseAutoCombineDialog();
        }

        public void OnAutoCombineCloseBtnClickEvent()
        {
            CounterUtils.CounterUtils.SendFuncClickCounter(2, 0);
            CounterUtils.CounterUtils.SendAdActionCounter(CounterUtils.CounterUtils.ActionADSceneId.auto_combine_buff, CounterUtils.CounterUtils.WatchedAdFlag.watched_ad_no);
            CloseAutoCombineDialog();
        }

        private void CloseAutoCombineDialog()
        {
            autoCombineDialog.SetActive(false);
            MessageManager.SendShowingAutoCombineTexiao(true);
        }

        private IEnumerator StartAutoCombineBuffCountDown()
        {
            // The merge loop starts first and runs until the shared timer reaches zero.
            StartCoroutine("StartAutoCombineBuffInterval");
            autoCombineBuffImg.sprite = Resources.Load<Sprite>("UI/Sprite/btn_auto_open");
            while (_autoCombineBuffTotalTime > 0)
            {
                // While the unlock dialog is up the countdown waits, so no buff time passes
                // unseen.
                if (_isUnLockNewFishDialogShowing)
                {
                    yield return new WaitUntil(AutoCombineBuffWait);
                }
                autoCombineBuffText.text = _autoCombineBuffTotalTime + "s";
                yield return new WaitForSeconds(1f);
                _autoCombineBuffTotalTime--;
            }
            autoCombineBuffText.text = "";
            Constant.AppConst.isAutoCombineModel = false;
            autoCombineBuffImg.sprite = Resources.Load<Sprite>("UI/Sprite/btn_auto_off");

            autoCombineTexiao.Stop();
        }

        private IEnumerator StartAutoCombineBuffInterval()
        {
            while (_autoCombineBuffTotalTime > 0)
            {
                if (_isUnLockNewFishDialogShowing)
                {
                    yield return new WaitUntil(AutoCombineBuffWait);
                }
                // Each pass starts from fresh lists so slots that changed since the last pass are
                // picked up.
                _autoFishTemp.Clear();
                _combineFishListTemp.Clear();
                for (int i = 0; i < fixedCombinePanel.childCount; i++)
                {
                    GameObject item = fixedCombinePanel.GetChild(i).gameObject;
                    if (item.activeSelf)
                    {
                        _combineFishListTemp.Add(item);
                    }
                }
                // Sorted by descending level; a slot without a model counts as level 1.
                _combineFishListTemp.Sort((x, y) =>
                {
                    FishModel fishModelX = x.GetComponent<FishMoveCombine>()?.GetFishModel();
                    int levelX = null == fishModelX ? 1 : fishModelX.level;
                    FishModel fishModelY = y.GetComponent<FishMoveCombine>()?.GetFishModel();
                    int levelY = null == fishModelY ? 1 : fishModelY.level;
                    return -levelX.CompareTo(levelY);
                });
                //逆序添加参照对象
                for (int i = 0; i < _combineFishListTemp.Count; i++)
                {
                    GameObject item = _combineFishListTemp[i];
                    FishMoveCombine currentFishScript = item.GetComponent<FishMoveCombine>();
                    FishModel currentFishModel = currentFishScript.GetFishModel();
                    // Level 50 fish are skipped. The first slot at each level is remembered and
                    // the next slot at that level moves onto it; one pair merges per pass, e.g.
                    // levels 5, 5, 3, 3 merge the 5s now and the 3s two seconds later.
                    if (currentFishModel != null && currentFishModel.level != 50)
                    {
                        if (_autoFishTemp.ContainsKey(currentFishModel.level))
                        {
                            GameObject otherObj = _autoFishTemp[currentFishModel.level];
                            FishMoveCombine otherFishScript = otherObj.GetComponent<FishMoveCombine>();
                            //合成FishMove正在执行拖拽动作不参与自動合併
                            if (currentFishScript.CheckIsOnDrag() || otherFishScript.CheckIsOnDrag())
                            {
                                // A pair involving a dragged fish is skipped and this slot is not
                                // recorded either, so a later slot of the same level can still
                                // pair with the remembered one.
                                continue;
                            }

                            currentFishScript.SetAutoCombineMode();
                            otherFishScript.SetAutoCombineMode();

                            // The moving fish tweens to its partner's world position over one
                            // second, then AutoCombine receives its original local position.
                            Vector3 otherPos = otherObj.transform.position;
                            Vector3 currentPos = item.transform.localPosition;
                            Tweener moveTween = item.transform.DOMove(otherPos, 1f);
                            moveTween.OnComplete(() =>
                            {
                                moveTween.Kill();
                                currentFishScript.AutoCombine(currentPos);
                            });
                            break;
                        }
                        _autoFishTemp.Add(currentFishModel.level, item);
                    }
                }
                //间隔2秒执行
                yield return new WaitForSeconds(2f);
            }
        }

        /// <summary>
        /// Condition for the WaitUntil pauses in both auto-combine coroutines.
        /// </summary>
        private bool AutoCombineBuffWait()
        {
            return !_isUnLockNewFishDialogShowing;
        }

        #endregion

        #region 商店

        /**
         * 鱼店
         */
        public void OnFishStoreBtnClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CounterUtils.CounterUtils.SendButtonClickCounter(1);
            CounterUtils.CounterUtils.SendFeatureClickCounter(16);
            fishStoreDialog.SetActive(true);
            // The store gets the balances, the top level and BuyFishAction as its purchase
            // callback.
            fishStoreDialog.GetComponent<FishStore>().InitAccount(_currentCoins, _currentDiamonds, _unlockFishMaxLevel, BuyFishAction);
            MessageManager.SendShowingAutoCombineTexiao(false);
        }
        /**
        * //添加鱼 (钻石购买或解锁未购买等级购买)
        */
        private void BuyFishAction(Constant.FishAddType fishAddType, int addFishLevel, int diamondPrice = -1)
        {
            // Diamond purchases are charged by the server first and become fish only on success;
            // the failure codes map to the toasts shown and others are silent. Other types go
            // straight to AddFish.
            if (IsFishPanelFull())
            {
                ToastManager.GetInstance().CreatToast("鱼池已满");
                return;
            }
            if (fishAddType == Constant.FishAddType.StoreDiamondsBuy)
            {
                //有交易
                ApiRepository.Instance.BuyFish(addFishLevel, 2, s =>
                {
                    AddFish(fishAddType, addFishLevel, diamondPrice);
                }, (c, m) =>
                {
                    switch (c)
                    {
                        case 71:
                            ToastManager.GetInstance().CreatToast("鱼币不足");
                            break;
                        case 72:
                            ToastManager.GetInstance().CreatToast("钻石不足");
                            break;
                        case 73:
                            ToastManager.GetInstance().CreatToast("今日购买次数已用完");
                            break;
                    }
                }, 0);
            }
            else
            {
                AddFish(fishAddType, addFishLevel, diamondPrice);
            }
        }


        #endregion

        #region 签到

        public void OnSignBtnClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CounterUtils.CounterUtils.SendButtonClickCounter(2);
            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.sign);
            signDialog.SetActive(true);
            MessageManager.SendShowingAutoCombineTexiao(false);
        }

        #endregion
        /**
        * 任务
        */
        public void OnTaskBtnClickEvent()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            CounterUtils.CounterUtils.SendButtonClickCounter(3);
            taskDialog.SetActive(true);
            MessageManager.SendShowingAutoCombineTexiao(false);
        }
        /**
        * 用户中心
        */
        public void OnAvatarBtnClickEvent()
        {
            // Opening the user center also ends the user center guide.
            OpenUIForm("UserCenterPageUIForm");
            DismissUserCenterGuide();
        }

        #region 鱼钱
        private void OnApplicationQuit()
        {
            Debug.Log("OnApplicationQuit");
        }

        /// <summary>
        /// 更新鱼钱数
        /// </summary>
        /// <param name="level"></param>
        private void UpdateLevelFishProduceNeedCoins(int level)
        {
            //更新level级别鱼价格
            double coinsAmount = GetPointLevelNextFishProduceWithCount(level);
            // The raised price replaces the level's entry in the shared table and the whole table
            // is saved.
            Constant.AppConst.fishProductNeedCoin[level] = coinsAmount;
            PlayerPrefsUtils.UpdateFishBuyPriceWithLevel();
        }
        /**
        * 找到对应等级鱼的当前钓鱼币
        */
        private double GetPointLevelFishProduceWithCount(int level)
        {
            return Constant.AppConst.fishProductNeedCoin[level];
        }

        /**
         * 找到指定等级鱼的下一次购买价格
         */
        private double GetPointLevelNextFishProduceWithCount(int level)
        {
            // Once a level has been bought, its next price is the current one times the level's
            // multiplier, floored, e.g. 1000 × 1.07 = 1070; before any purchase the saved price is
            // used.
            int count = PlayerPrefsUtils.GetFishBuyCoinCountWithLevel(level);
            double price = 0;
            if (count > 0)
            {
                price = Constant.AppConst.priceMultiple[level];
            }
            double coin;
            if (price > 0)
            {
                coin = CoinsConvertUtils.DoubleFloor(Constant.AppConst.fishProductNeedCoin[level] * price);
            }
            else
            {
                coin = PlayerPrefsUtils.GetFishBuyPriceWithLevel(level);
            }
            return coin;
        }
        #endregion
        /**
        * 更新鱼池缓存
        */
        private void UpdateCurrentFishPanelInfo()
        {
            // Rebuilt from active slots: each model is listed and its level's per-second income
            // summed; that income drives offline rewards, the per-second label and the sign
            // request.
            double totalProduceCoinsSec = 0;
            currentFishPanelFishModelList.Clear();
            for (int i = 0; i < fixedCombinePanel.childCount; i++)
            {
                Transform fish = fixedCombinePanel.GetChild(i);
                if (fish.gameObject.activeSelf)
                {
                    FishModel fishModel = fish.GetComponent<FishMoveCombine>()?.GetFishModel();
                    if (fishModel != null)
                    {
                        currentFishPanelFishModelList.Add(fishModel);
                        totalProduceCoinsSec += Constant.AppConst.fishProduceSecIncome[fishModel.level];
                    }
                }
            }

            PlayerPrefsUtils.UpdateFishIncomeSec(totalProduceCoinsSec);
            PlayerPrefsUtils.UpdateFishPanelInfo(currentFishPanelFishModelList);
        }
        //旋转特效
        public void StartCoinAnim()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.RewardCoin);
            // Type 1 selects the coin sprites and the coin counter as target.
            StartCoroutine(GenerateCoinEffect(1));
        }

        public void StartDiamondAnim()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.RewardDiamond);
            StartCoroutine(GenerateCoinEffect(2));
        }

        //生成钱币特效 1:币 2:钻
        public IEnumerator GenerateCoinEffect(int type)
        {
            // Spawns 40 coin or diamond sprites under the object named Coin at random spots near
            // the bottom, each flying to the matching counter icon over 0.5 to 2 s and destroyed
            // on arrival; target objects are looked up by name on each spawn.
            for (int i = 0; i < 40; i++)
            {
                GameObject _go = Instantiate(type == 1 ? coinFlyPrefabs : diamondFlyPrefabs);
                _go.transform.SetParent(GameObject.Find("Coin").transform);
                _go.transform.localPosition = new Vector3(UnityEngine.Random.Range(-450f, 450f), UnityEngine.Random.Range(-600f, -400f), 0);
                _go.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f)));
                _go.transform.localScale = Vector3.one;
                float time = UnityEngine.Random.Range(0.5f, 2f);
                _go.transform.DOMove(GameObject.Find(type == 1 ? "ImgProduceCoin" : "ImgDiamond").transform.position, time).SetEase(Ease.InOutQuart).OnComplete(() =>
                {
                    Destroy(_go);
                });
            }
            yield return new WaitForSeconds(1.5f);
        }

        //生成鱼粮特效
        public void StartFishFoodAnim()
        {
            SoundManager._instance.PlayAudioByType(GameAudioType.RewardDiamond);
            StartCoroutine(GenerateFishFoodEffect());
        }

        //生成鱼粮特效
        public IEnumerator GenerateFishFoodEffect()
        {
            // Two waves of 30 food sprites, 2 s apart, start at fishFoodPos and drift to random
            // points near the top before being destroyed.
            for (int i = 0; i < 30; i++)
            {
                GameObject _go = Instantiate(fishFoodObj);
                _go.transform.SetParent(GameObject.Find("MainPageUIForm").transform);
                Vector3 pos = new Vector3(UnityEngine.Random.Range(-350f, 350f), UnityEngine.Random.Range(300, 400), 0);
                _go.transform.localPosition = GameObject.Find("fishFoodPos").transform.localPosition;
                _go.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f)));
                _go.transform.localScale = Vector3.one;
                float time = UnityEngine.Random.Range(1.5f, 3f);
                _go.transform.DOLocalMove(pos, time).OnComplete(() =>
                {
                    Destroy(_go);
                });
            }
            yield return new WaitForSeconds(2f);
            for (int i = 0; i < 30; i++)
            {
                GameObject _go = Instantiate(fishFoodObj);
                _go.transform.SetParent(GameObject.Find("MainPageUIForm").transform);
                Vector3 pos = new Vector3(UnityEngine.Random.Range(-350f, 350f), UnityEngine.Random.Range(300, 400), 0);
                _go.transform.localPosition = GameObject.Find("fishFoodPos").transform.localPosition;
                _go.transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f)));
                _go.transform.localScale = Vector3.one;
                float time = UnityEngine.Random.Range(1.5f, 3f);
                _go.transform.DOLocalMove(pos, time).OnComplete(() =>
                {
                    Destroy(_go);
                });
            }
        }

        #region 引导

        /**
        * 消除回收引导
        */
        public void DismissRecoveryGuide()
        {
            // Hides the recovery guide and shows the user center guide only if the recovery guide
            // was showing, so later recycles change nothing here.
            if (!guideRecovery.active)
            {
                return;
            }
            guideRecovery.SetActive(false);
            guideUserCenter.SetActive(true);
        }

        /**
        * 用户中心引导
        */
        public void DismissUserCenterGuide()
        {
            guideUserCenter.SetActive(false);

        }
        #endregion

        #region 拉杆

        public void OnLuckDrawBtnClickEvent()
        {
            DialogFactory.CreateDialog(DialogFactory.DialogName.LuckDrawPageUIForm);
            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.luckDraw_niudan);
        }

        #endregion

        #region  新手福利领取

        public void OnWithdrawBtnClickEvent()
        {
            OpenUIForm("WithdrawPageUIForm");
        }

        public void OnBonusFishBtnClickEvent()
        {
            OpenUIForm("BonusFishPageUIForm");
        }

        #endregion

        #region 在线领奖

        public void OnOnlineBtnClickEvent()
        {
            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.online_award);
            onlineDialog.SetActive(true);
            SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);
            // The dialog's OK button re-fetches the online reward state.
            onlineDialog.GetComponent<OnlineDialogUIForm>().AddOKBtnClickAction(FetchOnlineTime);
            MessageManager.SendShowingAutoCombineTexiao(false);
        }

        //开启在线领奖倒计时
        private IEnumerator StartOnlineCountDown()
        {
            // Ticks once a second with minutes and seconds and keeps the dialog in step, then
            // fetches the server state when the timer runs out.
            while (_onlineCountDownTime > 0)
            {
                yield return new WaitForSeconds(1f);
                _onlineCountDownTime--;
                onlineRewardCountDownText.text = _onlineCountDownTime > 0
                    ? string.Format("{0:D2}:{1:D2}", _onlineCountDownTime / 60, _onlineCountDownTime % 60)
                    : "";
                onlineDialog.GetComponent<OnlineDialogUIForm>().UpdateOnlineUI(_onlineCountDownTime);
            }

            FetchOnlineTime();
        }

        private void FetchOnlineTime()
        {
            // Main page data decides the online button: available rewards shake and show the claim
            // label, remaining time restarts the countdown after stopping the old one, and neither
            // case shows the finished label; null data blanks it. A failure offers a retry dialog.
            ApiRepository.Instance.MainPageInfo(mainPageInfoEntity =>
            {
                Shake shake = onlineRewardStateText.transform.parent.GetComponent<Shake>();
                if (shake != null)
                {
                    shake.KillShake();
                }
                if (mainPageInfoEntity != null)
                {
                    if (mainPageInfoEntity.hasOnlineRewards)
                    {
                        onlineRewardCountDownText.text = "";
                        onlineRewardTipsText.gameObject.SetActive(false);
                        onlineRewardStateText.text = "领红包";
                        onlineDialog.GetComponent<OnlineDialogUIForm>().UpdateOnlineUI(0);
                        if (shake != null)
                        {
                            shake.StartShake();
                        }
                    }
                    else if (mainPageInfoEntity.onlineTimeLeftSec > 0)
                    {
                        _onlineCountDownTime = mainPageInfoEntity.onlineTimeLeftSec;
                        onlineRewardTipsText.gameObject.SetActive(true);
                        onlineRewardStateText.text = "";
                        StopCoroutine("StartOnlineCountDown");
                        StartCoroutine("StartOnlineCountDown");
                    }
                    else
                    {
                        onlineRewardCountDownText.text = "";
                        onlineRewardTipsText.gameObject.SetActive(false);
                        onlineRewardStateText.text = "已领完";
                        onlineDialog.GetComponent<OnlineDialogUIForm>().UpdateOnlineUI(-1);
                    }
                }
                else
                {
                    onlineRewardCountDownText.text = "";
                    onlineRewardTipsText.gameObject.SetActive(false);
                    onlineRewardStateText.text = "";
                }
            }, (code, msg) =>
            {
                GameObject onlineErrorDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.HttpErrorDialog);
                if (onlineErrorDialog != null)
                {
                    onlineErrorDialog.GetComponent<HttpErrorDialog>().AddOnOKBtnClickAction(() =>
                    {
                        DialogHelper.Dismiss(onlineErrorDialog, true);
                        FetchOnlineTime();
                    });
                }
            });
        }


        #endregion

        #region 投资

        public void OnInvestmentBtnClickEvent()
        {
            investmentDialog.SetActive(true);
            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.join_investment);
        }

        #endregion

        #region 拉杆
        public void OnLuckDrawPanBtnClickEvent()
        {
            DialogFactory.CreateDialog(DialogFactory.DialogName.LuckDrawPanPageUIForm);
            CounterUtils.CounterUtils.SendFeatureClickCounter(CounterUtils.CounterUtils.FeatureClickSceneId.luckDraw_zhuanpan);
        }
        #endregion
        #region 吃鱼小游戏

        /**
         * 进入吃鱼小游戏
         */
        public void OnEatFishBtnClickEvent()
        {
            // Level 5 unlocks the game. Without stamina info a request is made and this tap ends;
            // with plays left the scene loads, otherwise the stamina dialog opens and refreshes
            // the info through its callback.
            if (_unlockFishMaxLevel < 5)
            {
                ToastManager.GetInstance().CreatToast("升到5级解锁小游戏");
                return;
            }
            if (null != guideEatFishGame)
            {
                guideEatFishGame.SetActive(false);
            }
            if (_eatGameEngineInfoEntity == null)
            {
                RequestEatFishGameEngineInfo();
                return;
            }
            if (_eatGameEngineInfoEntity.count > 0)
            {
                SceneManager.LoadScene("Scenes/EatFishScene");
                return;
            }
            DialogFactory.CreateDialog(DialogFactory.DialogName.EatFishGameEngineDialog).GetComponent<EatFishGameEngineDialog>()?.InitData(_eatGameEngineInfoEntity, () => RequestEatFishGameEngineInfo());
        }
        #endregion

        #region 刷新主界面任务提醒

        private IEnumerator CheckTaskState()
        {
            // Polls reminders every 60 s for as long as the form lives.
            while (true)
            {
                SyncTaskState();
                yield return new WaitForSeconds(60f);
            }
        }

        private void SyncTaskState()
        {
            ApiRepository.Instance.AwardRemind(data =>
            {
                if (data != null)
                {
                    // Both reminder dots follow the server flags; a null result or failure leaves
                    // them as they were.
                    taskRemind.SetActive(data.taskRemind.totalTask);
                    investmentRemindPoint.SetActive(data.investRemind);
                }
            }, (i, s) =>
            {
            });
        }

        private void CheckSignState()
        {
            // The current per-second income is sent with the sign request; the remind dot shows
            // when any entry has current 1 and a state other than 2.
            double fishIncomeSec = PlayerPrefsUtils.GetFishIncomeSec();
            ApiRepository.Instance.SignState(fishIncomeSec, (data) =>
            {
                if (data != null)
                {
                    bool isShowRemind = false;
                    for (int i = 0; i < data.Count; i++)
                    {
                        if (data[i].current == 1 && data[i].state != 2)
                        {
                            isShowRemind = true;
                            break;
                        }
                    }
                    signRemind.SetActive(isShowRemind);
                }
            }, (i, s) =>
            {
            });
        }

        #endregion

        #region 济贫
        public void ClaimNewUserDiamondAward()
        {
            // Claims 5000 diamonds for the new-user award; on success the dialog closes, diamonds
            // are re-read and the second fast-add guide appears.
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.ClaimNewUserDiamondReward(5000, s =>
            {
                LoadingUtils.DismissLoading();
                newUserAwardDialog.SetActive(false);
                //请求钻石
                RequestDiamondsAmount();
                guideFastAdd2.SetActive(true);
            }, (c, m) =>
            {
                LoadingUtils.DismissLoading();
                ToastManager.ShowNetError();
            });
        }
        #endregion
        private void OnDestroy()
        {

        }

    }
}
