/*
 * Holds game-wide settings and lookup tables: compile-time caps, public static flags and timers
 * that other code reads and changes at run time, and one getter per ad placement that returns a
 * fixed scene ID string. Sprite-path, special-fish and love-star tables are filled here. The
 * per-level economy tables start empty, so indexer lookups on them throw KeyNotFoundException
 * until something fills them. All state is static and shared with no locking, and readonly only
 * pins the dictionary references, not their entries.
 */
using System.Collections.Generic;

namespace Constant
{
    public class AppConst
    {
        //菲律宾构建打开
        public const bool isPhoneAliPayVersion = false;
        /// <summary>
        /// DialogFactory.CreateDialog sets this to false for every dialog except CommonTipsDialog
        /// and HttpErrorDialog, and DialogHelper.Dismiss sets it back to true unless it is called
        /// with isEnableAudio false.
        /// </summary>
        public static bool isProduceCoinAudioEnable = true;

        //最大持有的鱼数量
        public const int maxFishCount = 12;
        /// <summary>
        /// This is the last key of both fishPic and fishPicLock, while the path strings for that
        /// key are written with 50. Changing this constant moves the key but leaves those paths
        /// unchanged.
        /// </summary>
        public const int maxFishLevel = 50;
        //配置项如下、在此填入。
        public static bool isAccelerateModel = false;

        public static bool isAutoCombineModel = false;
        public static float loveStarsBuff = 0;//大于0则生效

        /// <summary>
        /// At these values the auto-combine and accelerate buffs each last 180 s, which is 3
        /// minutes, and the love-star buff lasts 360 s, which is 6 minutes.
        /// </summary>
        public static int autoCombineBuffTotalTime = 180; //秒
        public static int accelerateBuffTotalTime = 180; //秒
        public static int loveStarsBuffTotalTime = 360; //秒
        public static int FlyBoxIntervalTime = 90; //秒

        public static int[] eggMachineAdsConfig = {2, 4, 6, 8, 10};
        public static float fishMarketAdsPossibility = 0.3f;
        //契约机广告节点
        public static float fishBubbleDiamondPossibility = 0.5f;
        //气泡广告概率 0.5f
        public static float pitBoxDiamondPossibility = 0.25f;//财神礼盒概率
        public static int luckyDrawTimes = 10; //需要转10次
        public static bool CounterSwitch = true; //后台开关
        public static bool LuckDrawPanSwitch = false; //后台开关
        public static int bubbleCount = 0;
        public const int closeBtnCountDownTime = 2; // 等待时间
        public static float combinePanelBoxAwardInterval = 120; // 秒
        public static int lockPitCount = 0; // 是否显示过解锁坑位面板
        public static int pitBoxDiamondCount = 0; // 宝箱奖励钻石数量

        /// <summary>
        /// Each Get...SceneID method takes no input and returns the same fixed string every time,
        /// so a new placement needs a new method.
        /// </summary>
        public static string GetADSceneID()
        {
            return "AD_SCENE_ID_PLACEHOLDER";
        }
        
        public static string GetXADLuckDrawSceneId()
        {
            return "XAD_LUCK_DRAW_SCENE_ID_PLACEHOLDER";
        }

        public static string GetOfflineADSceneID()
        {
            return "OFFLINE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetUpgradeADSceneID()
        {
            return "UPGRADE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetDiamondBubbleADSceneID()
        {
            return "DIAMOND_BUBBLE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetCoinBubbleADSceneID()
        {
            return "COIN_BUBBLE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetFlyBoxADSceneID()
        {
            return "FLY_BOX_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetDailyTaskADSceneID()
        {
            return "DAILY_TASK_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetGameTaskADSceneID()
        {
            return "GAME_TASK_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetActiveBoxADSceneID()
        {
            return "ACTIVE_BOX_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetSignADSceneID()
        {
            return "SIGN_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetJoinTouziADSceneID()
        {
            return "JOIN_TOUZI_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetNiuDanJiADSceneID()
        {
            return "NIU_DAN_JI_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetZhuanPanADSceneID()
        {
            return "ZHUAN_PAN_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetOnlineADSceneID()
        {
            return "ONLINE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetStoreBuyADSceneID()
        {
            return "STORE_BUY_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetLoveBuffADSceneID()
        {
            return "LOVE_BUFF_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetAutoCombineADSceneID()
        {
            return "AUTO_COMBINE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetAccelerateADSceneID()
        {
            return "ACCELERATE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetPitBoxADSceneID()
        {
            return "PIT_BOX_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetUnLockPitADSceneID()
        {
            return "UNLOCK_PIT_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetEatFishAddEngineADSceneID()
        {
            return "EAT_FISH_ADD_ENGINE_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetEatFishDoubleAwardADSceneID()
        {
            return "EAT_FISH_DOUBLE_AWARD_AD_SCENE_ID_PLACEHOLDER";
        }

        public static string GetEatFishRebornADSceneID()
        {
            return "EAT_FISH_REBORN_AD_SCENE_ID_PLACEHOLDER";
        }


        /// <summary>
        /// Maps a fish level from 1 to 50 to its sprite path.
        /// </summary>
        public static readonly Dictionary<int, string> fishPic = new Dictionary<int, string>()
        {
            {1, "UI/Sprite/Fish/1"},
            {2, "UI/Sprite/Fish/2"},
            {3, "UI/Sprite/Fish/3"},
            {4, "UI/Sprite/Fish/4"},
            {5, "UI/Sprite/Fish/5"},
            {6, "UI/Sprite/Fish/6"},
            {7, "UI/Sprite/Fish/7"},
            {8, "UI/Sprite/Fish/8"},
            {9, "UI/Sprite/Fish/9"},
            {10, "UI/Sprite/Fish/10"},
            {11, "UI/Sprite/Fish/11"},
            {12, "UI/Sprite/Fish/12"},
            {13, "UI/Sprite/Fish/13"},
            {14, "UI/Sprite/Fish/14"},
            {15, "UI/Sprite/Fish/15"},
            {16, "UI/Sprite/Fish/16"},
            {17, "UI/Sprite/Fish/17"},
            {18, "UI/Sprite/Fish/18"},
            {19, "UI/Sprite/Fish/19"},
            {20, "UI/Sprite/Fish/20"},
            {21, "UI/Sprite/Fish/21"},
            {22, "UI/Sprite/Fish/22"},
            {23, "UI/Sprite/Fish/23"},
            {24, "UI/Sprite/Fish/24"},
            {25, "UI/Sprite/Fish/25"},
            {26, "UI/Sprite/Fish/26"},
            {27, "UI/Sprite/Fish/27"},
            {28, "UI/Sprite/Fish/28"},
            {29, "UI/Sprite/Fish/29"},
            {30, "UI/Sprite/Fish/30"},
            {31, "UI/Sprite/Fish/31"},
            {32, "UI/Sprite/Fish/32"},
            {33, "UI/Sprite/Fish/33"},
            {34, "UI/Sprite/Fish/34"},
            {35, "UI/Sprite/Fish/35"},
            {36, "UI/Sprite/Fish/36"},
            {37, "UI/Sprite/Fish/37"},
            {38, "UI/Sprite/Fish/38"},
            {39, "UI/Sprite/Fish/39"},
            {40, "UI/Sprite/Fish/40"},
            {41, "UI/Sprite/Fish/41"},
            {42, "UI/Sprite/Fish/42"},
            {43, "UI/Sprite/Fish/43"},
            {44, "UI/Sprite/Fish/44"},
            {45, "UI/Sprite/Fish/45"},
            {46, "UI/Sprite/Fish/46"},
            {47, "UI/Sprite/Fish/47"},
            {48, "UI/Sprite/Fish/48"},
            {49, "UI/Sprite/Fish/49"},
            {maxFishLevel,"UI/Sprite/Fish/50"},
        };


        /// <summary>
        /// This is the locked version of fishPic, with the same keys.
        /// </summary>
        public static readonly Dictionary<int, string> fishPicLock = new Dictionary<int, string>()
        {
            {1, "UI/Sprite/Fish/1_lock"},
            {2, "UI/Sprite/Fish/2_lock"},
            {3, "UI/Sprite/Fish/3_lock"},
            {4, "UI/Sprite/Fish/4_lock"},
            {5, "UI/Sprite/Fish/5_lock"},
            {6, "UI/Sprite/Fish/6_lock"},
            {7, "UI/Sprite/Fish/7_lock"},
            {8, "UI/Sprite/Fish/8_lock"},
            {9, "UI/Sprite/Fish/9_lock"},
            {10, "UI/Sprite/Fish/10_lock"},
            {11, "UI/Sprite/Fish/11_lock"},
            {12, "UI/Sprite/Fish/12_lock"},
            {13, "UI/Sprite/Fish/13_lock"},
            {14, "UI/Sprite/Fish/14_lock"},
            {15, "UI/Sprite/Fish/15_lock"},
            {16, "UI/Sprite/Fish/16_lock"},
            {17, "UI/Sprite/Fish/17_lock"},
            {18, "UI/Sprite/Fish/18_lock"},
            {19, "UI/Sprite/Fish/19_lock"},
            {20, "UI/Sprite/Fish/20_lock"},
            {21, "UI/Sprite/Fish/21_lock"},
            {22, "UI/Sprite/Fish/22_lock"},
            {23, "UI/Sprite/Fish/23_lock"},
            {24, "UI/Sprite/Fish/24_lock"},
            {25, "UI/Sprite/Fish/25_lock"},
            {26, "UI/Sprite/Fish/26_lock"},
            {27, "UI/Sprite/Fish/27_lock"},
            {28, "UI/Sprite/Fish/28_lock"},
            {29, "UI/Sprite/Fish/29_lock"},
            {30, "UI/Sprite/Fish/30_lock"},
            {31, "UI/Sprite/Fish/31_lock"},
            {32, "UI/Sprite/Fish/32_lock"},
            {33, "UI/Sprite/Fish/33_lock"},
            {34, "UI/Sprite/Fish/34_lock"},
            {35, "UI/Sprite/Fish/35_lock"},
            {36, "UI/Sprite/Fish/36_lock"},
            {37, "UI/Sprite/Fish/37_lock"},
            {38, "UI/Sprite/Fish/38_lock"},
            {39, "UI/Sprite/Fish/39_lock"},
            {40, "UI/Sprite/Fish/40_lock"},
            {41, "UI/Sprite/Fish/41_lock"},
            {42, "UI/Sprite/Fish/42_lock"},
            {43, "UI/Sprite/Fish/43_lock"},
            {44, "UI/Sprite/Fish/44_lock"},
            {45, "UI/Sprite/Fish/45_lock"},
            {46, "UI/Sprite/Fish/46_lock"},
            {47, "UI/Sprite/Fish/47_lock"},
            {48, "UI/Sprite/Fish/48_lock"},
            {49, "UI/Sprite/Fish/49_lock"},
            {maxFishLevel,"UI/Sprite/Fish/50_lock"},
        };

        /// <summary>
        /// Key 0 gives the same path as fishPicLock[maxFishLevel], and keys 1 to 5 add a numbered
        /// suffix, so a special-fish index of 0 falls back to the plain level-50 locked sprite.
        /// </summary>
        public static readonly Dictionary<int, string> fishPicLockSpecial = new Dictionary<int, string>()
        {
            {0, "UI/Sprite/Fish/50_lock"},
            {1, "UI/Sprite/Fish/50_1_lock"},
            {2, "UI/Sprite/Fish/50_2_lock"},
            {3, "UI/Sprite/Fish/50_3_lock"},
            {4, "UI/Sprite/Fish/50_4_lock"},
            {5, "UI/Sprite/Fish/50_5_lock"}
        };

        /// <summary>
        /// This is the unlocked counterpart of fishPicLockSpecial and uses the same keys 0 to 5,
        /// with key 0 equal to fishPic[maxFishLevel].
        /// </summary>
        public static readonly Dictionary<int, string> fishPicSpecial = new Dictionary<int, string>()
        {
            {0, "UI/Sprite/Fish/50"},
            {1, "UI/Sprite/Fish/50_1"},
            {2, "UI/Sprite/Fish/50_2"},
            {3, "UI/Sprite/Fish/50_3"},
            {4, "UI/Sprite/Fish/50_4"},
            {5, "UI/Sprite/Fish/50_5"}
        };

        /// <summary>
        /// There are only keys 1 to 5 and no key 0, so an indexer lookup with 0 throws here, even
        /// though both special picture tables accept 0.
        /// </summary>
        public static readonly Dictionary<int, string> fishNameSpecial = new Dictionary<int, string>()
        {
            {1, "敬业鱼"},
            {2, "和谐鱼"},
            {3, "友善鱼"},
            {4, "爱国鱼"},
            {5, "富强鱼"},
        };

        /// <summary>
        /// All five entries start at 0.0 and use the same keys as fishNameSpecial. The field is
        /// readonly, but the values can still be changed through the indexer.
        /// </summary>
        public static readonly Dictionary<int, double> unlockSpecialFishType = new Dictionary<int, double>()
        {
            {1, 0},
            {2, 0},
            {3, 0},
            {4, 0},
            {5, 0},
        };

        /**
         * fish's name
         */
        public static Dictionary<int, string> fishName = new Dictionary<int, string>();

        /**
         * Coins produced by a fish
         */
        public static Dictionary<int, double> fishProduceCoin = new Dictionary<int, double>();

        /**
         * different fish has different interval
         */
        public static Dictionary<int, int> fishProduceInterval = new Dictionary<int, int>();

        /**
         * Coins produced by 1 second for a fish
         */
        public static Dictionary<int, double> fishProduceSecIncome = new Dictionary<int, double>();

        /**
         * fish's cost
         */
        public static Dictionary<int, double> fishProductNeedCoin = new Dictionary<int, double>();

        /// <summary>
        /// Uses the same int keys as fishProductNeedCoin but holds string values, and like the
        /// tables around it, it starts empty.
        /// </summary>
        public static Dictionary<int, string> fishProductNeedCoin1 = new Dictionary<int, string>();

        /**
         * Every time buy fish caused price increase.
         */
        public static Dictionary<int, double> priceMultiple = new Dictionary<int, double>();

        /**
         * fish can be recycled for coins
         */
        public static Dictionary<int, double> fishRecycleCoin = new Dictionary<int, double>();

        /**
         * fish cost diamonds
         */
        public static Dictionary<int, int> fishProductNeedDiamonds = new Dictionary<int, int>();


        /**
         * upgrade offline need diamonds
         */
        public static Dictionary<int, int> upgradeDiamondsAmount = new Dictionary<int, int>();

        /**
         * 爱心鱼buff百分比数据
         */
        public static Dictionary<int, float> loveStarsBuffData = new Dictionary<int, float>()
        {
            {1, 0.1f},
            {2, 0.15f},
            {3, 0.2f},
            {4, 0.25f},
            {5, 0.3f},
            {6, 0.5f},
            {7, 0.6f},
            {8, 0.7f},
            {9, 0.8f},
            {10, 1}
        };
    }
}
