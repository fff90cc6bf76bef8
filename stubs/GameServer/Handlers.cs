// Stand-in for the game server's request handlers: one per ApiService path, data shaped like the client's entity classes.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        private void MapRoutes()
        {
            // login and start-up
            MapPublic("/user/checkLogin", CheckLogin);
            MapPublic("/user/login", Register);
            MapPublic("/user/guestLogin", GuestLogin);
            MapPublic("/user/global/config", c => LocalConfig());
            MapPublic("/user/syntheticFishLevel/findAll", c => Enumerable.Range(1, FishNames.Length).Select(FishLevel).ToList());
            Map("/user/synthesisFishFrontPageAggregation", FishMainPageInfo);
            Map("/user/frontPageAggregation", CarMainPageInfo);
            Map("/user/upgradeLevel", CarMainPageInfo);
            Map("/user/getSynthesisCount", c => c.User.BubblesLeft);
            Map("/user/synthesisCount", RemoveBubble);

            // fish pool
            Map("/user/syntheticFishLevel/upgrade", UpgradeFishLevel);
            Map("/user/syntheticFishLevel/gradePurchaseTimes", c => null);
            Map("/user/syntheticFishLevel/buyingFish", BuyFish);
            Map("/user/syntheticFishLevel/getUserFishLabel", GetUserFishLabel);
            Map("/user/diffLockPitCount", UnlockPit);
            Map("/award/getBoxCount", c => c.User.BoxCount);
            Map("/user/sync/fishPool", SyncFishPool);
            Map("/user/sync/fishEarningsLog", c => { c.User.Coin += c.Dbl("coin"); return null; });
            Map("/user/sync/quickAddFishLog", c => null);
            Map("/user/isFlyingBox", c => true);
            Map("/user/updateFlyingBox", c => null);

            // rewards
            Map("/award/addAwardRecordExternal", AddAwardRecord);
            Map("/user/strategy/award", ClaimAward);
            Map("/user/strategy/shake", c => new { amount = 100, currencyType = 1, hasAd = false });
            Map("/user/strategy/clickCoin", c => new { amount = 100, currencyType = 1, hasAd = false });
            Map("/user/strategy/balloon", c => new { amount = 100, currencyType = 1, hasAd = false });
            Map("/user/gradeCarReward", c => { c.User.Coin += c.Dbl("coin"); return true; });
            Map("/user/nextDrawLevelAward", c => true);

            // sign-in, tasks, reminders
            Map("/checkIn/signList", SignList);
            Map("/checkIn/userSign", Sign);
            Map("/task/dailyTaskList", DailyTaskList);
            Map("/task/receiveDailyTaskAward", ClaimDailyTask);
            Map("/task/receiveActiveAward", ClaimActiveBox);
            Map("/task/dailyTaskPlusOne", DailyTaskPlusOne);
            Map("/user/gameTask/findByUserIdAndAppId", GameTaskList);
            Map("/user/gameTask/gameTaskAwards", ClaimGameTask);
            Map("/user/remind", c => new { taskRemind = TaskRemind(c), investRemind = Investments.Any(d => InvestState(c, d) == 1) });
            Map("/task/remind", TaskRemind);
            Map("/user/achievementTask/page", c => new { userAchievementTaskList = new object[0] });
            Map("/user/achievementTask/receiveAward", c => null);

            // online reward
            Map("/award/onlineDurationCount", c => (int)(c.Now - c.User.OnlineSince).TotalSeconds);
            Map("/award/getUserOnlineRewards", OnlineRewards);
            Map("/award/receiveAwards", ReceiveOnlineAward);

            // investment
            Map("/user/invest/list", InvestList);
            Map("/user/invest/join", JoinInvest);
            Map("/user/invest/award", ClaimInvest);

            // luck draw
            Map("/award/lucky/nineCaseList", c => Pan.Select(PanEntry).ToList());
            Map("/award/lucky/nineCaseLuckyDraw", NineCaseDraw);
            Map("/award/lucky/getFragmentCount", c => (float)c.User.Fragments);
            Map("/award/lucky/getCountDown", c => LuckDrawCountDown(c));
            Map("/award/lucky/getLuckyDrawList", c => Pan.Select(LuckyDrawItem).ToList());
            Map("/award/lucky/draw", LuckyDraw);
            Map("/award/lucky/getLuckDrawTime", c => 10);
            Map("/award/lucky/isAds", c => true);

            // eat-fish game
            Map("/user/gameInfo", EatFishGameInfo);
            Map("/user/deductionGame", ConsumeEnergy);
            Map("/user/deductionGameAas", AdEnergy);
            Map("/user/getRankUserList", c => RankUsers().Select(RankItem).ToList());

            // account
            Map("/account/queryAccount", c => new { diamond = c.User.Diamond });
            Map("/account/getWalletPage", WalletPage);
            Map("/user/userInfo", UserInfo);
            Map("/user/bindingState", c => new { WeChat = c.User.ThirdPartyId != null });
            Map("/user/bindThirdParty", BindThirdParty);
            Map("/user/mobile/authcode/send", c => null);
            Map("/bindingPay/binding", BindPhoneAndAliPay);
            Map("/user/authenticate", c => { c.User.Authenticated = true; return null; });
            Map("/user/fillInviteCode", FillInviteCode);
            Map("/user/myInviteInfo", c => new
            {
                userId = c.User.UserId, inviteCode = c.User.InviteCode,
                validUserNum = Invitees(c.User).Count(u => InviteStatus(u) == 3), inviteAward = 0,
            });
            Map("/user/inviteUserList", InviteHistory);
            Map("/user/inviteUserAwardList", InviteIncome);
            Map("/user/updateRegistId", c => null);
            Map("/user/ads/verify", c => true);
            Map("/user/ads/times", c => 20);
            Map("/action/record", c => null);
            Map("/user/uploadFile", c => null);

            // withdraw
            Map("/withdraw/getWithdrawalLimit_v1", WithdrawLimit);
            Map("/withdrawOrder/create", CreateWithdrawOrder);
            Map("/withdrawOrder/findByUserId", WithdrawHistory);

            // bonus fish page
            Map("/user/rank/list", RankList);
            Map("/user/getPlatformRevenue", c => new
            {
                historicalTotalRevenue = 1280000, outputToday = 50, todayWithOutput = 12, totalNetwork = 3560,
                totalRevenueYesterday = 8800, yesterdayEarnings = 2.47,
            });
            Map("/user/winner/list", c => new object[0]);
            Map("/user/home/announcement", c => new List<string> { "欢迎来到合成鱼，合成高等级鱼赢取钻石" });

            // Paths only the older root-level version (src/ApiService.cs) names: a plain success.
            foreach (string path in new[]
            {
                "/user/fishCollect", "/user/switchFishMap", "/user/drawDiamondFish", "/user/offlineAward",
                "/user/ads/info", "/checkIn/signState", "/checkIn/sign", "/user/probabilityReward",
                "/user/mobile/verify", "/user/avatarAndNickName",
            })
            {
                MapPublic(path, c => null);
            }
        }

        #region login and start-up

        private object CheckLogin(Call c)
        {
            User user = _users.FirstOrDefault(u => u.ThirdPartyId != null && u.ThirdPartyId == c.Str("thirdPartyId"));
            if (user == null)
            {
                throw new ApiError(42, "用户未注册");
            }
            return LoginEntity(user);
        }

        private object Register(Call c)
        {
            string thirdPartyId = c.Str("thirdPartyId");
            User user = _users.FirstOrDefault(u => u.ThirdPartyId != null && u.ThirdPartyId == thirdPartyId);
            if (user != null)
            {
                return LoginEntity(user);
            }
            string inviteCode = c.Str("inviteCode");
            if (!string.IsNullOrEmpty(inviteCode) && !LooksLikeInviteCode(inviteCode))
            {
                throw new ApiError(44, "邀请码格式不正确");
            }
            if (!string.IsNullOrEmpty(inviteCode) && _users.All(u => u.InviteCode != inviteCode))
            {
                throw new ApiError(45, "邀请码无效");
            }
            user = NewUser(c.Now);
            user.ThirdPartyId = thirdPartyId;
            user.Nickname = c.Str("thirdPartyNickname");
            user.Avatar = c.Str("thirdPartyAvatar");
            if (!string.IsNullOrEmpty(inviteCode))
            {
                user.FilledInviteCode = inviteCode;
                user.InviteTime = c.Now;
            }
            return LoginEntity(user);
        }

        private object GuestLogin(Call c)
        {
            User user = NewUser(c.Now);
            user.IsGuest = true;
            user.GuestId = (int.Parse(user.UserId) + 90000).ToString();
            return new
            {
                authenticated = "false", faked = "false", isGuest = 1, createTime = Time(user.CreateTime), level = user.MaxFishLevel,
                appId = "fish", inviteCode = user.InviteCode, ip = "127.0.0.1", locked = "false", guestId = user.GuestId,
                userId = user.UserId, token = NewToken(user),
            };
        }

        private object LoginEntity(User user)
        {
            return new
            {
                authenticated = user.Authenticated ? "true" : "false", faked = "false", createTime = Time(user.CreateTime),
                inviteCode = user.InviteCode, ip = "127.0.0.1", nickname = user.Nickname, avatar = user.Avatar,
                locked = "false", deviceId = "", userId = user.UserId, token = NewToken(user),
            };
        }

        private static object LocalConfig()
        {
            return new
            {
                ballonIntervalSec = 60, balloonTodayLeft = 10, clickCoinLeft = 10, clickCoinFrozenSec = 30,
                hasWallet = true, dailyAdIntervalLimit = false, dailyAdTimesLimit = false,
                autoCombineBuffTotalTime = 180, accelerateBuffTotalTime = 180, loveStarsBuffTotalTime = 360,
                flyBoxIntervalTime = 90, eggMachineAdsConfig = new[] { 2, 4, 6, 8, 10 },
                loveStarsBuffData = new[] { 0.1f, 0.15f, 0.2f, 0.25f, 0.3f, 0.5f, 0.6f, 0.7f, 0.8f, 1f },
                fishMarketAdsPossibility = 0.3f, fishBubbleDiamondPossibility = 0.5f, luckyDrawTimes = 10,
                counterSwitch = true, nineCaseSwitch = true, pitBoxDiamondPossibility = 0.25f,
            };
        }

        private object FishMainPageInfo(Call c)
        {
            User user = c.User;
            return new
            {
                avatar = user.Avatar, coin = user.Coin, diamond = user.Diamond, fishPool = user.FishPool ?? new object[0],
                level = user.MaxFishLevel, name = user.Nickname, userId = user.UserId, bonusEarningYesterday = 0,
                hasOnlineRewards = HasOnlineReward(c), onlineTimeLeftSec = OnlineTimeLeft(c),
                lockPitCount = user.LockPitCount, pitBoxDiamondCount = user.BoxCount,
            };
        }

        private object CarMainPageInfo(Call c)
        {
            User user = c.User;
            return new
            {
                userId = user.UserId, name = user.Nickname, avatar = user.Avatar, level = user.MaxFishLevel,
                diamond = user.Diamond, coin = (int)Math.Min(int.MaxValue, user.Coin), outputLimit = 0, coinPerSec = 0,
                nextLevelRequiredCoin = 0, nextDrawLevel = 0, nextDrawLevelAward = 0, timeLimitBonusSecLeft = 0,
                timeLimitBonusDiamond = 0f, timeLimitBonusDiamondTotal = 0, levelUpCoin = 0, upgradeToSeeAds = 0L,
                bonusEarningYesterday = 0, hasOnlineRewards = HasOnlineReward(c), onlineTimeLeftSec = OnlineTimeLeft(c),
            };
        }

        private object RemoveBubble(Call c)
        {
            if (c.User.BubblesLeft <= 0)
            {
                throw Refuse("今日气泡已用完");
            }
            return --c.User.BubblesLeft;
        }

        #endregion

        #region fish pool

        /// <summary>
        /// level is the old highest level; the new one is level + 1. The int returned is the new highest unlocked level
        /// (FishMoveCombine: 服务端返回最高级).
        /// </summary>
        private object UpgradeFishLevel(Call c)
        {
            User user = c.User;
            int newLevel = c.Int("level") + 1;
            if (newLevel <= user.MaxFishLevel || newLevel > FishNames.Length)
            {
                throw new ApiError(1, "该等级已解锁");
            }
            user.MaxFishLevel = newLevel;
            AddDiamonds(user, UpgradeDiamonds(newLevel) * (c.Bool("isMultiple") ? 2 : 1), 7, c.Now);
            return newLevel;
        }

        /// <summary>Type 1 pays coins (the posted coin), type 2 diamonds at the price the fish store shows.</summary>
        private object BuyFish(Call c)
        {
            User user = c.User;
            int level = c.Int("level");
            int type = c.Int("type");
            if (type == 1)
            {
                // The client pays the coins itself and posts its balance after paying.
                user.Coin = c.Dbl("coin");
            }
            else if (type == 2)
            {
                // FishStore: from unlock level 6 the first diamond row (max - 3) costs half the next level's price.
                int price = user.MaxFishLevel >= 6 && level == user.MaxFishLevel - 3 ? DiamondPrice(level + 1) / 2 : DiamondPrice(level);
                user.DiamondBuys.TryGetValue(level, out int buys);
                if (buys >= DiamondBuysPerDay)
                {
                    throw new ApiError(73, "今日购买次数已用完");
                }
                if (user.Diamond < price)
                {
                    throw new ApiError(72, "钻石不足");
                }
                AddDiamonds(user, -price, 1, c.Now);
                user.DiamondBuys[level] = buys + 1;
            }
            return null;
        }

        /// <summary>The special type (1..5) of a new level-50 fish, in turn.</summary>
        private object GetUserFishLabel(Call c)
        {
            User user = c.User;
            user.FishLabel = user.FishLabelCount % 5 + 1;
            user.FishLabelCount++;
            return user.FishLabel;
        }

        private object UnlockPit(Call c)
        {
            if (c.User.LockPitCount <= 0)
            {
                throw Refuse("鱼池已全部解锁");
            }
            return --c.User.LockPitCount;
        }

        private object SyncFishPool(Call c)
        {
            try
            {
                if (JsonConvert.DeserializeObject(c.Str("body") ?? "") is JArray pool)
                {
                    c.User.FishPool = pool;
                }
            }
            catch (JsonException)
            {
            }
            return null;
        }

        #endregion

        #region rewards

        /// <summary>
        /// The shared reward path. type as the client sends it: 1 luck draw, 7 upgrade, 15 offline, 20 bubble,
        /// 26 new-user award (once), 28 eat-fish game, 29 pit box (ApiRepository.DiamondsRewardType.PitBox: one of
        /// today's boxes), others as given.
        /// </summary>
        private object AddAwardRecord(Call c)
        {
            User user = c.User;
            int type = c.Int("type");
            if (type == 26)
            {
                if (user.NewUserAwardClaimed)
                {
                    throw Refuse("新手奖励已领取");
                }
                user.NewUserAwardClaimed = true;
            }
            if (type == PitBoxRewardType)
            {
                if (user.BoxCount <= 0)
                {
                    throw Refuse("今日宝箱已领完");
                }
                user.BoxCount--;
            }
            user.Coin += c.Dbl("coin");
            AddDiamonds(user, c.Int("diamond"), type, c.Now);
            return null;
        }

        private object ClaimAward(Call c)
        {
            if (c.Int("currencyType") == 2)
            {
                AddDiamonds(c.User, c.Int("amount"), c.Int("awardType"), c.Now);
            }
            else
            {
                c.User.Coin += c.Dbl("amount");
            }
            return true;
        }

        #endregion

        #region sign-in, tasks

        private int SignPosition(User user, DateTime now)
        {
            bool signedToday = user.LastSignDay == now.Date;
            return (signedToday ? user.SignDays - 1 : user.SignDays) % 7;
        }

        private object SignList(Call c)
        {
            User user = c.User;
            double income = c.Dbl("income");
            bool signedToday = user.LastSignDay == c.Now.Date;
            int position = SignPosition(user, c.Now);
            var list = new List<object>();
            for (int i = 0; i < 7; i++)
            {
                list.Add(new
                {
                    amount = SignAmount(i, income), current = i == position ? 1 : 0, index = i + 1,
                    state = i < position || (i == position && signedToday) ? 2 : 0, type = SignTypes[i],
                    box = i == 6 ? 1 : 0, today = i == position, day = "第" + (i + 1) + "天",
                });
            }
            return list;
        }

        private static double SignAmount(int index, double income)
        {
            return SignTypes[index] == 1 ? Math.Floor(Math.Max(income, 1) * SignAmounts[index]) : SignAmounts[index];
        }

        /// <summary>Coins: the posted amount; diamonds: the table's amount. isMultiple 1 doubles.</summary>
        private object Sign(Call c)
        {
            User user = c.User;
            if (user.LastSignDay == c.Now.Date)
            {
                throw Refuse("今日已签到");
            }
            int position = SignPosition(user, c.Now);
            int multiple = c.Int("isMultiple") == 1 ? 2 : 1;
            if (SignTypes[position] == 1)
            {
                user.Coin += c.Dbl("amount") * multiple;
            }
            else
            {
                AddDiamonds(user, SignAmounts[position] * multiple, 4, c.Now);
            }
            user.SignDays++;
            user.LastSignDay = c.Now.Date;
            return null;
        }

        /// <summary>0 go, 1 claim, 2 claimed.</summary>
        private static int DailyState(User user, DailyTaskDef task)
        {
            if (user.DailyClaimed.Contains(task.Id))
            {
                return 2;
            }
            user.DailyProgress.TryGetValue(task.Id, out int progress);
            return progress >= task.Limit ? 1 : 0;
        }

        private static int BoxState(User user, int point, bool claimed)
        {
            return claimed ? 2 : user.ActivePoint >= point ? 1 : 0;
        }

        private object DailyTaskList(Call c)
        {
            User user = c.User;
            return new
            {
                currentActivePoint = user.ActivePoint, totalActivePoint = TotalActivePoint,
                smallBoxState = BoxState(user, SmallBoxPoint, user.SmallBoxClaimed),
                bigBoxState = BoxState(user, TotalActivePoint, user.BigBoxClaimed),
                smallBoxAmount = Math.Floor(Math.Max(c.Dbl("income"), 1) * 3600), bigBoxAmount = (double)BigBoxDiamond,
                userDailyTaskInfos = DailyTasks.Select(t => new
                {
                    taskId = t.Id, taskName = t.Name, activePoint = t.ActivePoint, rewardDiamond = t.RewardDiamond,
                    completed = DailyState(user, t), completionTimes = user.DailyProgress.TryGetValue(t.Id, out int p) ? p : 0,
                    limitTimes = t.Limit,
                }).ToList(),
            };
        }

        private object ClaimDailyTask(Call c)
        {
            User user = c.User;
            DailyTaskDef task = DailyTasks.FirstOrDefault(t => t.Id == c.Int("taskId"));
            if (task == null || DailyState(user, task) != 1)
            {
                throw Refuse("任务未完成或已领取");
            }
            int diamond = task.RewardDiamond * (c.Int("isMultiple") == 1 ? 2 : 1);
            user.DailyClaimed.Add(task.Id);
            user.ActivePoint += task.ActivePoint;
            AddDiamonds(user, diamond, 18, c.Now);
            return new { diamond };
        }

        /// <summary>type 1: the 50-point chest, coins (the posted amount); type 2: the 100-point chest, diamonds.</summary>
        private object ClaimActiveBox(Call c)
        {
            User user = c.User;
            int type = c.Int("type");
            int multiple = c.Int("isMultiple") == 1 ? 2 : 1;
            if (type == 1 && BoxState(user, SmallBoxPoint, user.SmallBoxClaimed) == 1)
            {
                double amount = c.Dbl("amount") * multiple;
                user.SmallBoxClaimed = true;
                user.Coin += amount;
                return new { amount };
            }
            if (type == 2 && BoxState(user, TotalActivePoint, user.BigBoxClaimed) == 1)
            {
                int amount = BigBoxDiamond * multiple;
                user.BigBoxClaimed = true;
                AddDiamonds(user, amount, 18, c.Now);
                return new { amount = (double)amount };
            }
            throw Refuse("活跃值不足或已领取");
        }

        private object DailyTaskPlusOne(Call c)
        {
            User user = c.User;
            DailyTaskDef task = DailyTasks.FirstOrDefault(t => t.Id == c.Int("taskId"));
            if (task != null)
            {
                user.DailyProgress.TryGetValue(task.Id, out int progress);
                user.DailyProgress[task.Id] = Math.Min(task.Limit, progress + 1);
            }
            return null;
        }

        /// <summary>state: 0 go (TaskStatus.GOTO), 1 claim (CLAIM_AWARD), 2 done (TASK_OVER). Open tasks first.</summary>
        private object GameTaskList(Call c)
        {
            User user = c.User;
            var tasks = GameTaskLevels.Select((level, i) =>
            {
                int id = i + 1;
                bool claimed = user.GameTasksClaimed.Contains(id);
                return new
                {
                    appId = "fish", completionTimes = level, createTime = Time(user.CreateTime), displayOrder = id, id,
                    isComplete = user.MaxFishLevel >= level ? 1 : 0, rewardCoins = 0.0, rewardDiamond = GameTaskDiamond(level),
                    state = claimed ? 2 : user.MaxFishLevel >= level ? 1 : 0, taskName = "合成" + level + "级鱼", type = 1,
                    userCompletionTimes = Math.Min(user.MaxFishLevel, level), userId = user.UserId,
                };
            });
            return tasks.OrderBy(t => t.state == 2 ? 1 : 0).ThenBy(t => t.id).ToList();
        }

        private static int GameTaskDiamond(int level)
        {
            return level * 20;
        }

        /// <summary>Answers the diamonds given (doubled for isMultiple 1).</summary>
        private object ClaimGameTask(Call c)
        {
            User user = c.User;
            int id = c.Int("taskId");
            if (id < 1 || id > GameTaskLevels.Length || user.GameTasksClaimed.Contains(id) || user.MaxFishLevel < GameTaskLevels[id - 1])
            {
                throw Refuse("任务未完成或已领取");
            }
            int diamond = GameTaskDiamond(GameTaskLevels[id - 1]) * (c.Int("isMultiple") == 1 ? 2 : 1);
            user.GameTasksClaimed.Add(id);
            AddDiamonds(user, diamond, 17, c.Now);
            return (double)diamond;
        }

        private object TaskRemind(Call c)
        {
            User user = c.User;
            bool daily = DailyTasks.Any(t => DailyState(user, t) == 1)
                         || BoxState(user, SmallBoxPoint, user.SmallBoxClaimed) == 1
                         || BoxState(user, TotalActivePoint, user.BigBoxClaimed) == 1;
            bool game = GameTaskLevels.Where((level, i) => !user.GameTasksClaimed.Contains(i + 1)).Any(level => user.MaxFishLevel >= level);
            return new { dailyTask = daily, gameTask = game, totalTask = daily || game };
        }

        #endregion

        #region online reward

        private bool OnlineArrived(Call c, int index)
        {
            return (c.Now - c.User.OnlineSince).TotalSeconds >= OnlineMinutes[index] * 60;
        }

        private bool HasOnlineReward(Call c)
        {
            return Enumerable.Range(0, OnlineMinutes.Length).Any(i => OnlineArrived(c, i) && !c.User.OnlineClaimed.Contains(i + 1));
        }

        /// <summary>Seconds until the next reward; 0 when one is waiting or all are claimed.</summary>
        private long OnlineTimeLeft(Call c)
        {
            if (HasOnlineReward(c))
            {
                return 0;
            }
            double online = (c.Now - c.User.OnlineSince).TotalSeconds;
            for (int i = 0; i < OnlineMinutes.Length; i++)
            {
                if (!c.User.OnlineClaimed.Contains(i + 1) && online < OnlineMinutes[i] * 60)
                {
                    return (long)Math.Ceiling(OnlineMinutes[i] * 60 - online);
                }
            }
            return 0;
        }

        private object OnlineRewards(Call c)
        {
            return Enumerable.Range(0, OnlineMinutes.Length).Select(i => new
            {
                id = i + 1, time = OnlineMinutes[i], diamond = OnlineDiamonds[i], createTime = Time(c.User.CreateTime),
                updateTime = Time(c.User.CreateTime), appId = "fish", flag = c.User.OnlineClaimed.Contains(i + 1),
                arrive = OnlineArrived(c, i),
            }).ToList();
        }

        /// <summary>isMultiple comes as "True"/"False". Answers the diamonds given.</summary>
        private object ReceiveOnlineAward(Call c)
        {
            int id = c.Int("onlineRewardsId");
            if (id < 1 || id > OnlineMinutes.Length || c.User.OnlineClaimed.Contains(id) || !OnlineArrived(c, id - 1))
            {
                throw Refuse("奖励未到或已领取");
            }
            int diamond = OnlineDiamonds[id - 1] * (c.Bool("isMultiple") ? 2 : 1);
            c.User.OnlineClaimed.Add(id);
            AddDiamonds(c.User, diamond, 0, c.Now);
            return diamond;
        }

        #endregion

        #region investment

        /// <summary>-1 not joined, 0 running, 1 finished (to claim), 2 claimed.</summary>
        private static int InvestState(Call c, InvestDef invest)
        {
            if (!c.User.InvestStart.TryGetValue(invest.Id, out DateTime start))
            {
                return -1;
            }
            if (c.User.InvestClaimed.Contains(invest.Id))
            {
                return 2;
            }
            return (c.Now - start).TotalSeconds < invest.TimeLimit ? 0 : 1;
        }

        private static double InvestAward(InvestDef invest, double income)
        {
            return invest.AwardType == 1 ? Math.Floor(Math.Max(income, 1) * invest.TimeLimit * 2) : invest.Diamonds;
        }

        private object InvestList(Call c)
        {
            double income = c.Dbl("amount");
            return Investments.Select(d =>
            {
                int state = InvestState(c, d);
                int timeLeft = state == 0 ? (int)Math.Ceiling(d.TimeLimit - (c.Now - c.User.InvestStart[d.Id]).TotalSeconds) : 0;
                return new
                {
                    appId = "fish", awardAmount = InvestAward(d, income), awardType = d.AwardType, name = d.Name, state,
                    timeLimit = d.TimeLimit, timeLeft, id = d.Id, watchAd = d.WatchAd,
                };
            }).ToList();
        }

        private object JoinInvest(Call c)
        {
            InvestDef invest = Investments.FirstOrDefault(d => d.Id == c.Int("investId"));
            if (invest == null)
            {
                throw Refuse("没有该投资");
            }
            if (Investments.Any(d => InvestState(c, d) == 0 || InvestState(c, d) == 1))
            {
                throw Refuse("同一时间只能参与一项投资");
            }
            c.User.InvestStart[invest.Id] = c.Now;
            c.User.InvestClaimed.Remove(invest.Id);
            return null;
        }

        private object ClaimInvest(Call c)
        {
            InvestDef invest = Investments.FirstOrDefault(d => d.Id == c.Int("investId"));
            if (invest == null || InvestState(c, invest) != 1)
            {
                throw Refuse("投资未完成或已领取");
            }
            c.User.InvestClaimed.Add(invest.Id);
            if (invest.AwardType == 1)
            {
                c.User.Coin += InvestAward(invest, c.Dbl("amount"));
            }
            else
            {
                AddDiamonds(c.User, invest.Diamonds, 0, c.Now);
            }
            return null;
        }

        #endregion

        #region luck draw

        private static object PanEntry(PanDef d, int i)
        {
            return new
            {
                id = d.NiceId, name = d.Name, amount = d.Amount, probability = d.Probability.ToString(System.Globalization.CultureInfo.InvariantCulture),
                displayOrder = i + 1, type = d.Type, createTime = "2021-11-21 00:00:00", updateTime = "2021-11-21 00:00:00",
                appId = "fish", grade = "", niceId = d.NiceId,
            };
        }

        private static object LuckyDrawItem(PanDef d, int i)
        {
            return new
            {
                id = d.NiceId, prizeName = d.Name, amount = (int)d.Amount,
                probability = d.Probability.ToString(System.Globalization.CultureInfo.InvariantCulture),
                displayOrder = i + 1, type = d.Type, createTime = "2021-11-21 00:00:00", updateTime = "2021-11-21 00:00:00",
            };
        }

        private PanDef PickPrize()
        {
            double roll = _random.NextDouble() * Pan.Sum(d => d.Probability);
            foreach (PanDef d in Pan)
            {
                roll -= d.Probability;
                if (roll < 0)
                {
                    return d;
                }
            }
            return Pan[Pan.Length - 1];
        }

        /// <summary>Prize amounts for coins are seconds of the posted income.</summary>
        private static int PrizeAmount(PanDef prize, double earningsPerSecond)
        {
            return prize.Type == 2 ? (int)Math.Floor(Math.Max(earningsPerSecond, 1) * prize.Amount) : (int)prize.Amount;
        }

        private long LuckDrawCountDown(Call c)
        {
            return Math.Max(0, (long)Math.Ceiling((c.User.LuckDrawReadyAt - c.Now).TotalSeconds));
        }

        private object NineCaseDraw(Call c)
        {
            User user = c.User;
            if (LuckDrawCountDown(c) > 0)
            {
                throw new ApiError(82, "抽奖时间冷却中");
            }
            PanDef prize = PickPrize();
            int amount = PrizeAmount(prize, c.Dbl("earningsPerSecond"));
            switch (prize.Type)
            {
                case 1:
                    user.Fragments += amount;
                    break;
                case 2:
                    user.Coin += amount;
                    break;
                case 3:
                    AddDiamonds(user, amount, 1, c.Now);
                    break;
            }
            user.LuckDrawReadyAt = c.Now.AddSeconds(LuckDrawCooldownSeconds);
            return new { id = prize.NiceId, amount, type = prize.Type, countDown = (long)LuckDrawCooldownSeconds };
        }

        /// <summary>The older wheel: the prize is paid later through addAwardRecordExternal type 1.</summary>
        private object LuckyDraw(Call c)
        {
            PanDef prize = PickPrize();
            return new { id = prize.NiceId, amount = PrizeAmount(prize, c.Dbl("earningsPerSecond")).ToString(), type = prize.Type };
        }

        #endregion

        #region eat-fish game

        private object EatFishGameInfo(Call c)
        {
            User user = c.User;
            CountEnergy(user, c.Now);
            int ttl = user.Energy < MaxEnergy ? (int)Math.Ceiling(EnergyRefillSeconds - (c.Now - user.EnergyCountedAt).TotalSeconds) : 0;
            return new { count = user.Energy, adsCount = user.AdsLeft, ttl };
        }

        /// <summary>Spends one energy; answers what is left.</summary>
        private object ConsumeEnergy(Call c)
        {
            User user = c.User;
            CountEnergy(user, c.Now);
            if (user.Energy <= 0)
            {
                throw Refuse("体力不足");
            }
            user.Energy--;
            return user.Energy;
        }

        /// <summary>
        /// Without flag: a watched ad adds one energy (answers the new energy, 0 when today's ads are used up).
        /// With flag=false: a watched ad pays one round instead of energy (answers 1, or 0 when used up).
        /// </summary>
        private object AdEnergy(Call c)
        {
            User user = c.User;
            if (user.AdsLeft <= 0)
            {
                return 0;
            }
            user.AdsLeft--;
            if (c.Str("flag") != null)
            {
                return 1;
            }
            CountEnergy(user, c.Now);
            user.Energy = Math.Min(MaxEnergy, user.Energy + 1);
            return user.Energy;
        }

        #endregion

        #region account, invite

        private static string DisplayName(User user)
        {
            return string.IsNullOrEmpty(user.Nickname) ? "游客" + user.GuestId : user.Nickname;
        }

        private object WalletPage(Call c)
        {
            User user = c.User;
            var income = user.DiamondHistory.Where(r => r.AddOrSub == 0).ToList();
            return new
            {
                diamond = user.Diamond, todayDiamond = income.Where(r => r.Time.Date == c.Now.Date).Sum(r => r.Diamond),
                cumulative = income.Sum(r => r.Diamond),
                awardHistoryList = Enumerable.Reverse(user.DiamondHistory).Select(r => new
                {
                    id = r.Id, userId = user.UserId, type = r.Type, coin = r.Coin, diamond = r.Diamond, createTime = Time(r.Time),
                    updateTime = Time(r.Time), addOrSub = r.AddOrSub,
                }).ToList(),
            };
        }

        /// <summary>Here alone the diamonds come times 100 (both clients divide them by 100 to show them).</summary>
        private object UserInfo(Call c)
        {
            User user = c.User;
            return new
            {
                userId = user.UserId, name = user.Nickname, avatar = user.Avatar, level = user.MaxFishLevel,
                coin = (int)Math.Min(int.MaxValue, user.Coin), diamond = user.Diamond * 100, locked = false, inviteCode = user.InviteCode,
                authenticated = user.Authenticated, fillInviteCode = user.FilledInviteCode != null, guestId = user.GuestId,
                isGuest = user.IsGuest ? 1 : 0,
            };
        }

        private object BindThirdParty(Call c)
        {
            string thirdPartyId = c.Str("thirdPartyId");
            if (_users.Any(u => u != c.User && u.ThirdPartyId != null && u.ThirdPartyId == thirdPartyId))
            {
                throw new ApiError(4, "该微信账号已绑定其他账号");
            }
            c.User.ThirdPartyId = thirdPartyId;
            c.User.Nickname = c.Str("thirdPartyNickname");
            c.User.Avatar = c.Str("thirdPartyAvatar");
            return null;
        }

        private object BindPhoneAndAliPay(Call c)
        {
            string phone = c.Str("phone") ?? "";
            if (phone.Length != 11 || !phone.All(char.IsDigit))
            {
                throw new ApiError(68, "手机号错误");
            }
            if (_users.Any(u => u != c.User && u.Phone == phone))
            {
                throw new ApiError(69, "该手机号已绑定其他账号");
            }
            if (c.Str("verificationCode") != PhoneCode)
            {
                throw new ApiError(5, "验证码错误");
            }
            c.User.Phone = phone;
            c.User.AliPay = c.Str("theThirdParty");
            return null;
        }

        private object FillInviteCode(Call c)
        {
            User user = c.User;
            string code = c.Str("inviteCode");
            if (user.IsGuest && user.ThirdPartyId == null)
            {
                throw new ApiError(46, "请先绑定账号");
            }
            if (!LooksLikeInviteCode(code))
            {
                throw new ApiError(44, "邀请码格式不正确");
            }
            if (user.FilledInviteCode != null || code == user.InviteCode || _users.All(u => u.InviteCode != code))
            {
                throw new ApiError(45, "邀请码无效");
            }
            user.FilledInviteCode = code;
            user.InviteTime = c.Now;
            return null;
        }

        /// <summary>The form this stand-in hands out: "F" and digits.</summary>
        private static bool LooksLikeInviteCode(string code)
        {
            return code != null && code.Length > 1 && code[0] == 'F' && code.Skip(1).All(char.IsDigit);
        }

        private IEnumerable<User> Invitees(User user)
        {
            return _users.Where(u => u.FilledInviteCode == user.InviteCode);
        }

        /// <summary>1 below level 5, 3 invited (the page also knows 0 and 2, which this stand-in does not use).</summary>
        private static int InviteStatus(User invitee)
        {
            return invitee.MaxFishLevel < 5 ? 1 : 3;
        }

        private static List<T> Page<T>(IEnumerable<T> items, int page, int size)
        {
            return items.Skip(Math.Max(0, page - 1) * Math.Max(1, size)).Take(Math.Max(1, size)).ToList();
        }

        private object InviteHistory(Call c)
        {
            var invitees = Invitees(c.User).ToList();
            return new
            {
                currPage = c.Int("page"), pageSize = c.Int("size"), total = invitees.Count,
                list = Page(invitees, c.Int("page"), c.Int("size")).Select(u => new
                {
                    userId = u.UserId, name = DisplayName(u), avatar = u.Avatar, inviteTime = Time(u.InviteTime), inviteStatus = InviteStatus(u),
                }).ToList(),
            };
        }

        private object InviteIncome(Call c)
        {
            var invitees = Invitees(c.User).ToList();
            return new
            {
                currPage = c.Int("page"), pageSize = c.Int("size"), total = invitees.Count,
                list = Page(invitees, c.Int("page"), c.Int("size")).Select(u => new
                {
                    userId = u.UserId, name = DisplayName(u), avatar = u.Avatar, levelNum = u.MaxFishLevel, awardTotal = 0,
                }).ToList(),
            };
        }

        #endregion

        #region withdraw

        private int WithdrawsLeft(User user, int index)
        {
            if (index == 0)
            {
                return user.NoviceWithdrawn ? 0 : 1;
            }
            user.WithdrawsToday.TryGetValue(WithdrawAmounts[index], out int done);
            return WithdrawsPerDay - done;
        }

        private object WithdrawLimit(Call c)
        {
            User user = c.User;
            return new
            {
                diamond = user.Diamond, rmb = user.Diamond / 10000, novice = !user.NoviceWithdrawn, noviceLimit = WithdrawAmounts[0],
                limitAndCountList = WithdrawAmounts.Select((limit, i) => new
                {
                    limit, count = WithdrawsLeft(user, i), type = i == 0 ? 0 : 1, state = WithdrawsLeft(user, i) > 0 ? 0 : 1,
                    isNovice = i == 0, isSelected = false,
                }).ToList(),
                weChatPay = user.ThirdPartyId != null, weChatSwitch = true, alipaySwitch = false, thirdParty = user.Nickname,
            };
        }

        /// <summary>amount in yuan; withdrawType 0 novice, 1 normal; payType 0 Alipay, 1 WeChat.</summary>
        private object CreateWithdrawOrder(Call c)
        {
            User user = c.User;
            double amount = c.Dbl("amount");
            int withdrawType = c.Int("withdrawType");
            int payType = c.Int("payType");
            if (payType == 1 && user.ThirdPartyId == null)
            {
                throw new ApiError(67, "未绑定微信账号");
            }
            if (payType == 0 && user.AliPay == null)
            {
                throw new ApiError(66, "未绑定支付宝账号");
            }
            if (withdrawType == 0 && user.NoviceWithdrawn)
            {
                throw new ApiError(49, "该额度只能提现一次");
            }
            int diamonds = (int)Math.Round(amount * 10000);
            if (user.Diamond < diamonds)
            {
                throw new ApiError(47, "余额不足");
            }
            user.WithdrawsToday.TryGetValue(amount, out int done);
            if (withdrawType != 0 && done >= WithdrawsPerDay)
            {
                throw new ApiError(81, "今日该额度提现次数已用完，明天再来吧");
            }
            AddDiamonds(user, -diamonds, 2, c.Now);
            if (withdrawType == 0)
            {
                user.NoviceWithdrawn = true;
            }
            else
            {
                user.WithdrawsToday[amount] = done + 1;
            }
            user.Orders.Add(new WithdrawOrder { Id = _nextRecordId++, Amount = amount, WithdrawType = withdrawType, Time = c.Now });
            return null;
        }

        /// <summary>The back office settles every order still in review (state 0): 5 paid, another state (e.g. 3) failed.</summary>
        public void SettleWithdrawOrders(int state)
        {
            lock (_lock)
            {
                foreach (WithdrawOrder order in _users.SelectMany(u => u.Orders).Where(o => o.State == 0))
                {
                    order.State = state;
                }
            }
        }

        private object WithdrawHistory(Call c)
        {
            User user = c.User;
            var sort = new { sorted = "true", unsorted = "false" };
            var content = Enumerable.Reverse(user.Orders).Take(30).Select(o => new
            {
                id = o.Id, withdrawId = "W" + o.Id, userId = user.UserId, state = o.State, amount = o.Amount, withdrawType = o.WithdrawType,
                createTime = Time(o.Time), updateTime = Time(o.Time), subMsg = "",
            }).ToList();
            return new
            {
                content,
                pageable = new { sort, pageSize = 30, pageNumber = 0, offset = 0, unpaged = "false", paged = "true" },
                last = "true", totalPages = 1, totalElements = user.Orders.Count, first = "true", sort,
                numberOfElements = content.Count, size = 30, number = 0,
            };
        }

        #endregion

        #region ranks

        private class Ranked
        {
            public User User;
            public string UserId;
            public string Name;
            public string Avatar;
            public int Level;
            public long Coin;
        }

        /// <summary>The users by highest fish level, topped up with sample players to 50 rows (UI_Rank shows 5 pages of 10).</summary>
        private List<Ranked> RankUsers()
        {
            var ranked = _users.Select(u => new Ranked
            {
                User = u, UserId = u.UserId, Name = DisplayName(u), Avatar = u.Avatar ?? "", Level = u.MaxFishLevel, Coin = (long)u.Coin,
            }).ToList();
            for (int i = 0; ranked.Count < 50; i++)
            {
                int level = Math.Max(1, 40 - i);
                ranked.Add(new Ranked { UserId = (900001 + i).ToString(), Name = "渔友" + (900001 + i), Avatar = "", Level = level, Coin = level * 10000L });
            }
            return ranked.OrderByDescending(r => r.Level).ThenByDescending(r => r.Coin).Take(Math.Max(50, _users.Count)).ToList();
        }

        private static object RankItem(Ranked r, int index)
        {
            return new { level = r.Level, name = r.Name, id = index + 1, avatar = r.Avatar, userId = r.UserId, coin = r.Coin };
        }

        private object RankList(Call c)
        {
            List<Ranked> ranked = RankUsers();
            Ranked me = ranked.First(r => r.User == c.User);
            return new
            {
                current = new { level = me.Level, name = me.Name, avatar = me.Avatar, userId = me.UserId, coin = me.Coin },
                rankList = ranked.Select(RankItem).ToList(),
                rank = ranked.IndexOf(me) + 1,
            };
        }

        #endregion
    }
}
