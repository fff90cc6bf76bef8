/*
 * Drives the player fish. initWithLevel loads the sprite, speed, size and experience target for a
 * level, and Update steers the fish by the virtual joystick inside the map bounds. Trigger
 * contacts then handle eating, dying and pickups. Results go out only through four single
 * callbacks set by the Add methods, and each Add call replaces the previous callback. A collision
 * only reports that enough experience has been gained; the level itself changes only when LevelUp
 * is called, which re-initialises the stats and plays a scale pulse.
 */
using FishGame.Manager;
using UnityEngine;
using System;
using DefaultNamespace.EatFishGame.Award;
using Scenes;
using Scenes.Fish;
using Scenes.Map;
using Scenes.Utils;
using Base;
using DG.Tweening;
using CommonLibrary.Utils;
using Scenes.Constant;


namespace Player
{
    public class PlayerInfo : MonoBehaviour
    {
        /// <summary>
        /// 等级
        /// </summary>
        private int level;

        /// <summary>
        /// 当前经验值
        /// </summary>
        private double exp;

        /// <summary>
        /// 升级需要的经验值
        /// </summary>
        private double levelUpNeedExp;

        /// <summary>
        /// 游戏死亡回调
        /// </summary>
        private Action gameDieAction;

        /// <summary>
        /// 升级回调
        /// </summary>
        private Action gameLevelUpAction;

        /// <summary>
        /// 奖励金币回调
        /// </summary>
        private Action<double> gameAwardCoinsAction;

        /// <summary>
        /// 奖励钻石回调
        /// </summary>
        private Action<int> gameAwardDiamondAction;

        /// <summary>
        /// This is the resting display size; initWithLevel replaces it for each level, and
        /// StartLevelAnim reuses it.
        /// </summary>
        private float scaleValue = 0.2f;

        private float speed = 3f;

        /// <summary>
        /// 玩家关卡
        /// </summary>
        /// <param name="level"></param>
        public void initWithLevel(int level)
        {
            this.level = level;

            // level indexes ImgConst.fishPic directly, so it must lie within that array.
            gameObject.GetComponent<SpriteRenderer>().sprite =
                Resources.Load<Sprite>(ImgConst.fishPic[level]);
            // Experience restarts at zero on every init, including after LevelUp, so any surplus
            // over the old target is dropped.
            exp = 0;
            levelUpNeedExp = ValueUtils.GetLevelUpNeedExp(level);
            scaleValue = ValueUtils.GetFishScaleWithLevel(level);
            speed = ValueUtils.GetFishSpeedWithLevel(level);
            MapManager.Instance.SetFishDirection(transform, scaleValue);
        }
        
        /// <summary>
        /// 添加游戏死亡回调
        /// </summary>
        /// <param name="gameDieAction"></param>
        public void AddGameDieAction(Action gameDieAction)
        {
            this.gameDieAction = gameDieAction;
        }

        /// <summary>
        /// 添加游戏升级回调
        /// </summary>
        /// <param name="gameLevelUpAction"></param>
        public void AddGameLevelAction(Action gameLevelUpAction)
        {
            this.gameLevelUpAction = gameLevelUpAction;
        }
        
        /// <summary>
        /// 添加金币奖励回调
        /// </summary>
        /// <param name="gameAwardCoinsAction"></param>
        public void AddAwardCoinsAction(Action<double> gameAwardCoinsAction)
        {
            this.gameAwardCoinsAction = gameAwardCoinsAction;
        }
        
        /// <summary>
        /// 添加钻石奖励回调
        /// </summary>
        /// <param name="gameAwardDiamondAction"></param>
        public void AddAwardDiamondsAction(Action<int> gameAwardDiamondAction)
        {
            this.gameAwardDiamondAction = gameAwardDiamondAction;
        }


        private void Update()
        {
            // With no joystick input the fish stays put, and the map range check is skipped as
            // well.
            if (VirtualJoyStickManager.Instance.GetDir().magnitude == 0)
            {
                return;
            }
            
            MoveWithMouse();
            MapManager.Instance.CheckMaxRange(transform, false);
        }

        void MoveWithMouse()
        {
            // The facing is set opposite the joystick, and the move goes along -right, which
            // equals the joystick direction. For example, stick (1,0) gives right (-1,0) and a
            // step of (1,0)·deltaTime·speed.
            transform.right = -VirtualJoyStickManager.Instance.GetDir();
            transform.Translate(-transform.right * (Time.deltaTime * speed), Space.World);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // 碰到食物鱼
            if (other.CompareTag("FoodFish"))
            {
                var foodFish = other.GetComponent<FoodFish>();
                if (null == foodFish)
                {
                    return;
                }

                // 同等级的话不吃
                if (foodFish.getLevel() == level)
                {
                    return;
                }

                // This point is reached only when the levels differ, so food fish both higher and
                // lower than the player are eaten.
                SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);

                // 吃到对应的食物获得相应的经验
                exp += foodFish.GetExp();
                LogUtils.Log("吃了一条鱼,经验+"+foodFish.GetExp()+"，当前经验："+exp+"，升级需要经验："+levelUpNeedExp);

                // 记录当前死亡鱼是什么等级的
                var deadFishLevel = foodFish.getLevel();
                // The level and group are read before Destroy so that a replacement can be spawned
                // afterwards; group 3 gets no replacement.
                var deadFishGroupId = foodFish.GetGroupId();
                // 删除对应的食物
                Destroy(other.gameObject);
                
                if (deadFishGroupId != 3)
                {
                    // 框里的对应位置 随机生成一个等级 和 这个食物一样的食物
                    EatFishGameManager.Instance.AddFoodFishWithLevelRandomPos(deadFishLevel, deadFishGroupId);
                }
                // 检查是否经验到达当前等级所需
                if (exp >= levelUpNeedExp)
                {
                    // 升级：设置玩家等级，切换精灵图片
                    LogUtils.Log("恭喜升级！！！");
                    // The callback is only a signal: level and exp stay unchanged until LevelUp
                    // runs, so each further food fish eaten before then fires it again.
                    gameLevelUpAction?.Invoke();
                }
            }
            // 碰到敌鱼死亡
            else if (other.CompareTag("EnemyFish"))
            {
                SoundManager._instance.PlayAudioByType(GameAudioType.Dialog);

                // Deactivating first stops Update, so the fish no longer moves while the death
                // callback runs.
                gameObject.SetActive(false);
                // 调用游戏死亡回调方法
                gameDieAction?.Invoke();
                LogUtils.Log("被吃掉了，游戏结束");
            }
            // 碰到金币奖励，加金币
            else if (other.CompareTag("EatFishAwardCoin"))
            {
                SoundManager._instance.PlayAudioByType(GameAudioType.ProduceCoin);

                // The sound plays before this check, so a tagged object without AwardCoins still
                // makes the sound but is neither counted nor destroyed.
                var coins = other.GetComponent<AwardCoins>();
                if (null == coins)
                {
                    return;
                }
                gameAwardCoinsAction?.Invoke(coins.GetAwardAmount());
                Destroy(other.gameObject);
            }
            // 碰到钻石奖励
            else if (other.CompareTag("EatFishAwardDiamond"))
            {
                SoundManager._instance.PlayAudioByType(GameAudioType.RewardDiamond);

                // Diamonds follow the same pattern as coins: the amount reaches the callback and
                // the object is removed only when the component exists.
                var diamond = other.GetComponent<AwardDiamond>();
                if (null == diamond)
                {
                    return;
                }
                gameAwardDiamondAction?.Invoke(diamond.GetAwardAmount());
                Destroy(other.gameObject);
            }
        }

        /// <summary>
        /// 获取玩家等级
        /// </summary>
        public int GetLevel()
        {
            return level;
        }

        public void LevelUp(Action onComplete)
        {
            // Re-runs initWithLevel at level + 1, so the sprite, speed, scale and target all come
            // from the new level.
            var newLevel = level + 1;
            initWithLevel(newLevel);
            StartLevelAnim(onComplete);
        }

        public void StartLevelAnim(Action onComplete)
        {
            // Pulses from scaleValue up by 0.1 and back over two 0.5 s tweens, for example 0.3 to
            // 0.4 to 0.3. The y sign keeps the facing sampled here, positive for Left.
            float size = scaleValue;
            float biggerSize = scaleValue + 0.1f;
            var direction = MapManager.Instance.GetFishDirection(transform);
            //先设置大的 再设置小的;
            var sequence = DOTween.Sequence();
            var tweenerBig = transform.DOScale(
                new Vector3(biggerSize,
                    direction == FishDirection.Left ? biggerSize : -biggerSize,
                    biggerSize), 0.5f);
            var tweenerSmall
                = transform.DOScale(
                    new Vector3(size,
                        direction == FishDirection.Left ? size : -size,
                        size), 0.5f);
                
            sequence.Append(tweenerBig).Append(tweenerSmall);
            // onComplete is called without a null check, so it must be non-null. The final scale
            // then uses the facing read at completion, not the one sampled before the tweens.
            sequence.OnComplete(() =>
            {
                onComplete.Invoke();
                // 当前朝向0则取size 否则取-size确保方向
                transform.localScale = new Vector3(size,
                    MapManager.Instance
                        .GetFishDirection(transform) == FishDirection.Left
                        ? (size)
                        : (-size), size);
            });
        }
    }
    
}
