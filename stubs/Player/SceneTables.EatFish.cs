// Stand-in for the Unity scene Scenes/EatFishScene (the eat-fish mini game): its root objects, their scripts and wiring.
using FishGame.UI.Page;
using Scenes;
using Scenes.Constant;
using Scenes.Data;
using Scenes.Fish;
using Scenes.Map;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class SceneTables
    {
        /// <summary>The mini game: the manager with its prefabs and panels, the player fish, the map, the joystick,
        /// and under "Canvas" the labels, the start dialog, the quit and rank buttons, the rank page and the loading
        /// page back to the main scene.</summary>
        private static void EatFishScene()
        {
            // The 2D camera looks at the map from in front of it, its view 2 × orthographicSize high.
            MainCamera().transform.position = new Vector3(0, 0, -10);

            var map = Engine.SceneObject("Map").AddComponent<MapManager>();
            map.mapData = Resources.Load<MapData>("EatFishGame/Data/MapData");

            var player = Engine.SceneObject("PlayerFish");
            player.tag = TagConst.playerTag;
            player.AddComponent<SpriteRenderer>();
            var body = player.AddComponent<CircleCollider2D>();
            body.isTrigger = true;
            body.radius = 1f;

            var manager = Engine.SceneObject("EatFishGameManager").AddComponent<EatFishGameManager>();
            manager.playerObj = player.AddComponent<PlayerInfo>();
            manager.foodPanel = Engine.SceneObject("FoodPanel", map.transform).transform;
            manager.foodPanel2 = Engine.SceneObject("FoodPanel2", map.transform).transform;
            manager.foodPanel3 = Engine.SceneObject("FoodPanel3", map.transform).transform;
            manager.enemyPanel = Engine.SceneObject("EnemyPanel", map.transform).transform;
            manager.awardPanel = Engine.SceneObject("AwardPanel", map.transform).transform;

            var food = EatFishPrefab("EatFishGame/Prefabs/FoodFish", TagConst.foodFishTag, 1f);
            food.GetComponent<FoodFish>().foodFishData = Resources.Load<FoodFishData>("EatFishGame/Data/FoodFishData");
            manager.foodFishObj = food;
            var enemy = EatFishPrefab("EatFishGame/Prefabs/EnemyFish", TagConst.enemyFishTag, 1f);
            enemy.GetComponent<EnemyFish>().enemyData = Resources.Load<EnemyData>("EatFishGame/Data/EnemyData");
            manager.enemyFishObj = enemy;
            manager.awardCoinsObj = EatFishPrefab("EatFishGame/Prefabs/AwardCoins", TagConst.eatFishAwardCoin, 0.5f);
            manager.awardDiamondsObj = EatFishPrefab("EatFishGame/Prefabs/AwardDiamond", TagConst.eatFishAwardDiamond, 0.5f);

            var canvas = Obj<Canvas>("Canvas").gameObject;
            manager.txtLevel = Obj<Text>("TxtLevel", canvas);
            manager.txtLevel.transform.position = new Vector3(540, 1800, 0);
            manager.txtEngine = Obj<Text>("TxtEngine", canvas);
            manager.txtEngine.transform.position = new Vector3(900, 1800, 0);

            // PlayerInfo reads its direction: drag it from its place in the lower screen toward a label above it or
            // a button below it (screen pixels; the joystick only gives a direction).
            var joystick = Obj<VirtualJoyStickManager>("Joystick", canvas);
            joystick.transform.position = new Vector3(540, 600, 0);
            joystick.maxDragDis = 100;

            Btn("QuitBtn", canvas, manager.OnQuiteBtnClickEvent).transform.position = new Vector3(200, 100, 0);
            Btn("RankBtn", canvas, manager.OnRankBtnClickEvent).transform.position = new Vector3(880, 100, 0);
            var rank = Obj<UI_Rank>("Rank", canvas, false);
            // The medals of the first three rows.
            rank.rankImage = new[] { new Sprite { name = "rank1" }, new Sprite { name = "rank2" }, new Sprite { name = "rank3" } };
            manager.rankObj = rank.gameObject;

            manager.startDialog = Obj("StartDialog", canvas);
            manager.startGameBtn = Btn("StartGameBtn", manager.startDialog, manager.OnStartGameBtnClickEvent).gameObject;
            manager.startGameBtnWithAd = Btn("StartGameBtnWithAd", manager.startDialog, manager.OnStartGameWithAdBtnClickEvent).gameObject;

            var loading = Obj<LoadingPageBackToMainUIForm>("LoadingBackToMain", canvas, false);
            loading.mainBg = Obj<Image>("Bg", loading.gameObject);
            loading.progressBar = Obj<Image>("ProgressBar", loading.gameObject);
            loading.progressBar.fillAmount = 0;
            loading.HttpErrorDialog = Obj("HttpErrorDialog", loading.gameObject, false);
            Btn("RetryBtn", loading.HttpErrorDialog, loading.RequestMainPageInfo);
            manager.loading = loading.gameObject;
        }

        /// <summary>A prefab of the map (its script named by the file name) with its tag, sprite and trigger circle;
        /// set up once, as the asset stays loaded across scene loads.</summary>
        private static GameObject EatFishPrefab(string path, string tag, float radius)
        {
            var prefab = Resources.Load<GameObject>(path);
            if (!prefab.TryGetComponent(out SpriteRenderer _))
            {
                prefab.tag = tag;
                prefab.AddComponent<SpriteRenderer>();
                var collider = prefab.AddComponent<CircleCollider2D>();
                collider.isTrigger = true;
                collider.radius = radius;
            }
            return prefab;
        }
    }
}
