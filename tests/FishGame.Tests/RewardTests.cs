using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using Constant;
using DefaultNamespace;
using Together;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The main page's rewards, tasks and buffs: fish store, sign-in, daily and game tasks, online reward,
    /// investment, love stars, accelerate, auto-combine, bubble, fly box, pit box, the new-user award
    /// and the luck-draw wheel; then the branches they rest on.
    /// </summary>
    public class RewardTests : PlayerTest
    {
        private const string NetError = "网络异常，请稍后重试";

        // Seeds whose first Random.value is above and below one half: the fly box's two awards.
        private const int FlyBoxFishSeed = 0, FlyBoxCoinsSeed = 1;

        // ---------- helpers ----------

        private int Diamonds()
        {
            return int.Parse(TextOf("CurrentDiamondsText"));
        }

        /// <summary>Coins held, less what the fish produced since <paramref name="produced"/> was read.</summary>
        private static double CoinsLessProduction(double produced)
        {
            return PlayerPrefsUtils.GetTotalCoins() - (PlayerPrefsUtils.GetIncomeCoinsPeriod() - produced);
        }

        private (string Path, Dictionary<string, string> Fields) Request(string path)
        {
            return Server.Requests.Last(r => r.Path == path);
        }

        /// <summary>The coins the main page shows, while under a thousand (a new player's coins are stored only
        /// once they change).</summary>
        private double ShownCoins()
        {
            return double.Parse(TextOf("CurrentCoinText"), CultureInfo.InvariantCulture);
        }

        /// <summary>The player comes back: the app quits having left this highest level and pool on the device (and
        /// a million coins), and starts again with the stored login.</summary>
        private void ComeBack(int level, params int[] pool)
        {
            Run("quit");
            PlayerPrefsUtils.UpdateMaxUnLockFishLevel(level);
            PlayerPrefsUtils.UpdateTotalCoins(1000000);
            PlayerPrefsUtils.UpdateFishPanelInfo((pool.Length > 0 ? pool : new[] { 1 }).Select(l => new FishModel(l,
                AppConst.fishName[l], AppConst.fishProduceCoin[l], AppConst.fishProductNeedCoin[l], FishAddType.FreeAdd)).ToList());
            Start();
            for (int i = 0; i < 100 && Game.Scene != "Scenes/MainScene"; i++) Run("wait 0.1");
            Run("wait 1");
            if (Shows("OfflineAwardDialog(Clone)")) Run("tap OfflineAwardDialog.OnCloseBtnClickEvent");
        }

        /// <summary>The rewarded ad now showing is closed before its end (the player skips it).</summary>
        private static void CloseTheAdEarly()
        {
            var close = TGSDK.AdCloseCallback;
            TGSDK.AdCloseCallback = (scene, name, award) => close(scene, name, false);
        }

        public override void Dispose()
        {
            // Buff states live in static fields, as in the app's process; a new start of the app begins without them.
            AppConst.isAccelerateModel = false;
            AppConst.isAutoCombineModel = false;
            AppConst.loveStarsBuff = 0;
            base.Dispose();
        }

        // ---------- one test a job ----------

        /// <summary>Job 6: a row's coin button pays the shown price, adds the fish and tells the server; the row's
        /// price then rises by the level's multiple.</summary>
        [Fact]
        public void FishStore_BuyWithCoins_PaysTheShownPrice()
        {
            StartAsGuest();
            Run("tap FishStoreBtn");
            double price = double.Parse(TextOf("TextPrice"), CultureInfo.InvariantCulture);
            double coins = ShownCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();

            Run("tap BtnBuyWithCoin", "wait 0.5");

            Assert.True(Toasted("购买成功"));
            Assert.Equal(coins - price, CoinsLessProduction(produced));
            Assert.Equal(new[] { "Lv.1", "Lv.1" }, PoolLevels());
            Assert.Equal("当前鱼币:" + TextOf("CurrentCoinText"), TextOf("coinsText"));
            var buy = Request("/user/syntheticFishLevel/buyingFish").Fields;
            Assert.Equal(("1", "1"), (buy["level"], buy["type"]));
            Assert.Contains(Server.Requests, r => r.Path == "/task/dailyTaskPlusOne" && r.Fields["taskId"] == "2");
            Assert.Equal(Math.Floor(price * AppConst.priceMultiple[1]).ToString(CultureInfo.InvariantCulture), TextOf("TextPrice"));
        }

        /// <summary>Job 6: from level 6 the store sells two levels for diamonds; the server takes them and the
        /// main page shows what is left.</summary>
        [Fact]
        public void FishStore_BuyWithDiamonds_TheServerTakesThem()
        {
            StartAsGuest();
            GiveDiamonds(100);
            ComeBack(6, 1);
            Run("tap FishStoreBtn", "wait 0.5");
            Assert.Equal("当前钻石:100", TextOf("diamondsText"));

            Run("tap BtnBuyWithDiamond", "wait 0.5");

            Assert.True(Toasted("购买成功"));
            var buy = Request("/user/syntheticFishLevel/buyingFish").Fields;
            Assert.Equal(("3", "2"), (buy["level"], buy["type"]));
            Assert.Equal(new[] { "Lv.1", "Lv.3" }, PoolLevels().OrderBy(l => l));
            Assert.True(Diamonds() < 100);
            Assert.Equal("当前钻石:" + Diamonds(), TextOf("diamondsText"));
        }

        /// <summary>Job 6: the store's free row sometimes asks for an ad instead of coins; after the ad the fish is
        /// added without paying.</summary>
        [Fact]
        public void FishStore_FreeRowAfterAnAd_AddsTheFishForNothing()
        {
            StartAsGuest();
            ComeBack(1, 1);
            Run("tap FishStoreBtn");
            // Each buy of the free row draws it again: coins or an ad.
            for (int i = 0; i < 6 && !Shows("BtnBuyWithAD"); i++) Run("tap BtnBuyWithCoin", "wait 0.1");
            Assert.True(Shows("BtnBuyWithAD"));
            int fish = PoolLevels().Count;
            double coins = PlayerPrefsUtils.GetTotalCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();

            Run("tap BtnBuyWithAD", "wait 0.5");

            Assert.True(Toasted("添加成功"));
            Assert.Equal(fish + 1, PoolLevels().Count);
            Assert.Equal(coins, CoinsLessProduction(produced));
        }

        /// <summary>Job 11: today's sign-in pays the day's coins once, or twice after the ad; the single button
        /// shows after 2 s. The dialog closes and the red dot goes.</summary>
        [Theory]
        [InlineData("BtnOneClaim", "0", 1)]
        [InlineData("BtnClaim", "1", 2)]
        public void SignIn_PaysTheDay_OnceOrTwiceAfterTheAd(string button, string isMultiple, int times)
        {
            StartAsGuest();
            Assert.True(Shows("signRemind"));
            Run("tap SignBtn", "wait 0.5");
            Assert.Equal("鱼币 x1.80K", TextOf("TextAward"));
            Assert.False(Shows("BtnOneClaim"));
            Run("wait 2");
            double coins = ShownCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();

            Run("tap " + button, "wait 0.5");

            var sign = Request("/checkIn/userSign").Fields;
            Assert.Equal(("1800", isMultiple), (sign["amount"], sign["isMultiple"]));
            Assert.Equal(coins + 1800 * times, CoinsLessProduction(produced));
            Assert.False(Shows("SignDialog"));
            Assert.False(Shows("signRemind"));
            Assert.Contains(Server.Requests, r => r.Path == "/task/dailyTaskPlusOne" && r.Fields["taskId"] == "1");
        }

        /// <summary>Job 12: after the sign-in its daily task can be claimed: diamonds and active points.</summary>
        [Fact]
        public void DailyTask_ClaimTheSignInTask_PaysDiamondsAndActivePoints()
        {
            StartAsGuest();
            Run("tap SignBtn", "wait 0.5", "tap BtnClaim", "wait 0.5");
            Run("tap TaskBtn", "wait 0.5");
            Assert.Equal("每日签到", TextOf("TextName"));
            Assert.Equal("进度1/1", TextOf("TextProgress"));

            Run("tap BtnAction", "wait 2.5");
            Assert.Equal("恭喜获得50钻石和10活跃值", TextOf("awardText"));
            Run("tap DiamondsAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");

            var claim = Request("/task/receiveDailyTaskAward").Fields;
            Assert.Equal(("1", "0"), (claim["taskId"], claim["isMultiple"]));
            Assert.False(Shows("DiamondsAwardDialog(Clone)"));
            Assert.Equal(50, Diamonds());
            Assert.Equal("10", TextOf("txtTodayActive"));
        }

        /// <summary>Five tasks done and claimed earlier today: 50 active points.</summary>
        private void StartWithFiftyActivePoints()
        {
            StartAsGuest();
            foreach (int id in new[] { 1, 6, 7, 11, 5, 5 }) ApiRepository.Instance.SendDailyTaskAction(id);
            Run("wait 0.1");
            foreach (int id in new[] { 1, 6, 7, 11, 5 }) ApiRepository.Instance.ClaimDailyTaskReward(id, 0, d => { }, (c, m) => { });
            Run("wait 0.1");
        }

        /// <summary>Job 12: with 50 active points the small chest pays an hour of income in coins, doubled by the ad.</summary>
        [Fact]
        public void DailyTask_ActiveChestAt50Points_PaysCoins()
        {
            StartWithFiftyActivePoints();
            Run("tap TaskBtn", "wait 0.5");
            Assert.Equal("50", TextOf("txtTodayActive"));

            Run("tap DailyTask.Show50ActiveBoxRewardDialog");
            Assert.Equal("恭喜获得3.60K鱼币", TextOf("awardText"));
            double coins = ShownCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();
            Run("tap CoinsAwardDialog.OnDoubleAwardBtnClickEvent", "wait 0.5");

            var claim = Request("/task/receiveActiveAward").Fields;
            Assert.Equal(("1", "3600", "1"), (claim["type"], claim["amount"], claim["isMultiple"]));
            Assert.Equal(coins + 7200, CoinsLessProduction(produced));
            Assert.False(Shows("CoinsAwardDialog(Clone)"));
        }

        /// <summary>Job 12: the task dialog closed under the open chest dialog: its claim shows a network error and sends
        /// nothing; the chest is still there when the task dialog opens again.</summary>
        [Fact]
        public void DailyTask_ChestClaimAfterTheTaskDialogClosed_ShowsANetError()
        {
            StartWithFiftyActivePoints();
            Run("tap TaskBtn", "wait 0.5", "tap DailyTask.Show50ActiveBoxRewardDialog");

            Run("tap TaskDialog.OnCloseBtnClickEvent", "tap CoinsAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");

            Assert.True(Toasted(NetError));
            Assert.False(ServerSaw("/task/receiveActiveAward"));
            Run("tap CoinsAwardDialog.OnCloseBtnClickEvent", "tap TaskBtn", "wait 0.5",
                "tap DailyTask.Show50ActiveBoxRewardDialog", "tap CoinsAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");
            Assert.Equal("1", Request("/task/receiveActiveAward").Fields["type"]);
        }

        /// <summary>Job 13: reaching level 5 completes the first game task; its diamonds reach the main page.</summary>
        [Fact]
        public void GameTask_Level5Reached_PaysDiamonds()
        {
            StartAsGuest();
            ComeBack(4, 4, 4);
            Run("drag Fish2 Fish1", "wait 2", "tap UnLockNewFishAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");
            Run("tap TaskBtn", "wait 0.5", "tap BtnGameTask", "wait 0.5");
            Assert.Equal("合成5级鱼", TextOf("TextName"));
            Assert.Equal("进度5/5", TextOf("TextProgress"));
            int diamonds = Diamonds();

            Run("tap BtnAction", "wait 2.5");
            Assert.Equal("恭喜获得100钻石", TextOf("awardText"));
            Run("tap DiamondsAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");

            var claim = Request("/user/gameTask/gameTaskAwards").Fields;
            Assert.Equal(("1", "0"), (claim["taskId"], claim["isMultiple"]));
            Assert.Equal(diamonds + 100, Diamonds());
            Assert.Equal("合成10级鱼", TextOf("TextName"));
        }

        /// <summary>Job 16: after a minute online the button says "领红包"; the dialog, open while the countdown
        /// ends, claims the first reward.</summary>
        [Fact]
        public void OnlineReward_AfterAMinute_ClaimsTheFirstDiamonds()
        {
            StartAsGuest();
            Assert.Null(TextOf("OnlineRewardStateText"));
            Run("tap OnlineBtn", "wait 0.5");
            Server.Advance(TimeSpan.FromMinutes(1));
            Run("wait 60");
            Assert.Equal("领红包", TextOf("OnlineRewardStateText"));
            Assert.Equal("立即领取", TextOf("txtTime"));
            Run("tap OnlineOKBtn");
            Assert.Equal("恭喜获得50钻石", TextOf("awardText"));
            Run("wait 2", "tap DiamondsAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");

            var claim = Request("/award/receiveAwards").Fields;
            Assert.Equal(("1", "False"), (claim["onlineRewardsId"], claim["isMultiple"]));
            Assert.Equal(50, Diamonds());
            Assert.Equal("", TextOf("OnlineRewardStateText") ?? "");
        }

        /// <summary>Job 22: one investment runs at a time; when it has run its time it pays its coins.</summary>
        [Fact]
        public void Investment_OneAtATime_ThenClaimPaysTheCoins()
        {
            StartAsGuest();
            Run("tap InvestmentBtn", "wait 0.5");
            Assert.Equal("小鱼投资", TextOf("TextName"));
            Assert.Equal("1.20K", TextOf("TextAmount"));

            Run("tap BtnInvestmentGo", "wait 0.5");
            Assert.Equal("1", Request("/user/invest/join").Fields["investId"]);
            Assert.Equal("10:00", TextOf("TextCountDown"));

            Run("tap BtnInvestmentGo", "wait 0.5");
            Assert.True(Toasted("同一时间只能参与一项投资"));
            Assert.Single(Server.Requests, r => r.Path == "/user/invest/join");

            Server.Advance(TimeSpan.FromMinutes(10));
            Run("tap InvestmentDialogUIForm.CloseDialog", "wait 1", "tap InvestmentBtn", "wait 0.5");
            double coins = ShownCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();
            Run("tap BtnInvestmentClaim", "wait 0.5");

            Assert.Equal("1", Request("/user/invest/award").Fields["investId"]);
            Assert.Equal(coins + 1200, CoinsLessProduction(produced));
            Assert.False(Shows("BtnInvestmentClaim"));
        }

        /// <summary>Job 23: from level 6 an ad adds a love star: +10% income for 6 minutes; a second star makes it
        /// +15%.</summary>
        [Fact]
        public void LoveStars_AnAdAddsAStar_AndRaisesTheIncome()
        {
            StartAsGuest();
            ComeBack(6, 1);
            Assert.Equal("1/秒", TextOf("CurrentCoinSecText"));

            Run("tap LoveStarsBtn", "tap LoveStarDialogUIForm.OnOKBtnClickEvent", "wait 5.5");

            Assert.Equal("x1", TextOf("txtLoveAmount"));
            Assert.Equal("+10%", TextOf("loveStarsBuffText"));
            Assert.Equal("加成持续时间 05:55", TextOf("txtTime"));
            Assert.Equal("1.1/秒", TextOf("CurrentCoinSecText"));
            Assert.Equal(1, PlayerPrefsUtils.GetLoveStarsCount());

            Run("tap LoveStarDialogUIForm.OnOKBtnClickEvent", "wait 1");
            Assert.Equal("+15%", TextOf("loveStarsBuffText"));
            Assert.Equal("+15%", TextOf("txtLoveBuffPercent"));
        }

        /// <summary>Job 24: from level 3 an ad speeds the pool up for 3 minutes (income shown ×1.5), then it ends.</summary>
        [Fact]
        public void Accelerate_AfterTheAd_LastsThreeMinutes()
        {
            StartAsGuest();
            ComeBack(3, 1);
            Run("tap AccelerateBtn");
            Assert.True(Shows("AccelerateDialog"));

            Run("tap AccelerateOKBtn", "wait 0.5");
            Assert.True(Toasted("开始加速"));
            Run("wait 5");

            Assert.False(Shows("AccelerateDialog"));
            Assert.Equal("175s", TextOf("accelerateBuffText"));
            Assert.Equal("1.5/秒", TextOf("CurrentCoinSecText"));

            Run("wait 182");
            Assert.Null(TextOf("accelerateBuffText"));
            Assert.Equal("1/秒", TextOf("CurrentCoinSecText"));
        }

        /// <summary>Job 25: from level 4 an ad starts auto-combine: same-level pairs merge by themselves.</summary>
        [Fact]
        public void AutoCombine_AfterTheAd_MergesPairsByItself()
        {
            StartAsGuest();
            ComeBack(4, 1, 1, 2, 3);
            Run("tap AutoCombineBtn", "tap AutoCombineOKBtn", "wait 0.5");
            Assert.True(Toasted("开始自动合成"));

            Run("wait 8");

            Assert.Equal(new[] { "Lv.4" }, PoolLevels());
            Assert.Equal(3, Server.Requests.Count(r => r.Path == "/task/dailyTaskPlusOne" && r.Fields["taskId"] == "4"));
        }

        /// <summary>Job 17: a merge leaves a bubble; tapping it offers coins (income × 120) or diamonds, as the
        /// server's odds say, claimed here once.</summary>
        [Theory]
        [InlineData(0f, "CoinsAwardDialog", "鱼币", 120, false)]
        [InlineData(1f, "DiamondsAwardDialog", "钻石", 0, true)]
        public void Bubble_AfterAMerge_PaysCoinsOrDiamonds(float diamondOdds, string dialog, string unit, int coinSeconds, bool diamonds)
        {
            StartAsGuest();
            ComeBack(6, 1, 1);
            AppConst.fishBubbleDiamondPossibility = diamondOdds;
            Run("drag Fish2 Fish1", "wait 0.5");
            Assert.True(ServerSaw("/user/synthesisCount"));
            string award = TextOf("txtAward").Substring(1);

            Run("tap DiamondsBubble.OnDiamondsBubbleClickEvent", "wait 2");
            double coins = PlayerPrefsUtils.GetTotalCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();
            Assert.Equal("恭喜获得" + award + unit, TextOf("awardText"));
            Run("tap " + dialog + ".OnOneAwardBtnClickEvent", "wait 0.5");

            Assert.Equal(coins + PlayerPrefsUtils.GetFishIncomeSec() * coinSeconds, CoinsLessProduction(produced), 6);
            Assert.Equal(diamonds ? int.Parse(award) : 0, Diamonds());
            Assert.False(Shows("DiamondsBubble(Clone)"));
        }

        /// <summary>Job 18: from level 4 the fly box crosses the pool every 90 s; after its ad it pays fish or coins,
        /// even odds.</summary>
        [Theory]
        [InlineData(FlyBoxFishSeed, 2, 0)]
        [InlineData(FlyBoxCoinsSeed, 0, 120)]
        public void FlyBox_TappedAndDoubled_PaysFishOrCoins(int seed, int fish, int coinSeconds)
        {
            StartAsGuest();
            ComeBack(4, 1);
            Run("wait 91");
            Assert.True(Shows("FlyBox"));

            UnityEngine.Random.InitState(seed);
            Run("tap FlyBox");
            double coins = PlayerPrefsUtils.GetTotalCoins(), produced = PlayerPrefsUtils.GetIncomeCoinsPeriod();
            Run("tap FlyBoxAwardDialog.OnDoubleAwardBtnClickEvent", "wait 0.5");

            Assert.False(Shows("FlyBoxAwardDialog(Clone)"));
            Assert.Equal(1 + fish, PoolLevels().Count);
            Assert.Equal(coins + PlayerPrefsUtils.GetFishIncomeSec() * coinSeconds, CoinsLessProduction(produced), 6);
            Assert.Contains(Server.Requests, r => r.Path == "/task/dailyTaskPlusOne" && r.Fields["taskId"] == "5");
        }

        /// <summary>Job 19: from level 5 a chest appears on a free pit every 2 minutes; after its ad it pays 4 fish or,
        /// as the server's odds say, 300 diamonds.</summary>
        [Theory]
        [InlineData(0f, 4, 0)]
        [InlineData(1f, 0, 300)]
        public void PitBox_AfterTwoMinutes_PaysFishOrDiamonds(float diamondOdds, int fish, int diamonds)
        {
            StartAsGuest();
            ComeBack(5, 1);
            AppConst.pitBoxDiamondPossibility = diamondOdds;
            Run("wait 121");
            Assert.True(Shows("BoxAward"));

            Run("tap BoxAward");
            Assert.Equal("恭喜获得4条鱼或300钻石奖励", TextOf("awardText"));
            Run("tap PitBoxAwardDialog.OnDoubleAwardBtnClickEvent", "wait 0.5");

            Assert.False(Shows("PitBoxAwardDialog(Clone)"));
            Assert.False(Shows("BoxAward"));
            Assert.Equal(1 + fish, PoolLevels().Count);
            Assert.Equal(diamonds, Diamonds());
        }

        /// <summary>Job 21: reaching level 2 offers the new player 5000 diamonds.</summary>
        [Fact]
        public void NewUserAward_AtLevel2_Pays5000Diamonds()
        {
            StartAsGuest();
            Run("tap FastAddBtn", "drag Fish1 Fish2", "wait 2", "tap UnLockNewFishAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");
            Assert.True(Shows("NewUserAwardDialog"));
            int diamonds = Diamonds();

            Run("tap NewUserAwardBtn", "wait 0.5");

            var claim = Request("/award/addAwardRecordExternal").Fields;
            Assert.Equal(("26", "5000"), (claim["type"], claim["diamond"]));
            Assert.Equal(diamonds + 5000, Diamonds());
            Assert.False(Shows("NewUserAwardDialog"));
        }

        /// <summary>Job 15: the wheel spins after an ad, stops on the server's prize and cools down; a prize of
        /// fragments, coins or diamonds shows on the result panel ("谢谢参与" only toasts).</summary>
        [Fact]
        public void LuckDrawWheel_SpinsAfterTheAd_AndShowsThePrize()
        {
            StartAsGuest();
            Run("tap LuckDrawPanBtn", "wait 0.5");
            Assert.Equal("当前已有0/10个碎片", TextOf("txtFragmentCount"));

            // Spins until a prize with a panel; each later spin after the cooldown, on the page opened again.
            for (int spin = 0; spin < 5 && !Shows("AwardDialog"); spin++)
            {
                if (spin > 0)
                {
                    Server.Advance(TimeSpan.FromMinutes(5));
                    Run("tap LuckDrawPanPageUIForm.OnCloseBtnClickEvent", "tap LuckDrawPanBtn", "wait 0.5");
                    Assert.True(Shows("btnStartLuckDraw"));
                }
                Run("tap LuckDrawPanPageUIForm.StartLuckDrawBtnClickEvent", "wait 8");
                Assert.True(Shows("luckDrawCountDownPanel"));
                Assert.False(Shows("btnStartLuckDraw"));
            }

            Assert.True(Shows("AwardDialog"));
            Assert.True(ServerSaw("/action/record"));
            Assert.NotNull(TextOf("TxtAward"));
        }

        // ---------- the branches they rest on ----------

        /// <summary>Feature locks: below its level a button is locked and does nothing; at its level it opens.</summary>
        [Theory]
        [InlineData("AccelerateBtn", "imgAccelerateLock", "AccelerateDialog", 3)]
        [InlineData("AutoCombineBtn", "imgAutoLock", "AutoCombineDialog", 4)]
        [InlineData("LoveStarsBtn", "imgLoveLock", "LoveStarDialog", 6)]
        [InlineData("LuckDrawBtn", "imgLuckDrawLock", "LuckDrawPageUIForm(Clone)", 8)]
        public void Level_UnlocksItsFeature(string button, string lockImage, string opens, int level)
        {
            StartAsGuest();
            ComeBack(level - 1);
            Assert.True(Shows(lockImage));
            Run("tap " + button);
            Assert.False(Shows(opens));

            ComeBack(level);
            Assert.False(Shows(lockImage));
            Run("tap " + button);
            Assert.True(Shows(opens));
        }

        /// <summary>The server's refusals of a diamond buy each have their toast, and no fish is added.</summary>
        [Theory]
        [InlineData(71, "鱼币不足")]
        [InlineData(72, "钻石不足")]
        [InlineData(73, "今日购买次数已用完")]
        public void FishStore_DiamondBuyRefused_ToastsWhy(int code, string toast)
        {
            StartAsGuest();
            ComeBack(6, 1);
            Run("tap FishStoreBtn");
            Server.FailNext("/user/syntheticFishLevel/buyingFish", code, toast);

            Run("tap BtnBuyWithDiamond", "wait 0.5");

            Assert.True(Toasted(toast));
            Assert.Equal(new[] { "Lv.1" }, PoolLevels());
        }

        /// <summary>An ad closed before its end gives no double reward; the dialog stays and its buttons work again.</summary>
        [Fact]
        public void AwardDialog_AdClosedEarly_NoClaimAndTheSingleClaimStillWorks()
        {
            StartAsGuest();
            Run("tap SignBtn", "wait 0.5", "tap BtnClaim", "wait 0.5", "tap TaskBtn", "wait 0.5", "tap BtnAction", "wait 2.5");

            Run("tap DiamondsAwardDialog.OnDoubleAwardBtnClickEvent");
            CloseTheAdEarly();
            Run("wait 0.5");

            Assert.False(ServerSaw("/task/receiveDailyTaskAward"));
            Assert.True(Shows("DiamondsAwardDialog(Clone)"));

            Run("tap DiamondsAwardDialog.OnOneAwardBtnClickEvent", "wait 0.5");
            Assert.Equal("0", Request("/task/receiveDailyTaskAward").Fields["isMultiple"]);
            Assert.Equal(50, Diamonds());
        }

        /// <summary>The wheel's spin refused: code 82 is the cooldown, anything else a network error; the button works
        /// again.</summary>
        [Theory]
        [InlineData(82, "抽奖时间冷却中")]
        [InlineData(2, NetError)]
        public void LuckDrawWheel_SpinRefused_ToastsWhy(int code, string toast)
        {
            StartAsGuest();
            Run("tap LuckDrawPanBtn", "wait 0.5");
            Server.FailNext("/award/lucky/nineCaseLuckyDraw", code, "refused");

            Run("tap LuckDrawPanPageUIForm.StartLuckDrawBtnClickEvent", "wait 0.5");

            Assert.True(Toasted(toast));
            Assert.False(Shows("AwardDialog"));
            Run("tap LuckDrawPanPageUIForm.StartLuckDrawBtnClickEvent", "wait 8");
            Assert.Equal(2, Server.Requests.Count(r => r.Path == "/award/lucky/nineCaseLuckyDraw"));
        }
    }
}
