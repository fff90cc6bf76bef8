// Stand-in for the game server's storage: plain in-memory users and the fixed tables the server hands out.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Server
    {
        private const int MaxEnergy = 3;
        private const int EnergyRefillSeconds = 600;
        private const int LuckDrawCooldownSeconds = 300;
        private const string PhoneCode = "123456";
        private const int PitBoxRewardType = 29;

        private readonly Dictionary<string, User> _usersByToken = new Dictionary<string, User>();
        private readonly List<User> _users = new List<User>();
        private readonly Random _random = new Random(20211121);
        private int _nextUserId = 10001;
        private int _nextRecordId = 1;

        private class User
        {
            public string UserId;
            public string GuestId;
            public bool IsGuest;
            public string ThirdPartyId;      // the WeChat account (login, register or bind)
            public string Nickname;
            public string Avatar;
            public string InviteCode;        // this user's own code
            public string FilledInviteCode;  // the code this user entered
            public DateTime InviteTime;
            public string Phone;
            public string AliPay;
            public bool Authenticated;
            public DateTime CreateTime;

            public double Coin;
            public int Diamond;
            public int MaxFishLevel = 1;
            public int FishLabel;            // the last level-50 special type handed out
            public int FishLabelCount;
            public object FishPool;          // as last synced by /user/sync/fishPool, else empty
            public int LockPitCount = 4;
            public bool NewUserAwardClaimed;

            public int SignDays;
            public DateTime LastSignDay;
            public readonly HashSet<int> GameTasksClaimed = new HashSet<int>();
            public readonly Dictionary<int, DateTime> InvestStart = new Dictionary<int, DateTime>();
            public readonly HashSet<int> InvestClaimed = new HashSet<int>();
            public readonly List<WithdrawOrder> Orders = new List<WithdrawOrder>();
            public bool NoviceWithdrawn;
            public readonly List<DiamondRecord> DiamondHistory = new List<DiamondRecord>();
            public double Fragments;
            public DateTime LuckDrawReadyAt;
            public int Energy = MaxEnergy;
            public DateTime EnergyCountedAt;

            // Reset every day by NewDay.
            public DateTime Day;
            public DateTime OnlineSince;
            public readonly Dictionary<int, int> DailyProgress = new Dictionary<int, int>();
            public readonly HashSet<int> DailyClaimed = new HashSet<int>();
            public int ActivePoint;
            public bool SmallBoxClaimed;
            public bool BigBoxClaimed;
            public readonly HashSet<int> OnlineClaimed = new HashSet<int>();
            public readonly Dictionary<int, int> DiamondBuys = new Dictionary<int, int>();
            public readonly Dictionary<double, int> WithdrawsToday = new Dictionary<double, int>();
            public int AdsLeft;
            public int BubblesLeft;
            public int BoxCount;
        }

        private class WithdrawOrder
        {
            public int Id;
            public double Amount;
            public int WithdrawType;
            public DateTime Time;
            public int State;                // 0 in review, then as the back office settles it (5 paid)
        }

        private class DiamondRecord
        {
            public int Id;
            public int Type;
            public int Coin;
            public int Diamond;
            public int AddOrSub;             // 0 income, 1 spend
            public DateTime Time;
        }

        private class DailyTaskDef
        {
            public int Id;
            public string Name;
            public int Limit;
            public int ActivePoint;
            public int RewardDiamond;
        }

        // Ids as in src/Constant/DailyTaskIdEnum.cs.
        private static readonly DailyTaskDef[] DailyTasks =
        {
            new DailyTaskDef { Id = 1, Name = "每日签到", Limit = 1, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 2, Name = "购买5条鱼", Limit = 5, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 3, Name = "回收3条鱼", Limit = 3, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 4, Name = "合成6次鱼", Limit = 6, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 5, Name = "点击2次气泡宝箱", Limit = 2, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 6, Name = "解锁1条新鱼", Limit = 1, ActivePoint = 10, RewardDiamond = 100 },
            new DailyTaskDef { Id = 7, Name = "鱼池养满鱼", Limit = 1, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 8, Name = "观看6次视频", Limit = 6, ActivePoint = 10, RewardDiamond = 100 },
            new DailyTaskDef { Id = 9, Name = "领取3次离线收益", Limit = 3, ActivePoint = 10, RewardDiamond = 50 },
            new DailyTaskDef { Id = 10, Name = "抽奖8次", Limit = 8, ActivePoint = 10, RewardDiamond = 100 },
            new DailyTaskDef { Id = 11, Name = "玩1次吃鱼小游戏", Limit = 1, ActivePoint = 10, RewardDiamond = 100 },
        };
        private const int TotalActivePoint = 100;
        private const int SmallBoxPoint = 50;
        private const int BigBoxDiamond = 500;

        // Game tasks: reach fish level N.
        private static readonly int[] GameTaskLevels = { 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 };

        // Sign-in week: type 1 coins (seconds of income), type 2 diamonds; day 7 is the box.
        private static readonly int[] SignTypes = { 1, 2, 1, 2, 1, 2, 2 };
        private static readonly int[] SignAmounts = { 1800, 100, 3600, 200, 7200, 300, 1000 };

        // Online rewards: minutes online today, diamonds.
        private static readonly int[] OnlineMinutes = { 1, 5, 15, 30 };
        private static readonly int[] OnlineDiamonds = { 50, 100, 150, 200 };

        private class InvestDef
        {
            public int Id;
            public string Name;
            public int AwardType;            // 1 coins (seconds of income x 2), 2 diamonds
            public int TimeLimit;            // seconds
            public int Diamonds;
            public bool WatchAd;
        }

        private static readonly InvestDef[] Investments =
        {
            new InvestDef { Id = 1, Name = "小鱼投资", AwardType = 1, TimeLimit = 600, WatchAd = false },
            new InvestDef { Id = 2, Name = "大鱼投资", AwardType = 1, TimeLimit = 3600, WatchAd = true },
            new InvestDef { Id = 3, Name = "钻石投资", AwardType = 2, TimeLimit = 7200, Diamonds = 200, WatchAd = true },
        };

        private class PanDef
        {
            public int NiceId;
            public string Name;
            public int Type;                 // 1 phone fragment, 2 coins (seconds of income), 3 diamonds, 4 thanks
            public double Amount;
            public double Probability;
        }

        private static readonly PanDef[] Pan =
        {
            new PanDef { NiceId = 1, Name = "手机碎片", Type = 1, Amount = 1, Probability = 0.05 },
            new PanDef { NiceId = 2, Name = "鱼币", Type = 2, Amount = 300, Probability = 0.25 },
            new PanDef { NiceId = 3, Name = "钻石", Type = 3, Amount = 100, Probability = 0.1 },
            new PanDef { NiceId = 4, Name = "谢谢参与", Type = 4, Amount = 0, Probability = 0.15 },
            new PanDef { NiceId = 5, Name = "手机碎片x2", Type = 1, Amount = 2, Probability = 0.1 },
            new PanDef { NiceId = 6, Name = "鱼币", Type = 2, Amount = 600, Probability = 0.15 },
            new PanDef { NiceId = 7, Name = "钻石", Type = 3, Amount = 50, Probability = 0.1 },
            new PanDef { NiceId = 8, Name = "谢谢参与", Type = 4, Amount = 0, Probability = 0.1 },
        };

        // Withdraw amounts in yuan (10000 diamonds = 1 yuan); the first one is the novice amount, once only.
        private static readonly double[] WithdrawAmounts = { 0.3, 1, 5, 10, 20, 50 };
        private const int WithdrawsPerDay = 1;

        private static readonly string[] FishNames =
        {
            "小虾米", "小丑鱼", "金鱼", "孔雀鱼", "斑马鱼", "神仙鱼", "蓝魔鬼", "河豚", "比目鱼", "鲳鱼",
            "鲫鱼", "鲤鱼", "草鱼", "鲈鱼", "黄花鱼", "带鱼", "秋刀鱼", "三文鱼", "金枪鱼", "石斑鱼",
            "锦鲤", "罗汉鱼", "龙鱼", "蝴蝶鱼", "狮子鱼", "剑鱼", "旗鱼", "飞鱼", "灯笼鱼", "电鳗",
            "海马", "海龟", "章鱼", "乌贼", "水母", "海星", "海豚", "海豹", "魔鬼鱼", "鲨鱼",
            "锤头鲨", "虎鲸", "蓝鲸", "座头鲸", "抹香鲸", "独角鲸", "巨齿鲨", "沧龙", "海龙王", "鲲",
        };
        private const int DiamondBuysPerDay = 3;

        /// <summary>One row of the synthetic fish level table (/user/syntheticFishLevel/findAll).</summary>
        private static Dictionary<string, object> FishLevel(int level)
        {
            double secondEarnings = Math.Round(Math.Pow(2.1, level - 1), 2);
            double price = Math.Round(100 * Math.Pow(2.2, level - 1));
            return new Dictionary<string, object>
            {
                { "coinTimes", 0 },
                { "diamondPrice", 10 * level },
                { "diamondPurchaseLevel", Math.Max(1, level - 2) },
                { "diamondTimes", DiamondBuysPerDay },
                { "goldPurchaseLevel", Math.Max(1, level - 4) },
                { "id", level },
                { "levelName", FishNames[level - 1] },
                { "levelNum", level },
                { "odds", 1.07 },
                { "output", Math.Round(secondEarnings * 5, 2) },
                { "outputInterval", 5000 },
                { "price", price },
                { "recoveryPrice", Math.Round(price * 0.25) },
                { "secondEarnings", secondEarnings },
                { "upgradeDiamonds", 50 * level },
            };
        }

        private static int DiamondPrice(int level)
        {
            return 10 * level;
        }

        private static int UpgradeDiamonds(int level)
        {
            return 50 * level;
        }

        private static double FishPrice(int level)
        {
            return Math.Round(100 * Math.Pow(2.2, level - 1));
        }

        private User NewUser(DateTime now)
        {
            int id = _nextUserId++;
            var user = new User
            {
                UserId = id.ToString(),
                InviteCode = "F" + id,
                CreateTime = now,
                EnergyCountedAt = now,
            };
            _users.Add(user);
            NewDay(user, now);
            return user;
        }

        private string NewToken(User user)
        {
            string token = Guid.NewGuid().ToString("N");
            _usersByToken[token] = user;
            return token;
        }

        /// <summary>Resets the daily counters on the first request of a day.</summary>
        private static void NewDay(User user, DateTime now)
        {
            if (user.Day == now.Date)
            {
                return;
            }
            user.Day = now.Date;
            user.OnlineSince = now;
            user.DailyProgress.Clear();
            user.DailyClaimed.Clear();
            user.ActivePoint = 0;
            user.SmallBoxClaimed = false;
            user.BigBoxClaimed = false;
            user.OnlineClaimed.Clear();
            user.DiamondBuys.Clear();
            user.WithdrawsToday.Clear();
            user.AdsLeft = 5;
            user.BubblesLeft = 10;
            user.BoxCount = 3;
        }

        private void AddDiamonds(User user, int diamond, int type, DateTime now)
        {
            if (diamond == 0)
            {
                return;
            }
            user.Diamond += diamond;
            user.DiamondHistory.Add(new DiamondRecord
            {
                Id = _nextRecordId++, Type = type, Diamond = Math.Abs(diamond), AddOrSub = diamond < 0 ? 1 : 0, Time = now,
            });
        }

        private static string Time(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>Counts the energy refilled since it was last counted (one per EnergyRefillSeconds, up to MaxEnergy).</summary>
        private static void CountEnergy(User user, DateTime now)
        {
            if (user.Energy >= MaxEnergy)
            {
                user.EnergyCountedAt = now;
                return;
            }
            int refilled = (int)((now - user.EnergyCountedAt).TotalSeconds / EnergyRefillSeconds);
            if (refilled <= 0)
            {
                return;
            }
            user.Energy = Math.Min(MaxEnergy, user.Energy + refilled);
            user.EnergyCountedAt = user.Energy >= MaxEnergy ? now : user.EnergyCountedAt.AddSeconds(refilled * EnergyRefillSeconds);
        }
    }
}
