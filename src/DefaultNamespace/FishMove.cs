/*
 * Animates one fish inside a UI container with DOTween. InitFish must run first. It finds the
 * child image and texts, builds tween ids unique to this instance, copies the model, picks a
 * random facing and starts DoAutoMove. DoAutoMove tweens the fish to a random point clamped inside
 * the container. When that tween completes, it flips the facing at an edge and calls itself again,
 * so the fish swims until StopMove kills the tweens by id. Facing is shown by mirroring the fish
 * image's X scale: -1 for Right and 1 for Left.
 */
using System;
using Constant;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace DefaultNamespace
{
    public class FishMove : MonoBehaviour
    {
        //动画id
        string FishStandAnimation = "";
        string FishMoveAnimation = "";
        string FishProduceAnimation = "";

        //动画间隔时间配置数据
        private readonly int[] animationIntervalTime = new int[] {0, 2, 4, 6, 8, 10};

        public Image fish;
        public Text fishLevelText;
        public Text TextCoinsTapClaim;
        public Image ImgCoinsTapClaim;
        
        //偏移量
        private Vector3 offset = Vector3.zero;

        //鱼的游动方向
        public enum FishMoveDirection
        {
            Right, //朝右
            Left //朝左
        }
        
        /// <summary>
        /// InitFish overwrites this with a random value. Left matches the unmirrored scale of 1.
        /// </summary>
        private FishMoveDirection currentFishMoveDirection = FishMoveDirection.Left;

        private RectTransform container; //我们自身父物体rect
        
        /// <summary>
        /// SetDragRange computes these as world-space bounds. The edge checks in DoAutoMove use
        /// local positions and the container rect instead.
        /// </summary>
        private float minX;
        private float maxX;
        private float minY;
        private float maxY;

        private RectTransform rt;

        private FishModel mFishModel;

        private Action<GameObject> removeFishAction;
        private Action<GameObject, double> recoveryFishAction;
        private Action<double> produceCoinAction;
        private Action<FishModel> combineFishAction;
        private Action<Vector2> createDiamondsBubbleAction;

        private Vector3 TextCoinsTapClaimPosition;
        private Vector3 ImgCoinsTapClaimPosition;
            
        private Vector3 beginDragPosition;
        private bool hasCreateDiamondsBubble;
        private bool isNewUser;

        /// <summary>
        /// 获取鱼数据
        /// </summary>
        /// <returns></returns>
        public FishModel GetFishModel()
        {
            return mFishModel;
        }

        
        /// <summary>
        /// 初始化鱼
        /// </summary>
        /// <param name="fishModel"></param>
        /// <param name="container"></param>
        /// <param name="isNewUser"></param>
        public void InitFish(FishModel fishModel, RectTransform container, bool isNewUser = false)
        {
            // Find returns null for a missing child name, and the GetComponent call after it then
            // throws, so the prefab must contain ImgFish, Image/TextLevel, TextCoinsTapClaim and
            // its ImgCoin child.
            fish = transform.Find("ImgFish").GetComponent<Image>();
            fishLevelText = transform.Find("Image").Find("TextLevel").GetComponent<Text>();
            TextCoinsTapClaim = transform.Find("TextCoinsTapClaim").GetComponent<Text>();
            ImgCoinsTapClaim = TextCoinsTapClaim.transform.Find("ImgCoin").GetComponent<Image>();

            // Appending the instance id makes each id unique per fish, so DOTween.Kill by these
            // ids stops only this fish's tweens and not those of other fish from the same prefab.
            FishStandAnimation = "FishStandAnimation" + gameObject.GetInstanceID();
            FishMoveAnimation = "FishMoveAnimation" + gameObject.GetInstanceID();
            FishProduceAnimation = "FishProduceAnimation" + gameObject.GetInstanceID();

            TextCoinsTapClaimPosition = TextCoinsTapClaim.transform.localPosition;
            ImgCoinsTapClaimPosition = ImgCoinsTapClaim.transform.localPosition;

            // Building a new FishModel means later changes to the caller's model do not affect
            // this fish.
            mFishModel = new FishModel(fishModel.level,
                fishModel.name,
                fishModel.produceCoinsInterval,
                fishModel.productNeedCoins,
                fishModel.fishAddType,
                fishModel.topLevelFishType);

            this.container = container;
            
            // Random.value lies in [0, 1], so each facing is picked about half the time.
            currentFishMoveDirection = UnityEngine.Random.value > 0.5f ? FishMoveDirection.Left : FishMoveDirection.Right;

            //刷新鱼方向
            RefreshFishDirection();

            // rt must be set before SetDragRange and DoAutoMove, which read its rect and pivot.
            rt = GetComponent<RectTransform>();

            //设置拖拽范围
            SetDragRange();

            this.isNewUser = isNewUser;
            
            //鱼的等级
            this.fishLevelText.text = $"Lv.{fishModel.level}";
            
            //替换鱼图片
            UpdateFishImg(mFishModel.topLevelFishType);

            //自动移动
            DoAutoMove();

        }

        //刷新鱼图片
        public void UpdateFishImg(int topLevelFishType)
        {
            //如果鱼有特殊属性，就使用特殊属性的图片
            if (topLevelFishType > 0)
            {
                // The special picture is used only when fishPicSpecial has an entry for the type.
                // Otherwise the level picture is used, so a positive type with no entry looks like
                // a normal fish.
                this.fish.GetComponent<Image>().sprite = Resources.Load<Sprite>(AppConst.fishPicSpecial.ContainsKey(topLevelFishType) ? AppConst.fishPicSpecial[topLevelFishType] : AppConst.fishPic[mFishModel.level]);
            }
            else
            {
                this.fish.GetComponent<Image>().sprite = Resources.Load<Sprite>(AppConst.fishPic[mFishModel.level]);
            }
        }


        /// <summary>
        /// 鱼待机--大小改变逻辑
        /// </summary>
        void DoStand()
        {
            // Builds a two-step pulse. The fish scales to 1.2 on every axis over 0.5 s, then back
            // to 1 over 0.5 s. The X sign is kept, so a right-facing fish goes -1.2 then -1 and
            // stays mirrored.
            var dtSequence = DOTween.Sequence();

            var stretchScaleX = 0f;
            var restScaleX = 0f;
            if (currentFishMoveDirection == FishMoveDirection.Right)
            {
                stretchScaleX = -1.2f;
                restScaleX = -1f;
            }
            else
            {
                stretchScaleX = 1.2f;
                restScaleX = 1f;
            }

            var compress0 = fish.transform.DOScaleX(stretchScaleX, 0.5f);
            var compress0Y = fish.transform.DOScaleY(Math.Abs(stretchScaleX), 0.5f);
            var compress0Z = fish.transform.DOScaleZ(Math.Abs(stretchScaleX), 0.5f);

            var compress1 = fish.transform.DOScaleX(restScaleX, 0.5f);
            var compress1Y = fish.transform.DOScaleY(Math.Abs(restScaleX), 0.5f);
            var compress1Z = fish.transform.DOScaleZ(Math.Abs(restScaleX), 0.5f);

            // Append starts a new step and Join runs with the step just appended, so X, Y and Z
            // scale together.
            dtSequence.Append(compress0);
            dtSequence.Join(compress0Y);
            dtSequence.Join(compress0Z);

            dtSequence.Append(compress1);
            dtSequence.Join(compress1Y);
            dtSequence.Join(compress1Z);

            dtSequence.SetId(FishStandAnimation);
            dtSequence.SetAutoKill();

            dtSequence.OnStepComplete(() => { });

            // When the pulse is killed by DoAutoMove or StopMove, the facing scale is reset, so a
            // pulse cut midway does not leave the fish at 1.2.
            dtSequence.OnKill(() => { RefreshFishDirection(); });
        }

        /// <summary>
        /// 鱼自动移动
        /// </summary>
        void DoAutoMove()
        {
            // Killing the pulse here fires its OnKill, which restores the facing scale before the
            // move starts.
            DOTween.Kill(FishStandAnimation); //中断待机动作

            //移动到另一个地方的 x 坐标
            //获取当前自身相对父物体的坐标
            var x = this.gameObject.transform.localPosition.x;
            var y = this.gameObject.transform.localPosition.y;

            var targetX = x; //最终的x
            // Random.Range with int arguments excludes the maximum, so the horizontal step is 150
            // to 299 units.
            if (currentFishMoveDirection == FishMoveDirection.Right)
            {
                //向右自动游动
                targetX = x + UnityEngine.Random.Range(150, 300);
                // The bound is half the container width less the part of the fish left of its
                // pivot. Example: a container 1000 wide and a fish 200 wide with pivot 0.5 give
                // 500 - 100 = 400. A fish at x 300 stepping right by 250 therefore stops at 400.
                if (targetX > container.rect.size.x / 2 - rt.rect.width * rt.pivot.x)
                {
                    targetX = container.rect.size.x / 2 - rt.rect.width * rt.pivot.x;
                }
            }
            else
            {
                //向左自动游动
                targetX = x - UnityEngine.Random.Range(150, 300);
                if (targetX < -container.rect.size.x / 2 + rt.rect.width * rt.pivot.x)
                {
                    targetX = -container.rect.size.x / 2 + rt.rect.width * rt.pivot.x;
                }
            }


            var targetY = y; //最终的y
            // Y changes only about half the time. When it does, up and down are equally likely,
            // and the step is 50 to 149, clamped the same way as X but using heights.
            if (UnityEngine.Random.value > 0.5f) //设置y不移动的概率
            {
                //y轴一定概率会游动
                if (UnityEngine.Random.value > 0.5f)
                {
                    targetY = y + UnityEngine.Random.Range(50, 150);
                    if (targetY > container.rect.size.y / 2 - rt.rect.height * rt.pivot.y)
                    {
                        targetY = container.rect.size.y / 2 - rt.rect.height * rt.pivot.y;
                    }
                }
                else
                {
                    targetY = y - UnityEngine.Random.Range(50, 150);
                    if (targetY < -container.rect.size.y / 2 + rt.rect.height * rt.pivot.y)
                    {
                        targetY = -container.rect.size.y / 2 + rt.rect.height * rt.pivot.y;
                    }
                }
            }

            //开始自动移动
            var moveTween = gameObject.transform.DOLocalMove(new Vector3(targetX, targetY, 0),
                AppConst.isAccelerateModel ? 0.8f : 2f);
            // The move lasts 0.8 s in accelerate mode and 2 s otherwise. The id lets StopMove and
            // OnDestroy kill it.
            moveTween.SetId(FishMoveAnimation);
            // Facing flips only when the fish ends at or beyond an edge bound, so a clamped move
            // reverses it. Each completion starts the next move. Killing the tween by id does not
            // run OnComplete, which ends the loop.
            moveTween.OnComplete(() =>
            {
                //球方向设置为原方向的反方向
                if (transform.localPosition.x >= (container.rect.size.x / 2 - rt.rect.width * rt.pivot.x))
                {
                    currentFishMoveDirection = FishMoveDirection.Left;
                }

                if (transform.localPosition.x <= (-container.rect.size.x / 2 + rt.rect.width * rt.pivot.x))
                {
                    currentFishMoveDirection = FishMoveDirection.Right;
                }

                RefreshFishDirection();

                DoAutoMove();
            });
        }


        /// <summary>
        /// 停止移动
        /// </summary>
        public void StopMove()
        {
            // CancelInvoke only stops calls scheduled by name with Invoke. The Kill calls below
            // stop the tweens already running.
            CancelInvoke("DoStand");
            CancelInvoke("DoAutoMove");

            //强行中断动作
            DOTween.Kill(FishStandAnimation);
            DOTween.Kill(FishMoveAnimation);
        }


        /// <summary>
        /// 设置拖拽的范围
        /// </summary>
        private void SetDragRange()
        {
            if (rt == null)
            {
                rt = GetComponent<RectTransform>();
            }

            if (container == null)
            {
                // Without a container, the earlier bounds are left as they were.
                return;
            }

            // The left bound is the container's left edge (position minus its pivot share of the
            // width) plus the part of the fish left of its pivot. Example: container at x 0, width
            // 1000, pivot 0.5 and fish width 200, pivot 0.5 give minX = -500 + 100 = -400 and maxX
            // = 400.
            minX = container.position.x - container.pivot.x * container.rect.width +
                   rt.rect.width * rt.pivot.x;
            maxX = container.position.x + (1 - container.pivot.x) * container.rect.width -
                   rt.rect.width * (1 - rt.pivot.x);
            minY = container.position.y - container.pivot.y * container.rect.height + rt.rect.height *
                rt.pivot.y;
            maxY = container.position.y + (1 - container.pivot.y) * container.rect.height -
                   rt.rect.height * (1 - rt.pivot.y);
        }

        /// <summary>
        /// 获取鱼的移动方向
        /// </summary>
        /// <returns></returns>
        public FishMoveDirection GetFishDirection()
        {
            return currentFishMoveDirection;
        }

        /// <summary>
        /// 设置鱼的移动方向
        /// </summary>
        public void SetFishDirection(FishMoveDirection direction)
        {
            // The image flips at once, but a running move keeps its target until it completes.
            currentFishMoveDirection = direction;
            RefreshFishDirection();
        }

        /// 刷新鱼方向
        private void RefreshFishDirection()
        {
            // Assigning the whole scale also discards any size left by a standing pulse.
            this.fish.transform.localScale = currentFishMoveDirection == FishMoveDirection.Right
                ? new Vector3(-1, 1, 1)
                : new Vector3(1, 1, 1);
        }

        private void OnDestroy()
        {
            // Killing the tweens here stops the move loop from scheduling further moves for this
            // fish.
            StopMove();
        }
    }
}
