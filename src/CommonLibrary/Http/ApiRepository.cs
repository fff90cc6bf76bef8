/*
 * Exposes the game's server API as one shared object whose methods turn typed arguments into
 * string request parameters. Each public method builds a string-to-string dictionary, or passes
 * null when there is nothing to send, and hands it to WebManager._instance. The success callback's
 * type parameter sets the reply type the caller expects (for example LoginEntity, bool or
 * List<GameTaskEntity>), and failures arrive as an int code plus a message. Several reward methods
 * share the AddDiamondsReward endpoint and differ only in the "type" code they send. A few methods
 * read the stored income per second from PlayerPrefsUtils, and a few pass empty callbacks so the
 * caller never hears the outcome.
 */
using System;
using System.Collections.Generic;
using CommonLibrary.Entity;
using CommonLibrary.Utils;
using FishGame.Entity;
using Newtonsoft.Json;
using UnityEngine;

namespace CommonLibrary.Http
{
    /// <summary>
    /// Holds no fields of its own, so every call is independent. Ordering, retries and threading of
    /// replies are left to WebManager and to the callers. Reach it through Instance rather than
    /// constructing it.
    /// </summary>
    public class ApiRepository
    {
        /// <summary>
        /// Keeping the constructor private means Nested.instance is the only object of this class
        /// that ordinary code can create.
        /// </summary>
        private ApiRepository() { }

        /// <summary>
        /// Returns the single object held by Nested. The runtime runs a type's static field
        /// initializers only once, so every caller on every thread sees the same instance without
        /// any lock here.
        /// </summary>
        public static ApiRepository Instance
        {
            get { return Nested.instance; }
        }

        /// <summary>
        /// The "type" codes ClaimDiamondsReward sends for the pit box (财神礼盒) diamonds, single
        /// and doubled by an ad, beside the fixed codes of the other rewards on the same endpoint.
        /// </summary>
        public enum DiamondsRewardType
        {
            /// <summary>
            /// Callers cast these values to int for ClaimDiamondsReward's type argument. For
            /// example, (int)DiamondsRewardType.PitBoxDouble is sent as "type"="30".
            /// </summary>
            PitBox = 29,
            PitBoxDouble = 30,
        }

        #region common

        /// <summary>
        /// Sends thirdPartyType fixed at "1". Register and BindThirdParty send the same code, so
        /// the three must be changed together if the login provider code changes.
        /// </summary>
        public void CheckLogin(string thirdPartyId, Action<LoginEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"thirdPartyId", thirdPartyId},
                {"thirdPartyType", "1"}
            };
            WebManager._instance.SendPostRequest(ApiService.CHECK_LOGIN, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Sends the same thirdPartyType "1" as CheckLogin, plus the profile fields and invite code
        /// exactly as given. No value is checked or trimmed before sending.
        /// </summary>
        public void register(string thirdPartyId, string thirdPartyNickname, string thirdPartyAvatar, string inviteCode, Action<LoginEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"thirdPartyType", "1"},
                {"thirdPartyId", thirdPartyId},
                {"thirdPartyNickname", thirdPartyNickname},
                {"thirdPartyAvatar", thirdPartyAvatar},
                {"inviteCode", inviteCode},
            };
            WebManager._instance.SendPostRequest(ApiService.REGISTER, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Passes null instead of an empty dictionary because the request carries no parameters.
        /// </summary>
        public void LocalConfig(Action<LocalConfigEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.LOCAL_CONFIG, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The type is fully qualified because both CommonLibrary.Entity and FishGame.Entity are
        /// imported and both define MainPageInfoEntity. A bare name would not compile. MainPageInfo
        /// further down uses the FishGame variant.
        /// </summary>
        public void MainPageAggregation(Action<CommonLibrary.Entity.MainPageInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.MAIN_PAGE_INFO, null, successCallBack, failedCallBack);
        }

        public void SignState(double incomeSec, Action<List<SignStateEntity>> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"income", incomeSec <= 0 ? "0" : incomeSec.ToString("#")},
            };
            WebManager._instance.SendGetRquest(ApiService.SIGN_STATE, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Uses the same zero-or-negative guard as SignState, but under the key "amount".
        /// isMultiple is sent as its integer text, such as "1".
        /// </summary>
        public void SignIn(double incomeSec, int isMultiple, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"amount", incomeSec <= 0 ? "0" : incomeSec.ToString("#")},
                {"isMultiple", isMultiple.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.SIGN, param, successCallBack, failedCallBack);
        }

        public void RankList(Action<RankListEntityData> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.RANK_LIST, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Sends the level and coin count as plain integer text. The success callback receives a
        /// bool reply.
        /// </summary>
        public void GradeCarReward(int userLevel, int coin, Action<bool> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
             {"userLevel", userLevel.ToString()},
             {"coin", coin.ToString()}
            };
            WebManager._instance.SendPostRequest(ApiService.GRADE_CAR_REWARD, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Shares its reply type with MainPageAggregation, so the caller receives a refreshed
        /// CommonLibrary main-page entity after the upgrade.
        /// </summary>
        public void UpgradeLevel(Action<CommonLibrary.Entity.MainPageInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.UPGRADE_LEVEL, null, successCallBack, failedCallBack);
        }

        public void Announcement(Action<List<string>> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.ANNOUNCEMENT, null, successCallBack, failedCallBack);
        }

        public void TodayBonusCarList(Action<List<TodayBonusCarListEntity>> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.TODAY_BONUS_CAR_LIST, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The name and ID number are placed in the form exactly as passed. Any format checks must
        /// happen before this call.
        /// </summary>
        public void Authenticate(string realName, string idNumber, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"realName", realName},
                {"idNumber", idNumber},
            };
            WebManager._instance.SendPostRequest(ApiService.AUTHENTICATE, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// StrategyShake, StrategyClickCoin and StrategyBalloon differ only in endpoint. All three
        /// send no parameters and decode the reply as ClickCoinEntity.
        /// </summary>
        public void StrategyShake(Action<ClickCoinEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.STRATEGY_SHAKE, null, successCallBack, failedCallBack);
        }

        public void StrategyClickCoin(Action<ClickCoinEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.STRATEGY_CLICK_COIN, null, successCallBack, failedCallBack);
        }

        public void StrategyBalloon(Action<ClickCoinEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.STRATEGY_BALLOON, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// 领取奖励接口
        /// </summary>
        public void ClaimAward(string awardType, string amount, Int32 currencyType, int hasAd, Action<bool> successCallBack, Action<int, string> failedCallBack)
        {
            // awardType and amount are taken as strings and forwarded unchanged. Only currencyType
            // and hasAd are converted from int here, for example hasAd 1 becomes "1".
            var param = new Dictionary<string, string>
            {
                {"awardType", awardType},
                {"amount", amount},
                {"currencyType", currencyType.ToString()},
                {"hasAd", hasAd.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.ClaimAward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The level number is already a string, so it is forwarded without conversion.
        /// </summary>
        public void NextDrawLevelAward(string levelNum, Action<bool> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"levelNum", levelNum},
            };
            WebManager._instance.SendPostRequest(ApiService.nextDrawLevelAward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// A parameterless GET whose reply is decoded as UserInfoEntity.
        /// </summary>
        public void UserInfo(Action<UserInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.UserInfo, null, successCallBack, failedCallBack);
        }
        public void MyInviteInfo(Action<MyInviteInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.MyInviteInfo, null, successCallBack, failedCallBack);
        }

        public void TaskList(Action<TaskListEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.TaskList, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The task id is a string and is sent unchanged as "taskId".
        /// </summary>
        public void ReceiveTaskAward(string taskId, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"taskId", taskId},
            };
            WebManager._instance.SendPostRequest(ApiService.ReceiveTaskAward, param, successCallBack, failedCallBack);
        }
        public void WithdrawLimit(Action<WithdrawLimitEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.WITHDRAW_LIMIT, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The amount arrives as preformatted text and is not rounded here. withdrawType and
        /// payType are sent as integer text.
        /// </summary>
        public void CreateWithdrawOrder(string amount, int withdrawType,int payType, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"amount", amount},
                {"withdrawType", withdrawType.ToString()},
                {"payType", payType.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.CREATE_WITHDRAW_ORDER, param, successCallBack, failedCallBack);
        }
        public void WithdrawHistory(Action<WithdrawHistoryEntityData> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.WITHDRAW_HISTORY, null, successCallBack, failedCallBack);
        }

        public void GetPlatformRevenue(Action<BonusCarBaseInfo> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetPlatformRevenue, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The page size goes out under the key "size", not "pageSize". InviteIncomeList uses the
        /// same two keys.
        /// </summary>
        public void InviteHistoryList(Int32 page, Int32 pageSize, Action<InviteHistoryEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"page",page.ToString()},
                {"size",pageSize.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.InviteHistoryList, param, successCallBack, failedCallBack);
        }

        public void InviteIncomeList(Int32 page, Int32 pageSize, Action<InviteIncomeEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"page",page.ToString()},
                {"size",pageSize.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.InviteIncomeList, param, successCallBack, failedCallBack);
        }
        /// <summary>
        /// Posts "type"="7" with an integer coin value. UpgradeNotEnoughClaimReward sends the same
        /// type to the same endpoint but takes the coin count as text, for callers whose amount is
        /// not an Int32.
        /// </summary>
        public void UpgradeClaimReward(Int32 coin, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", "7"},
                {"coin",coin.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.UpgradeClaimReward, param, successCallBack, failedCallBack);
        }
        /// <summary>
        /// The coin string is forwarded verbatim, so any rounding or formatting is up to the
        /// caller.
        /// </summary>
        public void UpgradeNotEnoughClaimReward(String coin, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", "7"},
                {"coin",coin},
            };
            WebManager._instance.SendPostRequest(ApiService.UpgradeClaimReward, param, successCallBack, failedCallBack);
        }
        
        public void CheckCanShowAd(Action<bool> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.CheckCanShowAd, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// An operateType of -1 acts as a sentinel for "no operate type". With it, only actionType
        /// is sent.
        /// </summary>
        public void RecordAction(int operateType, int actionType, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>();
            // Example: RecordAction(-1, 4, …) posts only actionType=4, while RecordAction(2, 4, …)
            // posts operateType=2 and actionType=4.
            if (operateType == -1)
            {
                param.Add("actionType",actionType.ToString());
            }
            else
            {
                param.Add("operateType",operateType.ToString());
                param.Add("actionType",actionType.ToString());
            }
            WebManager._instance.SendPostRequest(ApiService.RecordAction, param, successCallBack, failedCallBack);
        }
        
        public void GetLuckyDrawList(Action<List<LuckDrawRewardEntityDataItem>> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetLuckyDrawList, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// The income is read from PlayerPrefsUtils at call time, not passed in, so the value sent
        /// reflects whatever was last stored.
        /// </summary>
        public void StartLuckDraw(Action<LuckDrawRewardDetailEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"earningsPerSecond", PlayerPrefsUtils.GetFishIncomeSec().ToString("#")},
            };
            WebManager._instance.SendPostRequest(ApiService.StartLuckDraw, param, successCallBack, failedCallBack);
        }
        
        public void QueryAdTimes(Action<int> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.QueryAdTimes, null, successCallBack, failedCallBack);
        }
        /// <summary>
        /// Uses a literal path instead of an ApiService constant and passes raw bytes through
        /// WebManager.UploadFile rather than a form dictionary.
        /// </summary>
        public void UploadImg(byte[] contentBytes, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.UploadFile("/user/uploadFile", contentBytes, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// A GET that attaches the stored income per second as "income", rounded by the "#" format.
        /// </summary>
        public void DailyTask(Action<DailyTaskEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"income", PlayerPrefsUtils.GetFishIncomeSec().ToString("#")}
            };
            WebManager._instance.SendGetRquest(ApiService.DailyTask, param, successCallBack, failedCallBack);
        }
        /// <summary>
        /// isMultiple is an int flag sent as its text, matching the other claim methods that take
        /// Int32 multipliers.
        /// </summary>
        public void ClaimDailyTaskReward(Int32 taskId,Int32 isMultiple, Action<DailyTaskClaimEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"taskId",taskId.ToString()},
                {"isMultiple", isMultiple.ToString()}
            };
            WebManager._instance.SendPostRequest(ApiService.ClaimDailyTaskReward, param, successCallBack, failedCallBack);
        }
        /// <summary>
        /// amount is a double rounded by the "#" format before sending. Unlike SignState, there is
        /// no zero guard here.
        /// </summary>
        public void ClaimDailyActiveBox(Int32 type, double amount, Int32 isMultiple, Action<DailyActiveBoxClaimEntity> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type",type.ToString()},
                {"amount", amount.ToString("#")},
                {"isMultiple", isMultiple.ToString()}
            };
            WebManager._instance.SendPostRequest(ApiService.ClaimDailyActiveBox, param, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Fire-and-forget: the empty success and failure lambdas discard both the reply and any
        /// error, so callers get no signal either way.
        /// </summary>
        public void SendDailyTaskAction(Int32 taskId)
        {
            var param = new Dictionary<string, string>
            {
                {"taskId",taskId.ToString()},
               
            };
            // Concrete lambdas are supplied so WebManager still receives non-null callbacks even
            // though nothing is done with the result.
            WebManager._instance.SendPostRequest(ApiService.DailyTaskAction, param, (string s)=>
            {
                
            },(int c, string m)=>
            {
                
            });
        }
        
        public void GameTaskList(Action<List<GameTaskEntity>> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GameTaskList, null, successCallBack, failedCallBack);
        }
        /// <summary>
        /// The reply is decoded as a double, unlike ClaimDailyTaskReward, which expects a
        /// DailyTaskClaimEntity for the same kind of request.
        /// </summary>
        public void ClaimGameTaskReward(Int32 taskId,Int32 isMultiple, Action<double> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"taskId",taskId.ToString()},
                {"isMultiple", isMultiple.ToString()}
            };
            WebManager._instance.SendPostRequest(ApiService.ClaimGameTaskReward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Sends both the multiplier flag and the target level. The reply is decoded as an Int32.
        /// </summary>
        public void UpgradeFishLevel(Int32 isMultiple, Int32 level, Action<Int32> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"isMultiple", isMultiple.ToString()},
                {"level",level.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.UpgradeFishLevel, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// A fire-and-forget GET that reports a fish of the given level and type. Results and
        /// errors are dropped by the empty lambdas.
        /// </summary>
        public void AddFishWithLevel(Int32 level, Int32 type)
        {
            var param = new Dictionary<string, string>
            {
                {"type", type.ToString()},
                {"level",level.ToString()},
            };
            WebManager._instance.SendGetRquest(ApiService.AddFishWithLevel, param, (string s)=>
            {
                
            },(int c, string m)=>
            {
                
            });

        }
        
        /// <summary>
        /// Posts without parameters and decodes the reply as GuestLoginEntity.
        /// </summary>
        public void GuestLogin(Action<GuestLoginEntity> successCallBack, Action<int, string> failedCallBack)
        {
           WebManager._instance.SendPostRequest(ApiService.GuestLogin, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Uses a POST with no parameters, even though it only fetches configuration, and expects a
        /// list of FishConfigEntityForHttp.
        /// </summary>
        public void GetFishConfig(Action<List<FishConfigEntityForHttp>> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.GetFishConfig, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// The general form of the AddDiamondsReward call, in which the caller chooses the type
        /// code, for example from DiamondsRewardType. Other methods below fix the code themselves.
        /// </summary>
        public void ClaimDiamondsReward(Int32 type,Int32 diamond, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", type.ToString()},
                {"diamond", diamond.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.AddDiamondsReward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Posts to the diamonds endpoint with type "15" and a coin amount instead of diamonds.
        /// </summary>
        public void ClaimOfflineReward(double coins, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", "15"},
                {"coin", coins<=0?"0":coins.ToString("#") },
            };
            WebManager._instance.SendPostRequest(ApiService.AddDiamondsReward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Always sends "type"="1". The second argument only decides whether the amount string is
        /// filed under "diamond" or "coin".
        /// </summary>
        public void ClaimLuckDrawReward(String coins,Int32 type, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", "1"},
            };
            // Example: ClaimLuckDrawReward("30", 2, …) posts type=1 and diamond=30. Any other type
            // value, such as 1, posts type=1 and coin=30.
            if (type == 2)
            {
                param.Add("diamond",coins);
            }
            else
            {
                param.Add("coin",coins);
            }
            WebManager._instance.SendPostRequest(ApiService.AddDiamondsReward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// This overload of the main-page fetch decodes into FishGame.Entity.MainPageInfoEntity and
        /// hits a different endpoint from MainPageAggregation.
        /// </summary>
        public void MainPageInfo(Action<FishGame.Entity.MainPageInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.MainPageInfo, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// coins is optional and defaults to 0. It is sent only when type is 1.
        /// </summary>
        public void BuyFish(Int32 level,Int32 type,Action<string> successCallBack, Action<int, string> failedCallBack,double coins = 0)
        {
            var param = new Dictionary<string, string>
            {
                {"level", level.ToString()},
                {"type", type.ToString()},
            };
            // Example: BuyFish(5, 1, …, coins: 2500) posts level=5, type=1 and coin=2500.
            // BuyFish(5, 2, …) posts only level and type.
            if (type == 1)
            {
                param.Add("coin", coins.ToString("#"));
            }
            WebManager._instance.SendPostRequest(ApiService.BuyFish, param, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Forwards the invite code unchanged.
        /// </summary>
        public void PostInviteCode(string inviteCode,Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"inviteCode", inviteCode},
            };
            WebManager._instance.SendPostRequest(ApiService.PostInviteCode, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// A fire-and-forget post of the income figure, rounded by the "#" format. The server's
        /// reply and any error are ignored.
        /// </summary>
        public void SyncFishIncomePeriod(double income)
        {
            var param = new Dictionary<string, string>
            {
                {"coin", income.ToString("#")},
            };
            WebManager._instance.SendPostRequest(ApiService.SyncFishIncomePeriod, param, (string s)=>
            {
                
            },(int code,string m)=>
            {
                
            });
        }
        
        /// <summary>
        /// Sends the string as a JSON body through SendPostRequestJson rather than as form fields.
        /// The caller must pass already-serialized text, and the outcome is discarded.
        /// </summary>
        public void SyncFishPool(string fishPool)
        {
            WebManager._instance.SendPostRequestJson(ApiService.SyncFishPool, fishPool, (string s)=>
            {
                
            },(int code,string m)=>
            {
                
            });
        }
        /// <summary>
        /// Same JSON fire-and-forget path as SyncFishPool, but to the fast-add endpoint. The
        /// parameter keeps the name fishPool even though it carries the fast-add data.
        /// </summary>
        public void SyncFishFastAddInfo(string fishPool)
        {
            WebManager._instance.SendPostRequestJson(ApiService.SyncFishFastAddPeriod, fishPool, (string s)=>
            {
                
            },(int code,string m)=>
            {
                
            });
        }

        public void GetWalletPage(Action<WalletPageEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetWalletPage, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Uses thirdPartyType "1", like CheckLogin and register, so a bound account matches the
        /// one those calls look up.
        /// </summary>
        public void BindThirdParty(string thirdPartyId,string thirdPartyNickname,string thirdPartyAvatar,Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"thirdPartyType", "1"},
                {"thirdPartyId", thirdPartyId},
                {"thirdPartyNickname", thirdPartyNickname},
                {"thirdPartyAvatar", thirdPartyAvatar},
            };
            WebManager._instance.SendPostRequest(ApiService.BindThirdParty, param, successCallBack, failedCallBack);
        }

        public void GetLuckDrawTime(Action<int> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetLuckDrawTime, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The method's aliPay argument is sent under the key "theThirdParty", and phoneCode goes
        /// under "verificationCode". Argument order differs from key order, so the names must be
        /// matched carefully when changing callers.
        /// </summary>
        public void BindPhoneAndAliPay(string aliPay, string name, string phone, string phoneCode,Int32 payType, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"name", name},
                {"theThirdParty", aliPay},
                {"payType", payType.ToString()},
                {"phone", phone},
                {"verificationCode", phoneCode},
            };
            WebManager._instance.SendPostRequest(ApiService.BindPhoneAndAliPay, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Requests a code with "type"="1". The code the user receives is later passed to
        /// BindPhoneAndAliPay as phoneCode.
        /// </summary>
        public void SendPhoneCode(string mobile,Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                { "mobile", mobile},
                { "type", "1"},
            };
            WebManager._instance.SendPostRequest(ApiService.SendPhoneCode, param, successCallBack, failedCallBack);
        }

        public void BindingState(Action<BindStateEntity> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.BindingState, null, successCallBack, failedCallBack);
        }
        
        public void GetUserFishLabel(Action<Int32> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.GetUserFishLabel, null, successCallBack, failedCallBack);
        }
        
        public void OnlineDurationCount(Action<Int32> successCallBack,  Action<int, string> failedCallBack)
        {
           WebManager._instance.SendPostRequest(ApiService.OnlineDurationCount, null, successCallBack, failedCallBack);
        }
        
        public void GetUserOnlineRewards(Action<List<OnlineRewardEntity>> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetUserOnlineRewards, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// isMultiple is a bool here, and bool.ToString() yields "True" or "False". The other claim
        /// methods send integer text such as "1" instead.
        /// </summary>
        public void ReceiveOnlineAwards(Int32 id,bool isMultiple, Action<Int32> successCallBack,  Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"onlineRewardsId", id.ToString()},
                {"isMultiple", isMultiple.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.ReceiveOnlineAwards, param, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// A GET that attaches the stored income per second as "amount", rounded by the "#" format.
        /// </summary>
        public void GetInvestmentList(Action<List<InvestmentEntity>> successCallBack,  Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"amount", PlayerPrefsUtils.GetFishIncomeSec().ToString("#")},
            };
            WebManager._instance.SendGetRquest(ApiService.GetInvestmentList, param, successCallBack, failedCallBack);
        }
        
        public void JoinInvestment(string investId,Action<string> successCallBack,  Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"investId", investId},
            };
            WebManager._instance.SendPostRequest(ApiService.JoinInvestment, param, successCallBack, failedCallBack);
        }
        /// <summary>
        /// Re-reads the stored income at claim time, so the amount sent can differ from the one
        /// sent when the list was fetched.
        /// </summary>
        public void ClaimInvestment(string investId,Action<string> successCallBack,  Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"investId", investId},
                {"amount", PlayerPrefsUtils.GetFishIncomeSec().ToString("#")}
            };
            WebManager._instance.SendPostRequest(ApiService.ClaimInvestment, param, successCallBack, failedCallBack);
        }
        
        public void TaskRemind(Action<TaskRemindEntity> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.TaskRemind, null, successCallBack, failedCallBack);
        }
        
        public void NineCaseList(Action<List<LuckdrawPanListEntity>> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.NineCaseList, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Sends the same "earningsPerSecond" field as StartLuckDraw, read from PlayerPrefsUtils at
        /// call time.
        /// </summary>
        public void NineCaseLuckyDraw(Action<LuckdrawPanEntity> successCallBack,  Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"earningsPerSecond", PlayerPrefsUtils.GetFishIncomeSec().ToString("#")},
            };
            WebManager._instance.SendPostRequest(ApiService.NineCaseLuckyDraw, param, successCallBack, failedCallBack);
        }
        
        public void GetFragmentCount(Action<float> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetFragmentCount, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// The countdown reply is decoded as an Int64, not an int like the other counters.
        /// </summary>
        public void LuckDrawPanGetCountDown(Action<Int64> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.LuckDrawPanGetCountDown, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// GetSynthesisCount reads a count from its own endpoint, while RemoveBubbleCount posts to
        /// the SynthesisCount endpoint. Both decode an Int32 reply.
        /// </summary>
        public void GetSynthesisCount(Action<Int32> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetSynthesisCount, null, successCallBack, failedCallBack);
        }
        
        public void RemoveBubbleCount(Action<Int32> successCallBack,  Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.SynthesisCount, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// A fixed-type variant of ClaimDiamondsReward that always sends "type"="26".
        /// </summary>
        public void ClaimNewUserDiamondReward(Int32 diamond, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", "26"},
                {"diamond", diamond.ToString()},
            };
            WebManager._instance.SendPostRequest(ApiService.AddDiamondsReward, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// Posts with no parameters and hands the reply to the caller as a string.
        /// </summary>
        public void DiffLockPitCount(Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.DiffLockPitCount, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Posts to the same DiffLockPitCount endpoint as DiffLockPitCount, but asks for the reply
        /// as an int.
        /// </summary>
        public void CheckPitBoxAwardDiamondCount(Action<int> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.DiffLockPitCount, null, successCallBack, failedCallBack);
        }
        
        public void LuckDrawIsNeedAd(Action<bool> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.LuckDrawIsNeedAd, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// The push registration id is forwarded unchanged under the key "registId".
        /// </summary>
        public void UpdateJPushRegistId(string registId, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"registId", registId},
            };
            WebManager._instance.SendPostRequest(ApiService.UpdateRegistId, param, successCallBack, failedCallBack);
        }

        /// <summary>
        /// IsHaveFlyingBox and UpdateFlyingBox both post without parameters. The first decodes a
        /// bool; the second passes back a string.
        /// </summary>
        public void IsHaveFlyingBox(Action<bool> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.IsHaveFlyingBox, null, successCallBack, failedCallBack);
        }
        
        public void UpdateFlyingBox(Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.UpdateFlyingBox, null, successCallBack, failedCallBack);
        }
        
        
        
        public void AwardRemind(Action<FishGame.Entity.AwardRemind> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.AwardRemind, null, successCallBack, failedCallBack);
        }
        
        public void EatFishGameEngineInfo(Action<EatGameEngineInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.EatGameEngineInfo, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// EatFishGameAddEngine and EatFishGameConsumeAd share the DeductionGameAas endpoint. This
        /// one sends no parameters, while EatFishGameConsumeAd adds flag=false.
        /// </summary>
        public void EatFishGameAddEngine(Action<Int32> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.DeductionGameAas, null, successCallBack, failedCallBack);
        }
        
        public void EatFishGameConsumeAd(Action<Int32> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"flag", "false"},
            };
            
            WebManager._instance.SendPostRequest(ApiService.DeductionGameAas, param, successCallBack, failedCallBack);
        }
        /// <summary>
        /// Unlike the two methods above, this one posts to DeductionGame. Its reply is an Int32.
        /// </summary>
        public void EatFishGameConsumeEngine(Action<Int32> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendPostRequest(ApiService.DeductionGame, null, successCallBack, failedCallBack);
        }
        
        /// <summary>
        /// Always sends "type"="28". Coins and diamonds are added only when positive, so a zero
        /// amount is left out entirely instead of being sent as 0.
        /// </summary>
        public void ClaimEatFishGameReward(double coins,Int32 diamonds, Action<string> successCallBack, Action<int, string> failedCallBack)
        {
            var param = new Dictionary<string, string>
            {
                {"type", "28"},
            };
            
            // Example: ClaimEatFishGameReward(1500.4, 0, …) posts type=28 and coin=1500, while
            // ClaimEatFishGameReward(0, 5, …) posts type=28 and diamond=5.
            if (coins > 0)
            {
                param.Add("coin",coins.ToString("#"));
            }

            if (diamonds > 0)
            {
                param.Add("diamond",diamonds.ToString());
            }
            WebManager._instance.SendPostRequest(ApiService.AddDiamondsReward, param, successCallBack, failedCallBack);
        }
        
        public void GetBoxCount(Action<int> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GetBoxCount, null, successCallBack, failedCallBack);
        }
        
        public void QueryAccount(Action<AccountInfoEntity> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.QueryAccount, null, successCallBack, failedCallBack);
        }

        /// <summary>
        /// A parameterless GET whose reply is decoded as a list of GameRankData.
        /// </summary>
        public void GetGameRankInfo(Action<List<GameRankData>> successCallBack, Action<int, string> failedCallBack)
        {
            WebManager._instance.SendGetRquest(ApiService.GameRank, null, successCallBack, failedCallBack);
        }
        #endregion
        /// <summary>
        /// The holder class for the singleton, kept private so that only Instance can reach the
        /// field.
        /// </summary>
        private class Nested
        {
            /// <summary>
            /// Being static readonly, the field is assigned once by the type initializer and never
            /// replaced afterwards.
            /// </summary>
            internal static readonly ApiRepository instance = new ApiRepository();
        }

    }
}
