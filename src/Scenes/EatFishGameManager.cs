/*
 * Runs one eat-the-fish round from the start dialog to the end reward. Start reads the stamina
 * (engine) count and the ad allowance from the server. The start buttons spend one of them, and
 * then ReStartGame clears every panel, resets GameManagerData and spawns the player, food and
 * enemy fish. Callbacks registered on the player in InitPlayer then drive the round. Each level-up
 * re-levels the food fish, spawns awards and stronger enemies and widens the camera, while death
 * pauses play and leads to the reborn or reward dialogs. Once isQuiteGame is set, neither dialog
 * is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Base;
using CarGame.Utils.Toast;
using CommonLibrary.Entity;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using CommonLibrary.Utils.CounterUtils;
using Constant;
using DefaultNamespace.EatFishGame.Award;
using DefaultNamespace.EatFishGame.UI.Dialog;
using DG.Tweening;
using EatFishGame.UI.Dialog;
using EatFishGame.Utils;
using FishGame.Utils;
using FishGame.Utils.Ad;
using Player;
using Scenes.Data;
using Scenes.Fish;
using Scenes.Map;
using Scenes.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Scenes
{
    public class EatFishGameManager : SingletonTemplate<EatFishGameManager>
    {
        [Header("玩家鱼")]
        public PlayerInfo playerObj;

        [Header("食物鱼预制体")]
        public GameObject foodFishObj;

        [Header("敌人鱼预制体")]
        public GameObject enemyFishObj;

        [Header("敌人鱼预制体-寻路者")]
        public GameObject enemyFishObjAgent;

        [Header("敌人鱼预制体-障碍物类型")]
        public GameObject enemyFishObjObstacle;

        [Header("低一级鱼的panel")]
        public Transform foodPanel;
        [Header("低二级鱼的panel")]
        public Transform foodPanel2;
        [Header("降级鱼的panel")]
        public Transform foodPanel3;

        [Header("敌人鱼的Panel")]
        public Transform enemyPanel;

        [Header("开始游戏弹窗")]
        public GameObject startDialog;

        [Header("开始游戏按钮-不看广告")]
        public GameObject startGameBtn;
        [Header("开始游戏按钮-看广告")]
        public GameObject startGameBtnWithAd;

        [Header("当前等级")]
        public UnityEngine.UI.Text txtLevel;

        [Header("当前体力")]
        public UnityEngine.UI.Text txtEngine;

        [Header("奖励的Panel")]
        public Transform awardPanel;

        [Header("生成的金币奖励")]
        public GameObject awardCoinsObj;

        [Header("生成的钻石奖励")]
        public GameObject awardDiamondsObj;

        [Header("排行榜页面")] public GameObject rankObj;

        /// <summary>
        /// Holds per-round state: the starting level, whether the single revive is still available,
        /// and the coins and diamonds collected. Reset runs at Start and at every restart, so each
        /// round begins at level 3 with a revive and no rewards.
        /// </summary>
        public class GameManagerData
        {
            public int initLevel { get; set; }

            public bool canReborn { get; set; }

            public int diamonds { get; set; }

            public double coins { get; set; }

            public void Reset()
            {
                initLevel = 3;
                canReborn = true;

                diamonds = 0;
                coins = 0;
            }
        }

        GameManagerData _gameManagerData;
        /// <summary>
        /// Set when the player dies and cleared on restart or revive; other code reads it through
        /// IsPauseGame.
        /// </summary>
        bool isPauseGame;
        /// <summary>
        /// Set only by the quit button. Once true, ShowGameRebornDialog and ShowGameEndAwardDialog
        /// return without showing anything.
        /// </summary>
        bool isQuiteGame;

        /// <summary>
        /// 游戏体力相关数据
        /// </summary>
        private EatGameEngineInfoEntity _eatGameEngineInfoEntity;

        public GameObject loading;

        public bool IsPauseGame()
        {
            return isPauseGame;
        }

        /// <summary>
        /// Local copies of the remaining stamina and ad-paid starts. These defaults apply until the
        /// engine info response overwrites them, and the start handlers decrement them between
        /// responses.
        /// </summary>
        private int engineCount = 3;
        private int watchAdCount = 5;
        private void UpdateEngineText()
        {
            // The maximum shown is fixed at 3, e.g. engineCount 2 shows "2/3".
            txtEngine.text = engineCount + "/3";
        }
        
        void Start()
        {
            // Plays or pauses the main camera's AudioSource according to the saved audio setting,
            // so the main camera must carry an AudioSource.
            if (PlayerPrefsUtils.GetAudioEnable())
            {
                Camera.main.gameObject.GetComponent<AudioSource>().Play();
            }
            else
            {
                Camera.main.gameObject.GetComponent<AudioSource>().Pause(); 
            }
            _gameManagerData = new GameManagerData();
            _gameManagerData.Reset();
            // 请求吃鱼游戏的相关配置数据
            RequestEatFishGameEngineInfo();
            // The dialog is shown before the response arrives, so its button first reflects the
            // default counts; the success callback calls UpdateStartBtnStatus again with the
            // server values.
            SetStartDialogVisible(true);
            txtLevel.text = "Lv." + _gameManagerData.initLevel;
        }

        /// <summary>
        /// 请求吃鱼游戏的相关配置数据
        /// </summary>
        private void RequestEatFishGameEngineInfo()
        {
            // Both callbacks hide the loading indicator. On failure the counts and the text keep
            // their current values.
            LoadingUtils.ShowLoading();
            ApiRepository.Instance.EatFishGameEngineInfo(
                data =>
                {
                    LoadingUtils.DismissLoading();
                    this._eatGameEngineInfoEntity = data;

                    // Stops a countdown started earlier by name, so a new response does not leave
                    // an older countdown writing txtEngine alongside a new one.
                    StopCoroutine("StartEatFishGameEngineCountDown");

                    engineCount = _eatGameEngineInfoEntity.count;
                    watchAdCount = _eatGameEngineInfoEntity.adsCount;
                    // With stamina left the text shows the count; with none and a positive ttl a
                    // countdown takes over the text. With count 0 and ttl 0 the text is left as it
                    // was.
                    if (data.count > 0)
                    {
                        txtEngine.text = data.count + "/3";
                    }
                    else
                    {
                        if (data.ttl > 0)
                        {
                            StartCoroutine("StartEatFishGameEngineCountDown", data.ttl);
                        }
                    }

                    UpdateStartBtnStatus();
                },
                (c, m) =>
                {
                    LoadingUtils.DismissLoading();
                }
            );
        }
        
        /// <summary>
        /// 获取下一次体力恢复的剩余时长
        /// </summary>
        /// <returns></returns>
        private IEnumerator StartEatFishGameEngineCountDown(int time)
        {
            // Ticks once per second and shows the remaining time as mm:ss, e.g. time 125 shows
            // "02:04" after the first second. At zero it shows "0" and asks the server again,
            // which either restores the count or starts a new countdown.
            int totalTime = time;
            while (totalTime > 0)
            {
                yield return new WaitForSeconds(1f);
                totalTime--;
                txtEngine.text = totalTime > 0 ? $"{totalTime / 60:D2}:{totalTime % 60:D2}" : totalTime.ToString();
            }
            RequestEatFishGameEngineInfo();
        }

        /// <summary>
        /// Order matters here. ClearData must run before spawning so the previous round's fish and
        /// awards are gone. InitPlayer must run before InitFoodFish and InitEnemyFish because both
        /// read the player's level.
        /// </summary>
        void ReStartGame()
        {
            // 日常任务埋点
            ApiRepository.Instance.SendDailyTaskAction(DailyTaskIdEnum.PLAY_LITTLE_GAME);
            // 游戏重启开始埋点
            CounterUtils.SendFeatureClickCounter(CounterUtils.FeatureClickSceneId.eat_fish_play_game);
            SetStartDialogVisible(false);
            _gameManagerData.Reset();
            txtLevel.text = "Lv." + _gameManagerData.initLevel;
            // Mirrors the server-side spend so the text updates at once. The guard keeps the count
            // from going below 0 when the round was paid for with an ad.
            if (engineCount > 0)
            {
                engineCount--;
                UpdateEngineText();
            }

            // Camera size follows the level, e.g. initLevel 3 gives 5.
            Camera.main.orthographicSize = ValueUtils.GetCameraScaleWithLevel(_gameManagerData.initLevel);
            ClearData();
            isPauseGame = false;
            InitPlayer(_gameManagerData.initLevel);
            InitFoodFish();
            InitEnemyFish();
        }

        /// <summary>
        /// Uses up the single revive and puts the player back at the origin with rotation 0. The
        /// positive y scale matches the orientation that MapManager.SetFishDirection gives a fish
        /// at rotation 0. Fish and awards already on the map are kept.
        /// </summary>
        void RebornAndContinueGame()
        {
            _gameManagerData.canReborn = false;
            playerObj.gameObject.SetActive(true);
            playerObj.transform.position = Vector3.zero;
            playerObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            var playerObjLocalScale = playerObj.transform.localScale;
            playerObjLocalScale = new Vector3(playerObjLocalScale.x,Math.Abs(playerObjLocalScale.y),playerObjLocalScale.z);
            playerObj.transform.localScale = playerObjLocalScale;
            isPauseGame = false;
        }

        /// <summary>
        /// Each loop reads the child count once and destroys child 0 that many times.
        /// DestroyImmediate detaches the child at once, so the next one moves to index 0 and the
        /// whole panel is emptied.
        /// </summary>
        void ClearData()
        {
            var foodCount = foodPanel.childCount;
            for (int i = 0; i < foodCount; i++)
            {
                DestroyImmediate(foodPanel.GetChild(0).gameObject);
            }

            var foodCount2 = foodPanel2.childCount;
            for (int i = 0; i < foodCount2; i++)
            {
                DestroyImmediate(foodPanel2.GetChild(0).gameObject);
            }

            var foodCount3 = foodPanel3.childCount;
            for (int i = 0; i < foodCount3; i++)
            {
                DestroyImmediate(foodPanel3.GetChild(0).gameObject);
            }

            var enemyCount = enemyPanel.childCount;
            for (int i = 0; i < enemyCount; i++)
            {
                DestroyImmediate(enemyPanel.GetChild(0).gameObject);
            }

            var awardCount = awardPanel.childCount;
            for (int i = 0; i < awardCount; i++)
            {
                DestroyImmediate(awardPanel.GetChild(0).gameObject);
            }
        }

        /// <summary>
        /// Resets the player's transform and level, then registers callbacks for death, level-up
        /// and collected coins and diamonds. Most of the round's spawning happens in the level-up
        /// callback.
        /// </summary>
        void InitPlayer(int initLevel)
        {
            playerObj.gameObject.SetActive(true);
            playerObj.transform.position = Vector3.zero;
            playerObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            playerObj.initWithLevel(initLevel);
            playerObj.AddGameDieAction(() =>
            {
                // On death the enemies are moved away from the centre, where a revived player
                // reappears, and the game is paused.
                ResetEnemyPos();
                isPauseGame = true;

                // The first death offers a revive. Later deaths go through the reborn ad scene,
                // and both of its callbacks open the reward dialog.
                if (_gameManagerData.canReborn)
                {
                    ShowGameRebornDialog();
                }
                else
                {
                    ADShowUtils
                        .Instance.ShowAD(AppConst.GetEatFishRebornADSceneID(), () =>
                        {
                            ShowGameEndAwardDialog();
                        }, () =>
                        {
                            ShowGameEndAwardDialog();
                        }, "");
                }
            });
            playerObj.AddGameLevelAction(() =>
            {
                // LevelUp is called before GetLevel, so level below is the new level.
                playerObj.LevelUp(() =>
                {
                });
                var level = playerObj.GetLevel();
                txtLevel.text = "Lv." + level;
                // At 50 nothing more is spawned. Below 50 the food, awards and enemies are rebuilt
                // around the new level.
                if (level >= 50)
                {
                    LogUtils.Log("恭喜满级");
                }
                else
                {
                    // 生成奖励
                    CreateAwardOnMap(level);

                    // foodPanel
                    for (var i = 0; i < foodPanel.childCount; i++)
                    {
                        var fish = foodPanel.GetChild(i).GetComponent<FoodFish>();
                        if (null == fish)
                        {
                            return;
                        }

                        // Re-levels each group-1 food fish to one level below the player, e.g. 5
                        // when the player reaches 6.
                        fish.InitWithLevel(level - 1, 1);
                    }

                    // foodPanel2
                    for (var i = 0; i < foodPanel2.childCount; i++)
                    {
                        var fish = foodPanel2.GetChild(i).GetComponent<FoodFish>();
                        if (null == fish)
                        {
                            return;
                        }

                        // Group-2 food fish become two levels below the player, e.g. 4 when the
                        // player reaches 6.
                        fish.InitWithLevel(level - 2, 2);
                    }

                    // foodPanel3
                    var count = foodPanel3.childCount;
                    // Group-3 fish come from demoted enemies, and those now two or more levels
                    // under the player are removed. The loop runs backwards because
                    // DestroyImmediate shifts later children down.
                    for (var i = count - 1; i >= 0; i--)
                    {
                        var fish = foodPanel3.GetChild(i).GetComponent<FoodFish>();
                        if (null != fish && fish.getLevel() <= level - 2)
                        {
                            DestroyImmediate(fish.gameObject);
                        }
                    }
                    
                    // Trims the enemies to the last two and raises them to 50. With fewer than two
                    // enemies, removeCount is 0 or less and nothing is removed.
                    if (level >= 49)
                    {
                        // 满级前两级随机生成
                        var removeCount = enemyPanel.childCount - 2;
                        for (var i = 0; i < removeCount; i++)
                        {
                            DestroyImmediate(enemyPanel.GetChild(0).gameObject);
                        }

                        // 剩余两条升到50级
                        var enemyCount = enemyPanel.childCount;
                        // Both remaining enemies are raised to 50, as InitEnemyFish also does when
                        // a round starts at level 49.
                        for (var i = 0; i < enemyCount; i++)
                        {
                            var enemyFish = enemyPanel.GetChild(i).GetComponent<EnemyFish>();
                            if (null != enemyFish)
                            {
                                enemyFish.LevelUpTo(50, () =>
                                {
                                });
                            }
                        }
                    }
                    else
                    {
                        // 随机生成敌人
                        AddEnemyFishWithLevel(level + 1, enemyFishObj);
                        // Together with the previous call, adds one enemy one level above the
                        // player and two enemies two levels above, e.g. 7, 8 and 8 when the player
                        // reaches 6.
                        AddEnemyFishWithLevel(level + 2, enemyFishObj);
                        AddEnemyFishWithLevel(level + 2, enemyFishObj);

                        // An enemy that was one level above before this level-up now equals the
                        // player's level. It is replaced by a group-3 food fish at its position,
                        // e.g. a level-6 enemy becomes level-6 food when the player reaches 6.
                        // Destroy is deferred to the end of the frame, so the child count and
                        // indices stay valid during the loop.
                        var enemyCount = enemyPanel.childCount;
                        for (var i = 0; i < enemyCount; i++)
                        {
                            var enemyFish = enemyPanel.GetChild(i).GetComponent<EnemyFish>();
                            if (null != enemyFish && enemyFish.GetLevel() == playerObj.GetLevel())
                            {
                                var bornPos = enemyFish.transform.position;
                                Destroy(enemyFish.gameObject);
                                // 与敌人同一等级食物鱼变为体型小一点的食物鱼(如果还存在）
                                AddFoodFishWithLevelRandomPos(level, 3, bornPos);
                            }
                        }
                    }
                }

                // The camera widens with level, e.g. level 10 gives 5 + 7 × 0.425 = 7.975.
                Camera.main.orthographicSize = ValueUtils.GetCameraScaleWithLevel(level);
            });
            // Rewards collected during the round accumulate here and are reported by
            // ShowGameEndAwardDialog.
            playerObj.AddAwardCoinsAction(amount =>
            {
                _gameManagerData.coins += amount;
            });
            playerObj.AddAwardDiamondsAction(amount =>
            {
                _gameManagerData.diamonds += amount;
            });
        }

        /// <summary>
        /// 在地图上生成奖励障碍物
        /// </summary>
        /// <param name="playerLevel"></param>
        void CreateAwardOnMap(int playerLevel)
        {
            // 地图上随机
            var mapCoinX = Random.Range(-MapManager.Instance.mapData.panelXMax + 1, MapManager.Instance.mapData.panelXMax - 1);
            // Places one coin and one diamond anywhere in the map, inset by 1 from each edge. It
            // then places one more of each inside the currently visible area, also inset by 1, so
            // at least one pair appears where the player can see it.
            var mapCoinY = Random.Range(-MapManager.Instance.mapData.panelYMax + 1, MapManager.Instance.mapData.panelYMax - 1);
            Vector3 mapCoinPos = new Vector3(mapCoinX, mapCoinY, 10);
            AddAwardCoinsWithLevel(playerLevel, mapCoinPos);

            var mapDiamondX = Random.Range(-MapManager.Instance.mapData.panelXMax + 1, MapManager.Instance.mapData.panelXMax - 1);
            var mapDiamondY = Random.Range(-MapManager.Instance.mapData.panelYMax + 1, MapManager.Instance.mapData.panelYMax - 1);
            Vector3 mapDiamondPos = new Vector3(mapDiamondX, mapDiamondY, 10);
            AddAwardDiamondWithLevel(playerLevel, mapDiamondPos);
            
            // 屏幕可见区域随机
            var cameraPos = Camera.main.transform.position;
            // Converts the screen's bottom-left and top-right corners to world coordinates to
            // bound the visible rectangle.
            var mainCameraMin = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, -cameraPos.z));
            var mainCameraMax = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, -cameraPos.z));
            var screenCoinX = Random.Range(mainCameraMin.x + 1, mainCameraMax.x - 1);
            var screenCoinY = Random.Range(mainCameraMin.y + 1, mainCameraMax.y - 1);
            Vector3 screenCoinPos = new Vector3(screenCoinX, screenCoinY, 10);
            AddAwardCoinsWithLevel(playerLevel, screenCoinPos);

            var screenDiamondX = Random.Range(mainCameraMin.x + 1, mainCameraMax.x - 1);
            var screenDiamondY = Random.Range(mainCameraMin.y + 1, mainCameraMax.y - 1);
            Vector3 screenDiamondPos = new Vector3(screenDiamondX, screenDiamondY, 10);
            AddAwardDiamondWithLevel(playerLevel, screenDiamondPos);
        }

        /// <summary>
        /// 重置敌人的位置
        /// </summary>
        void ResetEnemyPos()
        {
            // Moves each enemy to (10, 0) or (-10, 0) with equal chance, away from the origin
            // where a revived player reappears.
            var enemyCount = enemyPanel.childCount;
            for (var i = 0; i < enemyCount; i++)
            {
                var offx = Random.value > 0.5f ? 10 : -10;
                enemyPanel.GetChild(i).transform.position = new Vector3(offx, 0, 0);
            }
        }

        /// <summary>
        /// 创建食物鱼
        /// </summary>
        void InitFoodFish()
        {
            // Spawns four fish in each of groups 1 and 2, one and two levels below the player. At
            // the starting level 3 that makes four level-2 fish and four level-1 fish.
            var level = playerObj.GetLevel();
            for (int i = 0; i < 4; i++)
            {
                AddFoodFishWithLevelRandomPos(level - 1, 1);
                AddFoodFishWithLevelRandomPos(level - 2, 2);
            }
        }

        /// <summary>
        /// 随机生成地图上食物
        /// </summary>
        /// <param name="level"></param>
        /// <param name="groupId"></param>
        public void AddFoodFishWithLevelRandomPos(int level, int groupId)
        {
            // groupId picks the panel: groups 1 and 2 are re-levelled on each level-up, and group
            // 3 holds demoted enemies. Any other value leaves obj null, so nothing is spawned.
            GameObject obj = null;
            switch (groupId)
            {
                case 1:
                    obj = Instantiate(foodFishObj, foodPanel, true);
                    break;
                case 2:
                    obj = Instantiate(foodFishObj, foodPanel2, true);
                    break;
                case 3:
                    obj = Instantiate(foodFishObj, foodPanel3, true);
                    break;
            }

            if (null == obj || null == obj.transform)
            {
                return;
            }
            
            obj.GetComponent<FoodFish>().InitWithLevel(level, groupId);
            // Picks a random position inside the map bounds at z 10, the depth used for every
            // spawned fish and award.
            var x = Random.Range(-MapManager.Instance.mapData.panelXMax, MapManager.Instance.mapData.panelXMax);
            var y = Random.Range(-MapManager.Instance.mapData.panelYMax, MapManager.Instance.mapData.panelYMax);
            Vector3 position = new Vector3(x, y, 10);
            obj.transform.position = position;
            obj.GetComponent<SpriteRenderer>().sortingLayerName = "OtherFish";
        }
        
        /// <summary>
        /// 随机生成地图上食物（执行pos位置生成）
        /// </summary>
        /// <param name="level"></param>
        /// <param name="groupId"></param>
        public void AddFoodFishWithLevelRandomPos(int level, int groupId, Vector3 pos)
        {
            // Works like the previous overload but places the fish at pos. The level-up handler
            // uses it to drop a demoted enemy's replacement where the enemy was.
            GameObject obj = null;
            switch (groupId)
            {
                case 1:
                    obj = Instantiate(foodFishObj, foodPanel, true);
                    break;
                case 2:
                    obj = Instantiate(foodFishObj, foodPanel2, true);
                    break;
                case 3:
                    obj = Instantiate(foodFishObj, foodPanel3, true);
                    break;
            }

            if (null == obj || null == obj.transform)
            {
                return;
            }
            
            obj.GetComponent<FoodFish>().InitWithLevel(level, groupId);
            obj.transform.position = pos;
            obj.GetComponent<SpriteRenderer>().sortingLayerName = "OtherFish";
        }

        /// <summary>
        /// A round starts with one enemy one level above the player and one two levels above, e.g.
        /// 4 and 5 at level 3. At 49 both enemies are set to 50.
        /// </summary>
        void InitEnemyFish()
        {
            var level = playerObj.GetLevel();
            if (level == 49)
            {
                AddEnemyFishWithLevel(50, enemyFishObj);
                AddEnemyFishWithLevel(50, enemyFishObj);
            }
            else
            {
                AddEnemyFishWithLevel(level + 1, enemyFishObj);
                AddEnemyFishWithLevel(level + 2, enemyFishObj);
            }
        }
        
        /// <summary>
        /// Every enemy appears at the top-left corner, 2 units inside the map edges, e.g. (-8, 8)
        /// for bounds of 10.
        /// </summary>
        void AddEnemyFishWithLevel(int level, GameObject prefab)
        {
            var objTemp = Instantiate(prefab, enemyPanel, true);
            if (null == objTemp.transform)
            {
                return;
            }
            
            // 初始化等级
            objTemp.GetComponent<EnemyFish>().InitWithLevel(level);
            Vector3 position = new Vector3(-MapManager.Instance.mapData.panelXMax + 2, MapManager.Instance.mapData.panelYMax - 2, 10);
            objTemp.transform.position = position;

            objTemp.GetComponent<SpriteRenderer>().sortingLayerName = "OtherFish";
        }

        /// <summary>
        /// Awards are parented to awardPanel, so ClearData removes any uncollected ones at the next
        /// restart.
        /// </summary>
        void AddAwardCoinsWithLevel(int level, Vector3 pos)
        {
            var objTemp = Instantiate(awardCoinsObj, awardPanel, true);
            if (null == objTemp.transform)
            {
                return;
            }
            
            // 初始化等级
            objTemp.GetComponent<AwardCoins>().InitWithLevel(level);
            objTemp.transform.position = pos;

            objTemp.GetComponent<SpriteRenderer>().sortingLayerName = "OtherFish";
        }

        void AddAwardDiamondWithLevel(int level, Vector3 pos)
        {
            var objTemp = Instantiate(awardDiamondsObj, awardPanel, true);
            if (null == objTemp.transform)
            {
                return;
            }
            
            // 初始化等级
            objTemp.GetComponent<AwardDiamond>().InitWithLevel(level);
            objTemp.transform.position = pos;
            objTemp.GetComponent<SpriteRenderer>().sortingLayerName = "OtherFish";
        }

        /// <summary>
        /// Marks the game as quitting, which blocks any later reborn or reward dialog, and shows
        /// the loading object.
        /// </summary>
        public void OnQuiteBtnClickEvent()
        {
            isQuiteGame = true;
            loading.SetActive(true);
        }

        public void OnStartGameBtnClickEvent()
        {
            // The local count is checked first so no request is sent without stamina. The server's
            // remaining count then decides whether a refresh is needed.
            if (engineCount <= 0)
            {
                ToastManager.GetInstance().CreatToast("请等待体力恢复");
                return;
            }
            ApiRepository.Instance.EatFishGameConsumeEngine((count) =>
                {
                    // When this spend used the last point, the refresh fetches the ttl and starts
                    // the recovery countdown. The round starts either way.
                    if (count <= 0)
                    {
                        RequestEatFishGameEngineInfo();
                    }

                    ReStartGame();
                },
                (c, m) => { ToastManager.ShowNetError(); }
            );
        }

        public void OnStartGameWithAdBtnClickEvent()
        {
            // With no ad starts left, a toast is shown and the start dialog is shown again instead
            // of playing an ad.
            if (watchAdCount <= 0)
            {
                ToastManager.GetInstance().CreatToast("当日观看广告次数已达上限");
                SetStartDialogVisible(true);
                return;
            }

            ADShowUtils.Instance.ShowAD(AppConst.GetEatFishAddEngineADSceneID(), () =>
            {
                // 埋点-系统入口
                CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.eat_fish_add_engine, CounterUtils.WatchedAdFlag.watched_ad_yes);
                // In the ad callback, the server is asked to record an ad start. A positive count
                // uses one local ad start and begins a round; otherwise the daily-limit toast is
                // shown.
                ApiRepository.Instance.EatFishGameConsumeAd((count) =>
                        {
                            if (count > 0)
                            {
                                watchAdCount--;
                                ReStartGame();
                            }
                            else
                            {
                                ToastManager.GetInstance().CreatToast("今日看视频获取体力次数已用完");
                            }
                        },
                        (c, m) => { ToastManager.ShowNetError(); }
                );
            }, "");
        }

        /// <summary>
        /// The buttons are refreshed only when the dialog is shown.
        /// </summary>
        void SetStartDialogVisible(bool isShow)
        {
            startDialog.SetActive(isShow);
            if (isShow)
            {
                UpdateStartBtnStatus();
            }
        }

        /// <summary>
        /// Exactly one start button ends up visible. The ad button shows only when stamina is gone
        /// and ad starts remain, and the normal button shows otherwise. For example, engineCount 0
        /// and watchAdCount 0 shows the normal button, whose click then shows the wait toast.
        /// </summary>
        void UpdateStartBtnStatus()
        {
            startGameBtn.SetActive(false);
            startGameBtnWithAd.SetActive(false);
            if (watchAdCount > 0 && engineCount <= 0)
            {
                startGameBtnWithAd.SetActive(true);
            }
            else
            {
                startGameBtn.SetActive(true);
            }
        }

        /// <summary>
        /// Reports the player's final level and the coins and diamonds collected this round.
        /// Closing the dialog brings back the start dialog.
        /// </summary>
        void ShowGameEndAwardDialog()
        {
            if (isQuiteGame)
            {
                return;
            }

            var level = playerObj.GetLevel();
            var coins = _gameManagerData.coins;
            var diamonds = _gameManagerData.diamonds;

            // 显示翻倍弹窗
            var dialog = EatFishDialogFactory.CreateDialog(EatFishDialogFactory.DialogName.GameEndAwardDialog);
            dialog.GetComponent<GameEndAwardDialog>().InitData(coins, diamonds, level, () =>
            {
                SetStartDialogVisible(true);
            });
        }

        /// <summary>
        /// Choosing revive continues the current round through RebornAndContinueGame, while
        /// declining goes straight to the reward dialog. Each choice also sends its ad counter.
        /// </summary>
        void ShowGameRebornDialog()
        {
            if (isQuiteGame)
            {
                return;
            }
            var dialog = EatFishDialogFactory.CreateDialog(EatFishDialogFactory.DialogName.GameRebornDialog);
            dialog.GetComponent<GameRebornDialog>().AddBtnClickAction(isReborn =>
            {
                if (isReborn)
                {
                    // 游戏复活弹窗点击复活埋点
                    CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.eat_fish_reborn, CounterUtils.WatchedAdFlag.watched_ad_yes);
                    RebornAndContinueGame();
                }
                else
                {
                    // 游戏复活弹窗点击放弃埋点
                    CounterUtils.SendAdActionCounter(CounterUtils.ActionADSceneId.eat_fish_reborn, CounterUtils.WatchedAdFlag.watched_ad_no);
                    ShowGameEndAwardDialog();
                }
            });
        }

        public void OnRankBtnClickEvent()
        {
            rankObj.SetActive(true);
        }
    }
}
