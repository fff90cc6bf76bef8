/*
 * A central table of REST endpoint paths, held as public static string fields next to one BaseUrl,
 * plus a generic code/message/data envelope. Every path starts with '/' and BaseUrl ends without a
 * slash, so joining BaseUrl with a path gives exactly one separator; for example, BaseUrl + SIGN
 * yields the base followed by /checkIn/signList. The fields are static and not readonly, so any
 * code can reassign BaseUrl or a path at runtime, and every later read sees the new value.
 */
using CommonLibrary.Entity;
using UnityEngine;
using UnityEngine.Networking;
using DG.Tweening;
using System;
using LitJson;

namespace CommonLibrary.Http
{
    /// <summary>
    /// Holds no instance state; all members are static, so the class serves as a shared table of
    /// string values that are not compile-time const.
    /// </summary>
    public class ApiService
    {
        /// <summary>
        /// The host prefix for the paths below. Changing it moves every joined endpoint at once,
        /// and adding a trailing slash would make joined URLs contain a double slash.
        /// </summary>
        public static String BaseUrl = "https://api.fishgame.example/api";
        // base 
        public static String CHECK_LOGIN = "/user/checkLogin";
        /// <summary>
        /// REGISTER holds the login path, while GuestLogin uses a separate guest path further down.
        /// </summary>
        public static String REGISTER = "/user/login";
        public static String LOCAL_CONFIG = "/user/global/config";

        /// <summary>
        /// MAIN_PAGE_INFO and MainPageInfo are two distinct paths despite their similar names, so
        /// choose by the path, not the name.
        /// </summary>
        public static String MAIN_PAGE_INFO = "/user/frontPageAggregation";
        public static String SIGN_STATE = "/checkIn/signList";
        public static String SIGN = "/checkIn/userSign";
        public static String DailyTask = "/task/dailyTaskList";
        public static String ClaimDailyActiveBox = "/task/receiveActiveAward";
        public static String ClaimDailyTaskReward = "/task/receiveDailyTaskAward";
        public static String RANK_LIST = "/user/rank/list";
        public static String GRADE_CAR_REWARD = "/user/gradeCarReward";
        public static String UPGRADE_LEVEL = "/user/upgradeLevel";
        public static String ANNOUNCEMENT = "/user/home/announcement";
        public static String TODAY_BONUS_CAR_LIST = "/user/winner/list";
        public static String AUTHENTICATE = "/user/authenticate";
        public static String STRATEGY_SHAKE = "/user/strategy/shake";
        public static String STRATEGY_CLICK_COIN = "/user/strategy/clickCoin";
        public static String STRATEGY_BALLOON = "/user/strategy/balloon";
        public static String ClaimAward = "/user/strategy/award";
        public static String nextDrawLevelAward = "/user/nextDrawLevelAward";
        public static String UserInfo = "/user/userInfo";
        public static String MyInviteInfo = "/user/myInviteInfo";
        public static String TaskList = "/user/achievementTask/page";
        public static String ReceiveTaskAward = "/user/achievementTask/receiveAward";
        /// <summary>
        /// The withdraw endpoints live under /withdraw and /withdrawOrder rather than /user.
        /// </summary>
        public static String WITHDRAW_LIMIT = "/withdraw/getWithdrawalLimit_v1";
        public static String CREATE_WITHDRAW_ORDER = "/withdrawOrder/create";
        public static String WITHDRAW_HISTORY = "/withdrawOrder/findByUserId";
        public static String GetPlatformRevenue = "/user/getPlatformRevenue";
        public static String InviteHistoryList = "/user/inviteUserList";
        public static String InviteIncomeList = "/user/inviteUserAwardList";
        /// <summary>
        /// UpgradeClaimReward and AddDiamondsReward hold the same path, so both reach one endpoint;
        /// reassigning one leaves the other unchanged.
        /// </summary>
        public static String UpgradeClaimReward = "/award/addAwardRecordExternal";
        public static String CheckCanShowAd = "/user/ads/verify";
        public static String RecordAction = "/action/record";
        public static String GetLuckyDrawList = "/award/lucky/getLuckyDrawList";

        public static String StartLuckDraw = "/award/lucky/draw";
        public static String QueryAdTimes = "/user/ads/times";
        public static String DailyTaskAction = "/task/dailyTaskPlusOne";
        public static String GameTaskList = "/user/gameTask/findByUserIdAndAppId";
        public static String ClaimGameTaskReward = "/user/gameTask/gameTaskAwards";
        /// <summary>
        /// The syntheticFishLevel group (upgrade, purchase times, full config, buying and fish
        /// label) shares one prefix.
        /// </summary>
        public static String UpgradeFishLevel = "/user/syntheticFishLevel/upgrade";
        public static String AddFishWithLevel = "/user/syntheticFishLevel/gradePurchaseTimes";
        public static String GetFishConfig = "/user/syntheticFishLevel/findAll";

        public static String GuestLogin = "/user/guestLogin";
        public static String AddDiamondsReward = "/award/addAwardRecordExternal";


        public static String MainPageInfo = "/user/synthesisFishFrontPageAggregation";
        public static String BuyFish = "/user/syntheticFishLevel/buyingFish";

        public static String PostInviteCode = "/user/fillInviteCode";

        /// <summary>
        /// The three sync paths share /user/sync and differ only in the last segment.
        /// </summary>
        public static String SyncFishPool = "/user/sync/fishPool";
        public static String SyncFishIncomePeriod = "/user/sync/fishEarningsLog";
        public static String SyncFishFastAddPeriod = "/user/sync/quickAddFishLog";

        public static String GetWalletPage = "/account/getWalletPage";

        public static String BindThirdParty = "/user/bindThirdParty";

        public static String GetLuckDrawTime = "/award/lucky/getLuckDrawTime";
        public static String BindPhoneAndAliPay = "/bindingPay/binding";

        public static String SendPhoneCode = "/user/mobile/authcode/send";

        public static String BindingState = "/user/bindingState";

        public static String GetUserFishLabel = "/user/syntheticFishLevel/getUserFishLabel";

        /// <summary>
        /// The online-reward paths are three related /award endpoints for counting duration,
        /// fetching rewards and receiving them.
        /// </summary>
        public static String OnlineDurationCount = "/award/onlineDurationCount";
        public static String GetUserOnlineRewards = "/award/getUserOnlineRewards";
        public static String ReceiveOnlineAwards = "/award/receiveAwards";

        public static String GetInvestmentList = "/user/invest/list";
        public static String JoinInvestment = "/user/invest/join";
        public static String ClaimInvestment = "/user/invest/award";

        public static String TaskRemind = "/task/remind";

        public static String NineCaseList = "/award/lucky/nineCaseList";
        public static String NineCaseLuckyDraw = "/award/lucky/nineCaseLuckyDraw";

        public static String GetFragmentCount = "/award/lucky/getFragmentCount";
        public static String LuckDrawPanGetCountDown = "/award/lucky/getCountDown";

        public static String GetSynthesisCount = "/user/getSynthesisCount";
        public static String SynthesisCount = "/user/synthesisCount";
        public static String DiffLockPitCount = "/user/diffLockPitCount";
        public static String LuckDrawIsNeedAd= "/award/lucky/isAds";
        public static String UpdateRegistId = "/user/updateRegistId";
        public static String IsHaveFlyingBox = "/user/isFlyingBox";
        public static String UpdateFlyingBox = "/user/updateFlyingBox";
        public static String AwardRemind = "/user/remind";
        public static String EatGameEngineInfo = "/user/gameInfo";
        public static String DeductionGameAas = "/user/deductionGameAas";
        public static String DeductionGame = "/user/deductionGame";
        public static String GetBoxCount = "/award/getBoxCount";
        public static String QueryAccount = "/account/queryAccount";
        /// <summary>
        /// GameRank is separate from RANK_LIST, which uses /user/rank/list.
        /// </summary>
        public static String GameRank = "/user/getRankUserList";
    }

    /// <summary>
    /// The generic form of the envelope used by the *Root entity classes: code and message with a
    /// typed data field. It lacks responseId, which ClickCoinEntityRoot, LocalConfigRoot,
    /// MainPageInfoEntityRoot and UserInfoEntityRoot carry.
    /// </summary>
    [Serializable]
    public class BaseResponse<T>
    {
        public int code;
        public string message;
        /// <summary>
        /// data holds default(T) until filled: null for reference types, and zero or false for
        /// value types.
        /// </summary>
        public T data;
    }
}
