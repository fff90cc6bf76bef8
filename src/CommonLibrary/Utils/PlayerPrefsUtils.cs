using System.Collections.Generic;
using System.Globalization;
using DefaultNamespace;
using FishGame.Entity;
using Newtonsoft.Json;
using UnityEngine;

namespace CommonLibrary.Utils
{
    /// <summary>
    /// 本地数据：登录信息、设置开关、鱼池与货币缓存，全部存在 PlayerPrefs 里。
    /// Keys shared with the older root PlayerPrefsUtils ("userId", "token", "mainPageInfo", "music",
    /// "vibrator") keep their names. Doubles are stored as invariant strings, because PlayerPrefs
    /// only holds int, float and string and coin amounts outgrow a float. Tables and lists are
    /// stored as JSON.
    /// </summary>
    public class PlayerPrefsUtils
    {
        #region 用户信息

        /// <summary>
        /// "Logged in" means a non-empty stored token, as in the root version's IsLogin.
        /// </summary>
        public static bool HasLogin()
        {
            return !string.IsNullOrEmpty(GetToken());
        }

        public static void SaveUserId(string id)
        {
            PlayerPrefs.SetString("userId", id);
        }

        public static string GetUserId()
        {
            return PlayerPrefs.GetString("userId", "");
        }

        public static void SaveToken(string token)
        {
            PlayerPrefs.SetString("token", token);
        }

        public static string GetToken()
        {
            return PlayerPrefs.GetString("token", "");
        }

        public static void SaveUserName(string name)
        {
            PlayerPrefs.SetString("userName", name);
        }

        public static string GetUserName()
        {
            return PlayerPrefs.GetString("userName", "");
        }

        public static void SaveIsGuest(bool isGuest)
        {
            PlayerPrefs.SetInt("isGuest", isGuest ? 1 : 0);
        }

        public static void SaveGuestId(string guestId)
        {
            PlayerPrefs.SetString("guestId", guestId);
        }

        /// <summary>
        /// Only the token is removed, as in the root version: HasLogin turns false, while userId
        /// and the game caches stay.
        /// </summary>
        public static void ClearAllUserInfo()
        {
            PlayerPrefs.DeleteKey("token");
        }

        public static void ClearWithKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        #endregion

        #region 服务器数据缓存

        public static void SaveMainPageInfo(string info)
        {
            PlayerPrefs.SetString("mainPageInfo", info);
        }

        /// <summary>
        /// The JSON the loading pages saved with JsonUtility.ToJson, read back as the fish game's
        /// entity. Null when nothing is cached (for example after ClearWithKey("mainPageInfo")).
        /// </summary>
        public static MainPageInfoEntity GetMainPageInfo()
        {
            string json = PlayerPrefs.GetString("mainPageInfo", "");
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonUtility.FromJson<MainPageInfoEntity>(json);
        }

        public static void SaveLocalConfigInfo(string info)
        {
            PlayerPrefs.SetString("localConfigInfo", info);
        }

        #endregion

        #region 设置开关

        /// <summary>
        /// 背景音乐开关. Same key and default (on) as the root MusicEnable.
        /// </summary>
        public static bool GetAudioEnable()
        {
            return PlayerPrefs.GetInt("music", 1) == 1;
        }

        public static void SetAudioEnable(bool enable)
        {
            PlayerPrefs.SetInt("music", enable ? 1 : 0);
        }

        /// <summary>
        /// 震动开关. Same key and default (on) as the root VibratorEnable.
        /// </summary>
        public static bool GetBoomEnable()
        {
            return PlayerPrefs.GetInt("vibrator", 1) == 1;
        }

        public static void SetBoomEnable(bool enable)
        {
            PlayerPrefs.SetInt("vibrator", enable ? 1 : 0);
        }

        #endregion

        #region 场景意图

        /// <summary>
        /// True when the main scene is entered on the way back from the eat-fish game, so the
        /// offline reward is not offered again.
        /// </summary>
        public static bool IsEatFishIntent()
        {
            return PlayerPrefs.GetInt("isEatFishIntent", 0) == 1;
        }

        public static void SaveIsEatFishIntent(bool isEatFishIntent)
        {
            PlayerPrefs.SetInt("isEatFishIntent", isEatFishIntent ? 1 : 0);
        }

        #endregion

        #region 货币

        public static double GetTotalCoins()
        {
            return GetDouble("totalCoins");
        }

        public static void UpdateTotalCoins(double coins)
        {
            SetDouble("totalCoins", coins);
        }

        public static int GetTotalDiamonds()
        {
            return PlayerPrefs.GetInt("totalDiamonds", 0);
        }

        public static void UpdateTotalDiamonds(int diamonds)
        {
            PlayerPrefs.SetInt("totalDiamonds", diamonds);
        }

        /// <summary>
        /// 鱼池每秒产出（所有上阵鱼的 fishProduceSecIncome 之和）
        /// </summary>
        public static double GetFishIncomeSec()
        {
            return GetDouble("fishIncomeSec");
        }

        public static void UpdateFishIncomeSec(double incomeSec)
        {
            SetDouble("fishIncomeSec", incomeSec);
        }

        /// <summary>
        /// Coins the fish have produced, summed up by the main page on every produce action.
        /// </summary>
        public static double GetIncomeCoinsPeriod()
        {
            return GetDouble("incomeCoinsPeriod");
        }

        public static void UpdateIncomeCoinsPeriod(double coins)
        {
            SetDouble("incomeCoinsPeriod", coins);
        }

        /// <summary>
        /// 之前的产出收益: the same running sum as GetIncomeCoinsPeriod.
        /// </summary>
        public static double GetProduceCoins()
        {
            return GetIncomeCoinsPeriod();
        }

        #endregion

        #region 鱼池

        /// <summary>
        /// Highest fish level unlocked on this device; 1 (the first fish) until a merge raises it.
        /// </summary>
        public static int GetMaxUnLockFishLevel()
        {
            return PlayerPrefs.GetInt("maxUnLockFishLevel", 1);
        }

        public static void UpdateMaxUnLockFishLevel(int level)
        {
            PlayerPrefs.SetInt("maxUnLockFishLevel", level);
        }

        /// <summary>
        /// The fish on the merge panel. Null when nothing is cached.
        /// </summary>
        public static List<FishModel> GetFishPanelInfo()
        {
            return GetJson<List<FishModel>>("fishPanelInfo");
        }

        public static void UpdateFishPanelInfo(List<FishModel> fishModelList)
        {
            SetJson("fishPanelInfo", fishModelList);
        }

        /// <summary>
        /// Levels of the fish bought with the quick-add button. Null when nothing is cached.
        /// </summary>
        public static List<int> GetFastAddFishInfo()
        {
            return GetJson<List<int>>("fastAddFishInfo");
        }

        public static void UpdateFastAddFishInfo(List<int> levels)
        {
            SetJson("fastAddFishInfo", levels);
        }

        /// <summary>
        /// Stores the unlocked special fish types (Constant.AppConst.unlockSpecialFishType).
        /// </summary>
        public static void UpdateUnlockSpecialFishTypeMap()
        {
            SetJson("unlockSpecialFishType", Constant.AppConst.unlockSpecialFishType);
        }

        #endregion

        #region 鱼价格

        /// <summary>
        /// Stores the current price table (Constant.AppConst.fishProductNeedCoin), level to coins.
        /// </summary>
        public static void UpdateFishBuyPriceWithLevel()
        {
            SetJson("fishBuyPrice", Constant.AppConst.fishProductNeedCoin);
        }

        /// <summary>
        /// The stored price table, or null before the first UpdateFishBuyPriceWithLevel.
        /// </summary>
        public static Dictionary<int, double> GetFishBuyPrice()
        {
            return GetJson<Dictionary<int, double>>("fishBuyPrice");
        }

        /// <summary>
        /// The stored price of one level; 0 when the table or the level is missing.
        /// </summary>
        public static double GetFishBuyPriceWithLevel(int level)
        {
            Dictionary<int, double> prices = GetFishBuyPrice();
            double price;
            if (prices != null && prices.TryGetValue(level, out price))
            {
                return price;
            }
            return 0;
        }

        /// <summary>
        /// How many fish of this level were bought with coins (each purchase raises the price).
        /// </summary>
        public static int GetFishBuyCoinCountWithLevel(int level)
        {
            return PlayerPrefs.GetInt("fishBuyCoinCount_" + level, 0);
        }

        /// <summary>
        /// Counts one more coin purchase of this level.
        /// </summary>
        public static void UpdateFishBuyCoinCountWithLevel(int level)
        {
            PlayerPrefs.SetInt("fishBuyCoinCount_" + level, GetFishBuyCoinCountWithLevel(level) + 1);
        }

        #endregion

        #region 爱心加成

        public static int GetLoveStarsCount()
        {
            return PlayerPrefs.GetInt("loveStarsCount", 0);
        }

        public static void UpdateLoveStarsCount(int count)
        {
            PlayerPrefs.SetInt("loveStarsCount", count);
        }

        /// <summary>
        /// Seconds left of the running love buff.
        /// </summary>
        public static int GetLoveStarsTimes()
        {
            return PlayerPrefs.GetInt("loveStarsTimes", 0);
        }

        public static void UpdateLoveStarsTimes(int seconds)
        {
            PlayerPrefs.SetInt("loveStarsTimes", seconds);
        }

        #endregion

        private static double GetDouble(string key)
        {
            return double.Parse(PlayerPrefs.GetString(key, "0"), CultureInfo.InvariantCulture);
        }

        private static void SetDouble(string key, double value)
        {
            PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static T GetJson<T>(string key) where T : class
        {
            string json = PlayerPrefs.GetString(key, "");
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static void SetJson(string key, object value)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        }
    }
}
