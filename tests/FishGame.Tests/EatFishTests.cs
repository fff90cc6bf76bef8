using System;
using System.Linq;
using DefaultNamespace.EatFishGame.Award;
using Scenes;
using Scenes.Data;
using Scenes.Map;
using UnityEngine;
using Xunit;

namespace FishGame.Tests
{
    /// <summary>
    /// The eat-fish mini game (issue 8), entered from the main page by a player whose fish reached level 5: a round
    /// started with energy or an ad, the joystick, eating, being eaten, the map's awards and their claim, the rank
    /// list and the way back. The camera stays at the map's centre, so the joystick is pushed toward the screen's
    /// objects (the level label above it, the energy label up right, the quit and rank buttons down left and down
    /// right) the way the fish should swim.
    /// </summary>
    public class EatFishTests : PlayerTest
    {
        private static readonly string[] JoystickAims = { "TxtLevel", "TxtEngine", "QuitBtn", "RankBtn" };

        /// <summary>A returning player whose fish reached level 5 taps the mini game on the main page.</summary>
        private void EnterEatFishGame()
        {
            PlayerPrefs.SetInt("maxUnLockFishLevel", 5);
            StartAsGuest();
            Run("tap EatFishGameBtn", "wait 1");
            Assert.Equal("Scenes/EatFishScene", Game.Scene);
        }

        private static Vector3 PlayerFish
        {
            get { return GameObject.Find("PlayerFish").transform.position; }
        }

        private static MapData Map
        {
            get { return MapManager.Instance.mapData; }
        }

        private bool Shows(string line)
        {
            return Screen.Split('\n').Any(l => l.Trim() == line);
        }

        /// <summary>How many objects whose names begin with child the screen shows right under parent.</summary>
        private int ShownUnder(string parent, string child)
        {
            var lines = Screen.Split('\n');
            int at = Array.FindIndex(lines, l => l.Trim() == parent);
            int depth = lines[at].Length - lines[at].TrimStart().Length, n = 0;
            for (int i = at + 1; i < lines.Length && lines[i].Length - lines[i].TrimStart().Length > depth; i++)
            {
                if (lines[i].Length - lines[i].TrimStart().Length == depth + 2 && lines[i].Trim().StartsWith(child)) n++;
            }
            return n;
        }

        private void WaitUntil(Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds && !done(); t += 0.5f) Run("wait 0.5");
            Assert.True(done(), "not within " + seconds + " s");
        }

        /// <summary>One push of the joystick toward the screen object that points most nearly at the world point.</summary>
        private void SwimToward(Vector3 point)
        {
            Vector3 joystick = GameObject.Find("Joystick").transform.position;
            Vector2 want = ((Vector2)(point - PlayerFish)).normalized;
            string aim = JoystickAims.OrderByDescending(n =>
            {
                Vector2 push = ((Vector2)(GameObject.Find(n).transform.position - joystick)).normalized;
                return push.x * want.x + push.y * want.y;
            }).First();
            Run("drag Joystick " + aim);
        }

        /// <summary>Down right, far from the enemies' corner: there the food the game brings back into view lands on
        /// the player's fish.</summary>
        private void SwimIntoTheBottomRightCorner()
        {
            for (int i = 0; i < 80 && (PlayerFish.x < Map.panelXMax || PlayerFish.y > -Map.panelYMax); i++)
            {
                Run("drag Joystick RankBtn");
            }
        }

        [Fact]
        public void StartWithEnergy_SpendsOneAndLaysOutTheRound()
        {
            EnterEatFishGame();
            Assert.True(Shows("TxtEngine: 3/3"));
            Assert.False(Shows("StartGameBtnWithAd (button)"));

            Run("tap StartGameBtn", "wait 0.1");

            Assert.True(ServerSaw("/user/deductionGame"));
            Assert.Contains(Server.Requests, r => r.Path.EndsWith("/task/dailyTaskPlusOne") && r.Fields["taskId"] == "11");
            Assert.False(Shows("StartDialog"));
            Assert.True(Shows("TxtEngine: 2/3"));
            Assert.True(Shows("TxtLevel: Lv.3"));
            Assert.True(Shows("PlayerFish"));
            Assert.Equal(4, ShownUnder("FoodPanel", "FoodFish(Clone)"));
            Assert.Equal(4, ShownUnder("FoodPanel2", "FoodFish(Clone)"));
            Assert.Equal(2, ShownUnder("EnemyPanel", "EnemyFish(Clone)"));
        }

        [Fact]
        public void OutOfEnergy_AnAdStartsTheRound()
        {
            EnterEatFishGame();
            for (int round = 0; round < 3; round++)
            {
                Run("tap StartGameBtn");
                WaitUntil(() => Shows("GameRebornDialog(Clone)"), 60);
                Run("tap GameRebornDialog.OnCloseBtnClickEvent", "tap GameEndAwardDialog.OnCloseBtnClickEvent");
            }
            Assert.False(Shows("StartGameBtn (button)"));
            Assert.True(Shows("StartGameBtnWithAd (button)"));

            Run("tap StartGameBtnWithAd", "wait 0.1");

            Assert.Contains(Server.Requests, r => r.Path.EndsWith("/user/deductionGameAas") && r.Fields["flag"] == "false");
            Assert.Equal(3, Server.Requests.Count(r => r.Path.EndsWith("/user/deductionGame")));
            Assert.False(Shows("StartDialog"));
            Assert.True(Shows("PlayerFish"));
            Assert.Equal(2, ShownUnder("EnemyPanel", "EnemyFish(Clone)"));
        }

        [Fact]
        public void OutOfEnergy_OnTheMainPage_TheEnergyDialogsAdRefillsIt()
        {
            EnterEatFishGame();
            for (int round = 0; round < 3; round++)
            {
                Run("tap StartGameBtn");
                WaitUntil(() => Shows("GameRebornDialog(Clone)"), 60);
                Run("tap GameRebornDialog.OnCloseBtnClickEvent", "tap GameEndAwardDialog.OnCloseBtnClickEvent");
            }
            Run("tap QuitBtn", "wait 5", "tap EatFishGameBtn");
            Assert.Equal("Scenes/MainScene", Game.Scene);
            Assert.True(Shows("txtEngine: 当前体力值0/3"));

            Run("tap BtnOk", "wait 0.5");

            Assert.True(ServerSaw("/user/deductionGameAas"));
            Assert.False(Shows("EatFishGameEngineDialog(Clone)"));
            Run("tap EatFishGameBtn", "wait 1");
            Assert.Equal("Scenes/EatFishScene", Game.Scene);
        }

        [Fact]
        public void Joystick_MovesTheFishUntilTheMapsEdge()
        {
            EnterEatFishGame();
            Run("tap StartGameBtn");

            Run("drag Joystick TxtLevel");
            Assert.Equal(0f, PlayerFish.x, 3);
            Assert.InRange(PlayerFish.y, 0.5f, 0.7f);

            SwimIntoTheBottomRightCorner();
            Run("drag Joystick RankBtn");

            Assert.Equal(new Vector2(Map.panelXMax, -Map.panelYMax), (Vector2)PlayerFish);
        }

        /// <summary>Food fish turn as they swim and move the way they face (their local left).</summary>
        [Fact]
        public void FoodFish_SwimTheWayTheyFace()
        {
            EnterEatFishGame();
            Run("tap StartGameBtn", "wait 3");
            var fish = UnityEngine.Object.FindObjectsOfType<Scenes.Fish.FoodFish>().Where(f => f.transform.parent != null).ToArray();
            var before = fish.Select(f => f.transform.position).ToArray();

            Run("wait 0.02");

            int turned = 0;
            for (int i = 0; i < fish.Length; i++)
            {
                Vector2 moved = fish[i].transform.position - before[i], facing = -fish[i].transform.right;
                // Left out: a fish brought back into view, or one the map's edge stopped and turned about.
                Vector3 now = fish[i].transform.position;
                if (moved.magnitude > 0.5f || Mathf.Abs(now.x) >= Map.panelXMax || Mathf.Abs(now.y) >= Map.panelYMax) continue;
                if (Mathf.Abs(facing.y) > 0.1f) turned++;
                Vector2 way = moved.normalized;
                Assert.True(way.x * facing.x + way.y * facing.y > 0.999f, "moves " + moved.x + "," + moved.y + ", faces " + facing.x + "," + facing.y);
            }
            Assert.True(turned > 0);
        }

        [Fact]
        public void EatingSmallerFish_LevelsUpWithNewFoodEnemiesAndAwards()
        {
            EnterEatFishGame();
            Run("tap StartGameBtn");

            SwimIntoTheBottomRightCorner();
            WaitUntil(() => Shows("TxtLevel: Lv.4"), 20);

            // Enemies of levels 4 and 5, then 5, 6 and 6; the one at the player's level became food.
            Assert.Equal(4, ShownUnder("EnemyPanel", "EnemyFish(Clone)"));
            Assert.Equal(1, ShownUnder("FoodPanel3", "FoodFish(Clone)"));
            Assert.Equal(4, ShownUnder("FoodPanel", "FoodFish(Clone)"));
            Assert.Equal(2, ShownUnder("AwardPanel", "AwardCoins(Clone)"));
            Assert.Equal(2, ShownUnder("AwardPanel", "AwardDiamond(Clone)"));
        }

        [Fact]
        public void BeingEaten_OffersOneRebornThenTheEnd()
        {
            EnterEatFishGame();
            Run("tap StartGameBtn");

            WaitUntil(() => Shows("GameRebornDialog(Clone)"), 60);
            Assert.False(Shows("PlayerFish"));

            Run("tap GameRebornDialog.OnOKBtnClickEvent");
            Assert.False(Shows("GameRebornDialog(Clone)"));
            Assert.Equal(Vector3.zero, PlayerFish);

            WaitUntil(() => !Shows("PlayerFish"), 60);
            Run("wait 0.1");
            Assert.False(Shows("GameRebornDialog(Clone)"));
            Assert.True(Shows("GameEndAwardDialog(Clone)"));
            Assert.True(Shows("txtLevel: Lv.3"));
            Assert.True(Shows("txtCoins: 0"));
            Assert.True(Shows("txtDiamonds: 0"));
        }

        [Theory]
        [InlineData("OnOKBtnClickEvent", 1)]
        [InlineData("OnDoubleAwardBtnClickEvent", 2)]
        public void AwardsPickedUp_AreClaimedAtTheEndOfTheRound(string button, int times)
        {
            EnterEatFishGame();
            Run("tap StartGameBtn");
            SwimIntoTheBottomRightCorner();
            WaitUntil(() => Shows("TxtLevel: Lv.4"), 20);

            // The level-up put a coin and a diamond in the camera's view, at the map's centre, where the fish is
            // reborn: swim there (an enemy may end the first life on the way) and pick them up.
            var inView = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
                .Where(a => (a is AwardCoins || a is AwardDiamond) && Camera.main.orthographicSize > Math.Abs(a.transform.position.y)).ToList();
            Assert.Equal(2, inView.Count);
            for (int i = 0; i < 200 && inView.Any(a => a); i++)
            {
                if (Shows("GameRebornDialog(Clone)")) Run("tap GameRebornDialog.OnOKBtnClickEvent");
                else SwimToward(inView.Where(a => a).OrderBy(a => Vector2.Distance(a.transform.position, PlayerFish)).First().transform.position);
            }
            Assert.DoesNotContain(inView, a => a);
            int coins = 2 - ShownUnder("AwardPanel", "AwardCoins(Clone)"), diamonds = 2 - ShownUnder("AwardPanel", "AwardDiamond(Clone)");

            WaitUntil(() => Shows("GameEndAwardDialog(Clone)") || Shows("GameRebornDialog(Clone)"), 60);
            if (Shows("GameRebornDialog(Clone)")) Run("tap GameRebornDialog.OnCloseBtnClickEvent");
            Assert.True(Shows("txtCoins: " + coins * 400));
            Assert.True(Shows("txtDiamonds: " + diamonds));

            double coinsBefore = CommonLibrary.Utils.PlayerPrefsUtils.GetTotalCoins();
            Run("tap GameEndAwardDialog." + button, "wait 0.5");

            Assert.Equal(coinsBefore + coins * 400 * times, CommonLibrary.Utils.PlayerPrefsUtils.GetTotalCoins());

            Assert.Contains(Server.Requests, r => r.Path.EndsWith("/award/addAwardRecordExternal") && r.Fields["type"] == "28"
                && r.Fields["coin"] == (coins * 400 * times).ToString() && r.Fields["diamond"] == (diamonds * times).ToString());
            Assert.False(Shows("GameEndAwardDialog(Clone)"));
            Assert.True(Shows("StartGameBtn (button)"));
        }

        [Fact]
        public void RankList_PagesThroughTheServersRanking()
        {
            EnterEatFishGame();

            Run("tap RankBtn");

            Assert.True(ServerSaw("/user/getRankUserList"));
            Assert.True(Shows("page_txt: 1/5"));
            Assert.Equal(10, ShownUnder("content", "UI_RankItem(Clone)"));
            Assert.True(Shows("Name_txt: 渔友900001"));
            Assert.True(Shows("Dis_txt: Lv.40"));

            Run("tap nextPage_btn");
            Assert.True(Shows("page_txt: 2/5"));
            Assert.True(Shows("Rank_txt: 11"));

            Run("tap close_btn");
            Assert.False(Shows("Rank"));
        }

        [Fact]
        public void Quit_BackToTheMainPageWithoutTheOfflineAward()
        {
            // The player was last away an hour ago: the main page started on its own would offer an offline award.
            PlayerPrefs.SetString("offlineTime", DateTime.Now.AddHours(-1).ToBinary().ToString());
            EnterEatFishGame();
            int pageInfos = Server.Requests.Count(r => r.Path.EndsWith("/user/synthesisFishFrontPageAggregation"));

            Run("tap QuitBtn", "wait 5");

            Assert.Equal("Scenes/MainScene", Game.Scene);
            Assert.True(Server.Requests.Count(r => r.Path.EndsWith("/user/synthesisFishFrontPageAggregation")) > pageInfos);
            Assert.True(Shows("MainPageUIForm"));
            Assert.False(Shows("OfflineAwardDialog(Clone)"));
        }

        /// <summary>
        /// Food meeting the player's fish (level 3, 14 experience to the next level): a smaller fish is eaten for
        /// 2^(level-1) experience, so seven of level 2 or fourteen of level 1 level it up; one of its own level is not
        /// eaten. (Group 3 food, as former enemies become, is not replaced when eaten; at level 4 the enemy of level
        /// 4 becomes one.)
        /// </summary>
        [Theory]
        [InlineData(2, 6, 0, "Lv.3")]
        [InlineData(2, 7, 1, "Lv.4")]
        [InlineData(3, 7, 7, "Lv.3")]
        public void FoodOnThePlayersFish_IsEatenIfSmallerAndLevelsItUpAtItsThreshold(int foodLevel, int count, int left, string level)
        {
            EnterEatFishGame();
            Run("tap StartGameBtn");

            for (int i = 0; i < count; i++) EatFishGameManager.Instance.AddFoodFishWithLevelRandomPos(foodLevel, 3, PlayerFish);
            Run("wait 0.02");

            Assert.True(Shows("TxtLevel: " + level));
            Assert.Equal(left, ShownUnder("FoodPanel3", "FoodFish(Clone)"));
        }

        /// <summary>The map's edge holds every fish; the fish the game swims (food, enemies) turn back from it, the
        /// player's keeps facing the joystick's way.</summary>
        [Theory]
        [InlineData(20f, 3f, false, 15f, 3f, 0f)]
        [InlineData(-2f, -30f, true, -2f, -26.5f, 180f)]
        [InlineData(-15f, 26.5f, true, -15f, 26.5f, 180f)]
        [InlineData(3f, 4f, true, 3f, 4f, 0f)]
        public void MapEdge_HoldsTheFishAndTurnsTheGamesOnesBack(float x, float y, bool turns, float heldX, float heldY, float facing)
        {
            var map = new GameObject("Map").AddComponent<MapManager>();
            map.mapData = Resources.Load<MapData>("EatFishGame/Data/MapData");
            var fish = new GameObject("Fish").transform;
            fish.position = new Vector3(x, y, 0);

            map.CheckMaxRange(fish, turns);

            Assert.Equal(new Vector3(heldX, heldY, 0), fish.position);
            Assert.Equal(facing, fish.rotation.eulerAngles.z, 3);
        }
    }
}
