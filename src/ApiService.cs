/*
 * Collects the server base address and each feature's relative endpoint path as public static
 * strings, grouped under short feature headings. It also defines a generic response envelope that
 * pairs a numeric result code and message with a typed payload. The fields are static and not
 * readonly, so any code can read or reassign them at runtime without an instance.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class ApiService
{
    /// <summary>
    /// The relative paths below are kept apart from this root. It has no trailing slash and every
    /// path starts with one, so joining them is plain concatenation with no extra separator.
    /// </summary>
    public static string BaseUrl = "https://reward-server.example/api";
    public static string GRADE_CAR_REWARD = "/user/gradeCarReward";
    public static string ANNOUNCEMENT = "/user/home/announcement";
    public static string TODAY_BONUS_CAR_LIST = "/user/winner/list";
    public static string STRATEGY_CLICK_COIN = "/user/strategy/clickCoin";
    public static string STRATEGY_BALLOON = "/user/strategy/balloon";

    public static string nextDrawLevelAward = "/user/nextDrawLevelAward";
    //游戏
    public static string FishInfo = "/user/global/config";
    public static string MainPageInfo = "/user/frontPageAggregation";

    //登录与注册
    public static string CheckLogin = "/user/checkLogin";
    /// <summary>
    /// Register points at the login path, so registration and login share one endpoint.
    /// </summary>
    public static string Register = "/user/login";
    public static string guestLogin = "/user/guestLogin";

    //个人中心
    public static string PersonCenter = "/user/userInfo";
    public static string RealName = "/user/authenticate";

    public static string Invite = "/user/myInviteInfo";
    public static string InviteRecord = "/user/inviteUserList";
    public static string InviteEarn = "/user/inviteUserAwardList";

    //排行榜
    public static string Ranklist = "/user/rank/list";

    //海底金币
    public static string DividendFish = "/user/getPlatformRevenue";

    //转盘
    public static string GetTurntableList = "/award/lucky/getLuckyDrawList";
    public static string StartTurntable = "/award/lucky/draw";

    //鱼类收集
    public static string fishCollect = "/user/fishCollect";

    //奖励上报
    public static string SendClaimToServer = "/award/addAwardRecordExternal";

    //上报切换地图
    public static string SendMapIDToServer = "/user/switchFishMap";

    //获取钻石鱼钻石数量
    public static string GetDiamondCount = "/user/drawDiamondFish";

    //下潜解锁更深的海域
    public static string IncreaseDepth = "/user/upgradeLevel";

    //主界面每日惊喜
    public static string DailyAward = "/user/strategy/shake";
    /// <summary>
    /// Paired with DailyAward above: both sit under the same strategy group, one path for the shake
    /// step and this one for the award.
    /// </summary>
    public static string GetDailyAward = "/user/strategy/award";

    //离线奖励
    public static string offlineAward = "/user/offlineAward";

    //提现
    public static string WithdrawState = "/withdraw/getWithdrawalLimit_v1";
    public static string WithdrawRecord = "/withdrawOrder/findByUserId";
    public static string CreateWithdraw = "/withdrawOrder/create";
    public static string WatchAdsCount = "/user/ads/info";

    //签到
    public static string SigninState = "/checkIn/signState";
    public static string Signin = "/checkIn/sign";

    //史诗鱼
    public static string leastDiamondEpicFish = "/user/probabilityReward";

    //个人中心
    public static string sendVerifyCode = "/user/mobile/authcode/send";
    public static string checkVerifyCode = "/user/mobile/verify";
    public static string checkInviteCode = "/user/fillInviteCode";
    public static string bind = "/bindingPay/binding";
    public static string saveInfo = "/user/avatarAndNickName";
    public static string uploadHeadIcon = "/user/uploadFile";

    //广告风控
    public static string CheckCanShowAd = "/user/ads/verify";

    public static string RecordAction = "/action/record";

    //每日任务
    public static string TaskList = "/user/achievementTask/page";
    public static string ReceiveTaskAward = "/user/achievementTask/receiveAward";

    //查询观看广告次数
    public static string QueryAdTimes = "/user/ads/times";
}

/// <summary>
/// Marked Serializable with public fields so field-based serializers can fill code, message and the
/// payload of type T. One envelope can therefore wrap payloads of any type.
/// </summary>
[Serializable]
public class BaseResponse<T>
{
    public int code;
    public string message;
    public T data;
}
