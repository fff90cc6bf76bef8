/*
 * Collects the server calls in one lazily created singleton. Each method turns its arguments into
 * a string-keyed form dictionary, or null when there are none. It passes that dictionary, an
 * ApiService endpoint and the caller's two callbacks to WebManager._instance through
 * SendPostRequest or SendGetRquest, chosen per endpoint. Avatar upload goes through UploadFile
 * with raw bytes instead. No method reads a response itself; each only fixes the type its success
 * callback receives. Integers become their decimal text, and floats use the invariant culture.
 */
using System;
using System.Collections.Generic;
using CarGame.Entity;
using CommonLibrary.Http;

public class ApiRepository
{
    /// <summary>
    /// The only access point. The private constructor keeps other code from creating instances.
    /// </summary>
    public static ApiRepository Instance
    {
        get { return Nested.instance; }
    }

    private ApiRepository()
    {
    }

    /// <summary>
    /// Holder class for lazy creation: its instance field is initialised when Nested is first
    /// touched, which is the first read of Instance.
    /// </summary>
    private class Nested
    {
        /// <summary>
        /// An explicit static constructor stops the type from being marked beforefieldinit, so the
        /// initializer is not run ahead of first access.
        /// </summary>
        static Nested()
        {
        }

        /// <summary>
        /// A type initializer runs once under the runtime's lock, so concurrent first calls still
        /// share one instance.
        /// </summary>
        internal static readonly ApiRepository instance = new ApiRepository();
    }
    
    public void GradeCarReward(int userLevel, int coin, System.Action<bool> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // Both ints go out as decimal text, so level 7 and coin 1200 become "7" and "1200".
        var data = new Dictionary<string, string>();
        data["userLevel"] = userLevel.ToString();
        data["coin"] = coin.ToString();
        WebManager._instance.SendPostRequest(ApiService.GRADE_CAR_REWARD, data, successCallBack, failedCallBack);
    }

    public void Announcement(System.Action<List<string>> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET with no fields, whose success callback receives a list of strings.
        WebManager._instance.SendGetRquest(ApiService.ANNOUNCEMENT, null, successCallBack, failedCallBack);
    }

    public void TodayBonusCarList(System.Action<List<CarGame.Entity.TodayBonusCarListEntity>> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET returning a list of CarGame.Entity bonus car entries.
        WebManager._instance.SendGetRquest(ApiService.TODAY_BONUS_CAR_LIST, null, successCallBack, failedCallBack);
    }

    public void StrategyClickCoin(System.Action<CarGame.Entity.ClickCoinEntity> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A POST with no form fields, whose result arrives as a ClickCoinEntity.
        WebManager._instance.SendPostRequest(ApiService.STRATEGY_CLICK_COIN, null, successCallBack, failedCallBack);
    }

    public void StrategyBalloon(System.Action<CarGame.Entity.ClickCoinEntity> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // The same request shape and result type as StrategyClickCoin, on the balloon endpoint.
        WebManager._instance.SendPostRequest(ApiService.STRATEGY_BALLOON, null, successCallBack, failedCallBack);
    }

    public void NextDrawLevelAward(string levelNum, System.Action<bool> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // levelNum is already a string, so ToString returns it unchanged.
        data["levelNum"] = levelNum.ToString();
        WebManager._instance.SendPostRequest(ApiService.nextDrawLevelAward, data, successCallBack, failedCallBack);
    }
    
    
    
    
    /// <summary>
    /// 校验登录
    /// </summary>
    /// <param name="thirdPartyId"></param>
    /// <param name="successCallBack"></param>
    /// <param name="failedCallBack"></param>
    public void CheckLogin(string thirdPartyId, System.Action<LoginData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        data["thirdPartyId"] = thirdPartyId;
        // The third-party type is fixed at "1". Register sends the same value.
        data["thirdPartyType"] = "1";
        WebManager._instance.SendPostRequest(ApiService.CheckLogin, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 注册
    /// </summary>
    /// <param name="thirdPartyId"></param>
    /// <param name="successCallBack"></param>
    /// <param name="failedCallBack"></param>
    public void Register(string thirdPartyId, string thirdPartyNickname, string thirdPartyAvatar, string inviteCode,
        System.Action<LoginData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // Five fields. A null nickname, avatar or invite code is stored as a null value in the
        // dictionary, and how that is sent depends on WebManager.
        var data = new Dictionary<string, string>();
        data["thirdPartyType"] = "1";
        data["thirdPartyId"] = thirdPartyId;
        data["thirdPartyNickname"] = thirdPartyNickname;
        data["thirdPartyAvatar"] = thirdPartyAvatar;
        data["inviteCode"] = inviteCode;
        WebManager._instance.SendPostRequest(ApiService.Register, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 游客登录
    /// </summary>
    public void GuestLogin(System.Action<GuestData> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        // No form fields. The guest identity comes back as GuestData.
        WebManager._instance.SendPostRequest(ApiService.guestLogin, null, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    /// <summary>
    /// 获取钱包余额 登录后加载
    /// </summary>
    public void FishInfo(System.Action<FishData> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        // FishInfo and MainPageInfo are POSTs with no body, returning FishData and MainPageData.
        WebManager._instance.SendPostRequest(ApiService.FishInfo, null, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    /// <summary>
    /// 通过页面id值来对应页面上显示
    /// </summary>
    public void MainPageInfo(System.Action<MainPageData> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        WebManager._instance.SendPostRequest(ApiService.MainPageInfo, null, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    /// <summary>
    /// 获取个人信息
    /// </summary>
    public void PersonCenter(System.Action<PersonCenterData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // Unlike the info calls above, this one is a GET.
        WebManager._instance.SendGetRquest(ApiService.PersonCenter, null, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 实名校验
    /// </summary>
    public void RealName(string realName, string idNumber, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // The name and id number are sent as given, with no trimming or checks here.
        var data = new Dictionary<string, string>();
        data["realName"] = realName;
        data["idNumber"] = idNumber;
        WebManager._instance.SendPostRequest(ApiService.RealName, data, successCallBack, failedCallBack);
    }

    #region 邀请相关

    /// <summary>
    /// 邀请页
    /// </summary>
    public void Invite(System.Action<InviteData> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        // A GET. Invite.UpdateInvitePanel calls it on every enable.
        WebManager._instance.SendGetRquest(ApiService.Invite, null, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    /// <summary>
    /// 邀请记录
    /// </summary>
    public void InviteRecord(int page, int pageSize, System.Action<InviteRecordData> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        // Paging is sent as page and size, so page 2 with 20 per page sends page=2 and size=20.
        var data = new Dictionary<string, string>();
        data["page"] = page.ToString();
        data["size"] = pageSize.ToString();
        WebManager._instance.SendPostRequest(ApiService.InviteRecord, data, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    /// <summary>
    /// 邀请赚钱
    /// </summary>
    public void InviteEarn(int page, int pageSize, System.Action<InviteEarnData> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        // The same paging fields as InviteRecord, on the earnings endpoint.
        var data = new Dictionary<string, string>();
        data["page"] = page.ToString();
        data["size"] = pageSize.ToString();
        WebManager._instance.SendPostRequest(ApiService.InviteEarn, data, onRequestCompleteCallBack, onRequestFailedCallBack);
    }
    #endregion

    /// <summary>
    /// 排行榜
    /// </summary>
    public void Ranklist(System.Action<RanklistData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET. Ranklist pages the returned list on the client, ten entries per page.
        WebManager._instance.SendGetRquest(ApiService.Ranklist, null, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 分红Fish
    /// </summary>
    public void DividendFish(System.Action<DividendFishData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET. DividendFish refreshes its panel from it on each enable.
        WebManager._instance.SendGetRquest(ApiService.DividendFish, null, successCallBack, failedCallBack);
    }

    #region 转盘

    /// <summary>
    /// 转盘列表
    /// </summary>
    public void GetTurntableList(System.Action<List<TurntableListItem>> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET. Turntable calls it only while its cached prize list is empty.
        WebManager._instance.SendGetRquest(ApiService.GetTurntableList, null, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 开始奖盘
    /// </summary>
    public void StartTurntable(System.Action<GetAwardData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A POST with no fields. Turntable calls it only inside the ad and action-record success
        // callbacks.
        WebManager._instance.SendPostRequest(ApiService.StartTurntable, null, successCallBack, failedCallBack);
    }

    #endregion

    /// <summary>
    /// 怪鱼图鉴项
    /// </summary>
    public void FishCollect(System.Action<List<FishCollectDataItem>> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET. FishCollect indexes the returned list as ten entries per map panel.
        WebManager._instance.SendGetRquest(ApiService.fishCollect, null, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 点击鱼 兑换钻石
    /// </summary>
    public void GetDiamond(int level, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // level goes out as text, so 12 becomes "12".
        data["level"] = level.ToString();
        WebManager._instance.SendPostRequest(ApiService.GetDiamondCount, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 提交钱包
    /// </summary>
    /// <param name="coin"></param>
    /// <param name="diamond"></param>
    /// <param name="successCallBack"></param>
    /// <param name="failedCallBack"></param>
    public void SendClaimToServer(int coin, float diamond, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // type is fixed at "7". diamond uses the invariant culture, so 0.5 is sent as "0.5" even
        // where the locale uses a decimal comma.
        data["type"] = "7";
        data["coin"] = coin.ToString();
        data["diamond"] = diamond.ToString(System.Globalization.CultureInfo.InvariantCulture);
        WebManager._instance.SendPostRequest(ApiService.SendClaimToServer, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 点击亦或者 解锁新场景时，选择当前场景提交
    /// </summary>
    public void SendMapIDToServer(int mapID, System.Action<string> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        Dictionary<string, string> data = new Dictionary<string, string>();
        // mapId carries the chosen map as text, so 3 becomes "3".
        data["mapId"] = mapID.ToString();
        WebManager._instance.SendPostRequest(ApiService.SendMapIDToServer, data, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    public void IncreaseDepth(System.Action<IncreaseDepthData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A POST with no body. Its result has the same fields as MainPageData but uses its own
        // type.
        WebManager._instance.SendPostRequest(ApiService.IncreaseDepth, null, successCallBack, failedCallBack);
    }

    public void DailyAward(System.Action<DailyAwardData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // Returns an amount, currency type and ad flag, the same kinds of values GetDailyAward
        // takes as arguments.
        WebManager._instance.SendPostRequest(ApiService.DailyAward, null, successCallBack, failedCallBack);
    }

    public void GetDailyAward(int awardType, int amount, int currencyType, bool hasAd,
        System.Action<bool> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        data["awardType"] = awardType.ToString();
        data["amount"] = amount.ToString();
        data["currencyType"] = currencyType.ToString();
        // bool.ToString gives "True" or "False" with a capital first letter.
        data["hasAd"] = hasAd.ToString();
        WebManager._instance.SendPostRequest(ApiService.GetDailyAward, data, successCallBack, failedCallBack);
    }

    public void WithdrawRecord(System.Action<WithdrawRecordData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET. WithdrawRecord renders every entry in the returned content list.
        WebManager._instance.SendGetRquest(ApiService.WithdrawRecord, null, successCallBack, failedCallBack);
    }

    public void WithdrawState(System.Action<WithdrawStateData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A POST with no fields, returning balances, payment switches and limit entries.
        WebManager._instance.SendPostRequest(ApiService.WithdrawState, null, successCallBack, failedCallBack);
    }

    public void CreateWithdrawOrder(float amount, int withdrawType, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // Invariant culture, so a comma locale still sends "1.5" and not "1,5".
        data["amount"] = amount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        // payType is fixed at "2", the same value Bind sends.
        data["payType"] = 2.ToString();
        data["withdrawType"] = withdrawType.ToString();
        WebManager._instance.SendPostRequest(ApiService.CreateWithdraw, data, successCallBack, failedCallBack);
    }

    public void WatchAdsCount(System.Action<WatchAdsData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET returning the current count and the limit.
        WebManager._instance.SendGetRquest(ApiService.WatchAdsCount, null, successCallBack, failedCallBack);
    }

    public void SignState(System.Action<SigninData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET of the sign-in status list. SignIn below posts a single period.
        WebManager._instance.SendGetRquest(ApiService.SigninState, null, successCallBack, failedCallBack);
    }

    public void SignIn(string period, int isMultiple, int isRetro, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // period is already a string. isMultiple and isRetro go out as integer text, so 1 and 0
        // become "1" and "0".
        data["period"] = period.ToString();
        data["isMultiple"] = isMultiple.ToString();
        data["isRetro"] = isRetro.ToString();
        WebManager._instance.SendPostRequest(ApiService.Signin, data, successCallBack, failedCallBack);
    }

    public void GetLeastDiamond(int level, System.Action<List<LeastDiamondItem>> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // level goes out as text, and the result is a list of level and reward pairs.
        data["level"] = level.ToString();
        WebManager._instance.SendPostRequest(ApiService.leastDiamondEpicFish, data, successCallBack, failedCallBack);
    }

    #region 绑定提现账户

    //发送验证码
    public void SendVerifyCode(string phoneNumber,
        System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        data["mobile"] = phoneNumber;
        // type is fixed at "1" for this code request.
        data["type"] = 1.ToString();
        WebManager._instance.SendPostRequest(ApiService.sendVerifyCode, data, successCallBack, failedCallBack);
    }

    //检查验证码
    public void CheckVerifyCode(string phoneNumber, string verifyCode,
        System.Action<VerifyCodeData> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        data["mobile"] = phoneNumber;
        // The phone number and code go out as mobile and mobileCode. The result carries token,
        // newUser and userId.
        data["mobileCode"] = verifyCode;
        WebManager._instance.SendPostRequest(ApiService.checkVerifyCode, data, successCallBack, failedCallBack);
    }

    //检查邀请码
    public void CheckInviteCode(string inviteCode,
        System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // The code is sent as given; an empty string is not rejected here.
        data["inviteCode"] = inviteCode;
        WebManager._instance.SendPostRequest(ApiService.checkInviteCode, data, successCallBack, failedCallBack);
    }

    //绑定账户
    public void Bind(string name, string account, string phoneNumber,
        string verifyCode,
        System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        data["name"] = name;
        // The account argument is sent under theThirdParty, and payType is fixed at "2".
        data["theThirdParty"] = account;
        data["payType"] = 2.ToString();
        data["phone"] = phoneNumber;
        data["verificationCode"] = verifyCode;
        WebManager._instance.SendPostRequest(ApiService.bind, data, successCallBack, failedCallBack);
    }

    //修改账户信息
    public void SaveInfo(string headIconUrl, string name, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // The field names differ from the parameters: headIconUrl goes out as avatar and name as
        // nickName.
        data["avatar"] = headIconUrl;
        data["nickName"] = name;
        WebManager._instance.SendPostRequest(ApiService.saveInfo, data, successCallBack, failedCallBack);
    }

    //修改头像
    public void UploadHeadIcon(byte[] bytes,
        System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // Raw bytes go to WebManager.UploadFile instead of a form dictionary.
        WebManager._instance.UploadFile(ApiService.uploadHeadIcon, bytes, successCallBack, failedCallBack);
    }

    #endregion

    /// <summary>
    /// 检查是否可以播放广告
    /// </summary>
    public void CheckCanShowAd(System.Action<bool> onRequestCompleteCallBack,
        System.Action<int, string> onRequestFailedCallBack)
    {
        // A GET whose success callback receives a bool.
        WebManager._instance.SendGetRquest(ApiService.CheckCanShowAd, null, onRequestCompleteCallBack, onRequestFailedCallBack);
    }

    /// <summary>
    /// 记录操作
    /// </summary>
    public void RecordAction(int operateType, int actionType, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // For example, RecordAction(-1, 8) sends only actionType=8, while RecordAction(2, 8) sends
        // operateType=2 and actionType=8.
        if (operateType == -1)
        {
            //操作类型为-1的时候代表特殊操作不需要operatetype
            data["actionType"] = actionType.ToString();
        }
        else
        {
            data["operateType"] = operateType.ToString();
            data["actionType"] = actionType.ToString();
        }

        WebManager._instance.SendPostRequest(ApiService.RecordAction, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 离线收益
    /// </summary>
    public void OfflineAward(int offlineMinute, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // The parameter is in minutes and is sent under the key time, so 90 becomes time=90.
        data["time"] = offlineMinute.ToString();
        WebManager._instance.SendPostRequest(ApiService.offlineAward, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 任务列表
    /// </summary>
    /// <param name="successCallBack"></param>
    /// <param name="failedCallBack"></param>
    public void TaskList(System.Action<CarGame.Entity.TaskListEntity> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET with no fields, returning a TaskListEntity.
        WebManager._instance.SendGetRquest(ApiService.TaskList, null, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="taskId"></param>
    /// <param name="successCallBack"></param>
    /// <param name="failedCallBack"></param>
    public void ReceiveTaskAward(string taskId, System.Action<string> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        var data = new Dictionary<string, string>();
        // taskId is already text and goes out unchanged.
        data["taskId"] = taskId;
        WebManager._instance.SendPostRequest(ApiService.ReceiveTaskAward, data, successCallBack, failedCallBack);
    }

    /// <summary>
    /// 请求广告次数
    /// </summary>
    /// <param name="successCallBack"></param>
    /// <param name="failedCallBack"></param>
    public void QueryAdTimes(System.Action<int> successCallBack,
        System.Action<int, string> failedCallBack)
    {
        // A GET whose success callback receives an int.
        WebManager._instance.SendGetRquest(ApiService.QueryAdTimes, null, successCallBack, failedCallBack);
    }
}
