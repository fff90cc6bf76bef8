/*
 * Drives one draggable fish tile on a merge board. It keeps a private copy of the fish model and
 * plays a scale pulse. It also shows a floating coin tip, and each tip's start pays coins through
 * a callback and schedules the next tip. On release, the CombinePanel trigger state picks between
 * recycling the fish (outside the panel) and merging or swapping slots (inside). A merge of two
 * same-level fish may first wait on a network request and a dialog. The final combine step then
 * hides the partner, swaps slot indices, levels this fish up and fires the remove, combine and
 * bubble callbacks. InitFish must run first, because it finds the child components and sets the
 * tween ids and callbacks that the drag, coin and combine code use.
 */
using System;
using Constant;
using CarGame.Utils.Toast;
using CommonLibrary.Http;
using CommonLibrary.Utils;
using DG.Tweening;
using FishGame.Message;
using FishGame.UI;
using FishGame.UI.Dialog;
using FishGame.UI.Widget;
using FishGame.Utils;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DefaultNamespace
{
	public class FishMoveCombine : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
	{
		//鱼的动作动画
		private string FishStandAnimation = "";

		private string FishMoveAnimation = "";
		/// <summary>
		/// InitFish appends the GameObject instance id to each tween id, so DOTween.Kill by id
		/// stops only this fish's stand pulse or coin tip and leaves other fish alone.
		/// </summary>
		private string FishProduceAnimation = "";
		/// <summary>
		/// These public fields are overwritten in InitFish by looking up children by name, so any
		/// value assigned in the inspector is replaced.
		/// </summary>
		public Image fish;
		public Text fishLevelText;
		public Text TextCoinsTapClaim;
		public Image ImgCoinsTapClaim;

		//容器，用来做拖动越界限制
		private RectTransform container;

		//拖动边界限制
		private float minX, maxX = 0.0f;
		/// <summary>
		/// Together with minX and maxX, these hold the world-space range for the tile's pivot that
		/// keeps its rect inside the container, computed by SetDragRange.
		/// </summary>
		private float minY, maxY = 0.0f;

		/// <summary>
		/// Cached in InitFish; the drag handlers and SetDragRange fetch it again if it is still
		/// null.
		/// </summary>
		private RectTransform rt;

		//静止时间随机数
		readonly int[] animationIntervalTime = { 0, 2, 4, 6, 8, 10 };

		//静止转动方向
		public enum FishMoveDirection
		{
			Right,
			Left
		}

		/// <summary>
		/// Chooses the sign of the X scale in DoStand; only InitFish assigns it, to Left, so the
		/// stand pulse keeps positive scales.
		/// </summary>
		private FishMoveDirection currentFishMoveDirection = FishMoveDirection.Left;
		/// <summary>
		/// A fresh model built from the caller's values, so levelling up in DoCombine changes only
		/// this copy.
		/// </summary>
		private FishModel mFishModel = null;
		private System.Action<GameObject, int> removeFishAction; //合成后移除被合成的鱼
		private System.Action<GameObject, double, int> recoveryFishAction; //回收鱼
		/// <summary>
		/// Receives the coin amount, with the love-stars buff already applied, each time a coin tip
		/// starts.
		/// </summary>
		private System.Action<double> produceCoinAction;
		private System.Action<FishModel, int> combineFishAction; //合成鱼小动画
		private System.Action<Vector2> createDiamondsBubbleAction;
		/// <summary>
		/// Resting local position of the coin tip text, captured in InitFish; the tip tween's kill
		/// and complete handlers put the text back here so every rise starts from the same spot.
		/// </summary>
		private Vector3 TextCoinsTapClaimPosition;
		private Vector3 ImgCoinsTapClaimPosition;

		/// <summary>
		/// World-space gap between the tile's pivot and the pointer at drag start; keeping it stops
		/// the tile from jumping so that its pivot sits under the pointer.
		/// </summary>
		private Vector3 offset = Vector3.zero;
		/// <summary>
		/// Local position at drag start, or the value passed to AutoCombine; a rejected drop snaps
		/// back here, and a swapped or merged partner is moved here.
		/// </summary>
		private Vector3 beginDragPosition;

		//去重飘钻石
		private bool hasCreateDiamondsBubble = false;
		private bool isNewUser = false;
		/// <summary>
		/// True while a merge is pending. It blocks the drag handlers, makes other fish stop their
		/// drop scan, and DoCombine clears it.
		/// </summary>
		private bool isAutoCombining = false;
		private bool isOnDrag = false;
		/// <summary>
		/// Set by the trigger callbacks; on release, true means recycle and false means combine or
		/// swap.
		/// </summary>
		private bool isExit = false;
		private bool isUpdateRequesting = false;

		public FishModel GetFishModel()
		{
			return mFishModel;
		}

		/**
	     * 初始化鱼类
	     */
		public void InitFish(FishModel fishModel, RectTransform container, float _fishPanelRangeX,
			float _fishPanelRangeY, System.Action<GameObject, int> removeFishAction,
			System.Action<GameObject, double, int> recoveryFishAction, System.Action<double> produceCoinAction,
			System.Action<FishModel, int> combineFishAction, System.Action<Vector2> createDiamondsBubbleAction,
			bool isNewUser = false)
		{
			// The child names are fixed (ImgFish, Image/TextLevel, and TextCoinsTapClaim with an
			// ImgCoin child); if one is missing, Find returns null and the GetComponent call
			// throws.
			fish = transform.Find("ImgFish").GetComponent<Image>();
			fishLevelText = transform.Find("Image").Find("TextLevel").GetComponent<Text>();
			TextCoinsTapClaim = transform.Find("TextCoinsTapClaim").GetComponent<Text>();
			ImgCoinsTapClaim = TextCoinsTapClaim.transform.Find("ImgCoin").GetComponent<Image>();

			FishStandAnimation = "FishStandAnimation" + gameObject.GetInstanceID();
			FishMoveAnimation = "FishMoveAnimation" + gameObject.GetInstanceID();
			FishProduceAnimation = "FishProduceAnimation" + gameObject.GetInstanceID();

			TextCoinsTapClaimPosition = TextCoinsTapClaim.transform.localPosition;
			ImgCoinsTapClaimPosition = ImgCoinsTapClaim.transform.localPosition;

			mFishModel = new FishModel(fishModel.level, fishModel.name, fishModel.produceCoinsInterval,
				fishModel.productNeedCoins, fishModel.fishAddType, fishModel.topLevelFishType);
			this.container = container;
			this.removeFishAction = removeFishAction;
			this.recoveryFishAction = recoveryFishAction;
			this.produceCoinAction = produceCoinAction;
			this.combineFishAction = combineFishAction;
			this.createDiamondsBubbleAction = createDiamondsBubbleAction;
			currentFishMoveDirection = FishMoveDirection.Left;

			rt = GetComponent<RectTransform>();
			// Needs rt and container, which are set just above; with a null container the bounds
			// keep their previous values.
			SetDragRange();
			this.isNewUser = isNewUser;

			DoStand();

			fishLevelText.text = "Lv." + mFishModel.level;

			UpdateFishImg(mFishModel.topLevelFishType);

			// Random.Range with int arguments excludes the upper bound, so the first tip comes
			// after 1, 2 or 3 seconds; later tips are scheduled from the tip's OnStart.
			var firstTipDelay = UnityEngine.Random.Range(1, 4);
			Invoke("ShowFishProduceCoinsTips", firstTipDelay);
		}

		private void UpdateFishImg(int topLevelFishType)
		{
			// A positive special type uses its own sprite path when fishPicSpecial has one and
			// falls back to the level sprite otherwise; zero or a negative type always uses the
			// level sprite, so the current level must be a valid key in fishPic.
			if (topLevelFishType > 0)
			{
				fish.GetComponent<Image>().sprite =
					Resources.Load<Sprite>(AppConst.fishPicSpecial.ContainsKey(topLevelFishType)
						? AppConst.fishPicSpecial[topLevelFishType]
						: AppConst.fishPic[mFishModel.level]);
			}
			else
			{
				fish.GetComponent<Image>().sprite = Resources.Load<Sprite>(AppConst.fishPic[mFishModel.level]);
			}
		}

		/**
	     * 执行静止动画
	     */
		private void DoStand()
		{
			// Builds one stretch-and-rest pulse: scale to 1.2 on all axes over 0.5 s, then back to
			// 1 over 0.5 s. Right uses negative X values to mirror the image, and Y and Z take the
			// absolute value so only X flips. The pulse plays once; the coin-tip loop and the drop
			// handlers start it again.
			var seq = DOTween.Sequence();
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

			Tweener stretchX = fish.transform.DOScaleX(stretchScaleX, 0.5f);
			Tweener stretchY = fish.transform.DOScaleY(Math.Abs(stretchScaleX), 0.5f);
			Tweener stretchZ = fish.transform.DOScaleZ(Math.Abs(stretchScaleX), 0.5f);

			Tweener restX = fish.transform.DOScaleX(restScaleX, 0.5f);
			Tweener restY = fish.transform.DOScaleY(Math.Abs(restScaleX), 0.5f);
			Tweener restZ = fish.transform.DOScaleZ(Math.Abs(restScaleX), 0.5f);


			seq.Append(stretchX).Join(stretchY).Join(stretchZ);
			seq.Append(restX).Join(restY).Join(restZ);
			// The id lets StopMove end this pulse through DOTween.Kill.
			seq.SetId(FishStandAnimation);
			seq.SetAutoKill();
			seq.OnStepComplete(() => { });
			seq.OnKill(() => { });
		}

		public void StopMove()
		{
			CancelInvoke("DoStand");
			// Killing with complete set to false leaves the fish at whatever scale the pulse had
			// reached.
			DOTween.Kill(FishStandAnimation, false);
		}

		/**
	     * 将设置为自动合成模式
	     */
		public void SetAutoCombineMode()
		{
			isAutoCombining = true;
			StopMove();
		}

		public bool CheckIsAutoCombining()
		{
			return isAutoCombining;
		}

		public bool CheckIsOnDrag()
		{
			return isOnDrag;
		}

		/**
	     * 开始拖动
	     */
		public void OnBeginDrag(PointerEventData eventData)
		{
			// Drags are ignored while this fish is merging or the global auto-combine mode is on;
			// OnDrag and OnEndDrag use the same guard.
			if (CheckIsAutoCombining() || AppConst.isAutoCombineModel)
			{
				return;
			}

			isOnDrag = true;
			//提升层级，防止被其他鱼遮挡
			transform.SetAsLastSibling();

			//拖动前先停止静止动画
			StopMove();

			if (rt == null)
			{
				rt = GetComponent<RectTransform>();
			}

			beginDragPosition = transform.localPosition;

			// Projects the screen point onto the tile's plane in world space; if the projection
			// fails, offset keeps its previous value and the range is not refreshed.
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position,
				eventData.enterEventCamera, out Vector3 globalMousePos))
			{
				// Example: a tile at (100, 50) and a pointer at (110, 40) give an offset of (-10,
				// 10), so OnDrag keeps the tile 10 units left of and 10 units above the pointer.
				offset = rt.position - globalMousePos;
				SetDragRange();
			}
		}

		/**
	     * 拖动中
	     */
		public void OnDrag(PointerEventData eventData)
		{
			if (CheckIsAutoCombining() || AppConst.isAutoCombineModel)
			{
				return;
			}

			if (rt == null)
			{
				rt = GetComponent<RectTransform>();
			}

			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position,
				eventData.pressEventCamera, out Vector3 globalMousePos))
			{
				// The tile moves in world space, so it follows the pointer whatever its parent's
				// scale is.
				rt.position = globalMousePos + offset;
			}
		}

		/**
	     * 物体离开合成窗口，则表示回收鱼
	     */
		private void OnTriggerExit2D(Collider2D other)
		{
			// Only colliders tagged CombinePanel matter; leaving one sets the flag that makes
			// OnEndDrag recycle the fish.
			if (other.tag.Equals("CombinePanel"))
			{
				isExit = true;
			}
		}

		/**
            * 物体进入合成窗口
            */
		private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.tag.Equals("CombinePanel"))
			{
				isExit = false;
			}
		}

		/**
	     * 设置鱼拖动的边界范围
	     */
		private void SetDragRange()
		{
			if (rt == null)
			{
				rt = GetComponent<RectTransform>();
			}

			if (container == null)
			{
				return;
			}

			// Example: a container at x = 0 with pivot 0.5 and width 600, and a tile of width 100
			// with pivot 0.5, give minX = 0 - 300 + 50 = -250 and maxX = 0 + 300 - 50 = 250.
			minX = container.transform.position.x - container.pivot.x * container.rect.width + rt.rect.width * rt.pivot.x;
			maxX = container.transform.position.x + (1 - container.pivot.x) * container.rect.width -
			       rt.rect.width * (1 - rt.pivot.x);
			minY = container.transform.position.y - container.pivot.y * container.rect.height +
			       rt.rect.height * rt.pivot.y;
			maxY = container.transform.position.y + (1 - container.pivot.y) * container.rect.height -
			       rt.rect.height * (1 - rt.pivot.y);
		}

		/**
	     * 限定物体拖动范围不能超过边界
	     */
		private Vector3 DragRangeLimit(Vector3 pos)
		{
			// Clamps only X and Y to the stored bounds; Z is returned unchanged.
			pos.x = Mathf.Clamp(pos.x, minX, maxX);
			pos.y = Mathf.Clamp(pos.y, minY, maxY);
			return pos;
		}

		/**
	     * 展示鱼生产金币提示
	     */
		private void ShowFishProduceCoinsTips()
		{
			// Killing the previous tip fires its OnKill, which puts the text back at its resting
			// spot before the new tip starts.
			DOTween.Kill(FishProduceAnimation, false);

			double produceCoins = mFishModel.produceCoinsInterval;

			//爱心星星加成
			if (AppConst.loveStarsBuff > 0)
			{
				// Example: an interval yield of 100 with a buff of 0.5 gives 100 + 50 = 150.
				produceCoins = produceCoins + produceCoins * AppConst.loveStarsBuff;
			}

			TextCoinsTapClaim.text = "+" + CoinsConvertUtils.TransUnit(produceCoins);

			var tipTransform = TextCoinsTapClaim.transform;
			Color color = TextCoinsTapClaim.color;
			color.a = 0;
			TextCoinsTapClaim.color = color;
			var seq = DOTween.Sequence();
			// Both targets are read from the current position when the tweens are built, so the
			// text rises 5 while fading in and then 10 more, to +15, while fading out.
			Tweener riseIn = tipTransform.DOLocalMoveY(tipTransform.localPosition.y + 5f, 0.4f, false);
			Tweener riseOut = tipTransform.DOLocalMoveY(tipTransform.localPosition.y + 15f, 0.4f, false);
			Tweener textFadeIn = TextCoinsTapClaim.DOColor(new Color(color.r, color.g, color.b, 1), 0.4f);
			Tweener coinFadeIn = ImgCoinsTapClaim.DOFade(1, 0.4f);

			Tweener textFadeOut = TextCoinsTapClaim.DOColor(new Color(color.r, color.g, color.b, 0), 0.4f);
			Tweener coinFadeOut = ImgCoinsTapClaim.DOFade(0, 0.4f);


			seq.Append(riseIn).Join(textFadeIn).Join(coinFadeIn);
			// Timeline: 0.4 s fade in, a 1 s hold, then 0.4 s fade out, for 1.8 s in total.
			seq.AppendInterval(1f);
			seq.Append(riseOut).Join(textFadeOut).Join(coinFadeOut);
			seq.SetAutoKill();
			seq.SetId(FishProduceAnimation);
			seq.OnKill(() => { TextCoinsTapClaim.transform.localPosition = TextCoinsTapClaimPosition; });
			seq.OnComplete(() =>
			{
				TextCoinsTapClaim.transform.localPosition = TextCoinsTapClaimPosition;
			});
			// OnStart drives the production loop: each time a tip begins, it restarts the stand
			// pulse, pays the coins and schedules the next call to this method.
			seq.OnStart(() =>
			{
				StopMove();
				DoStand();


				produceCoinAction?.Invoke(produceCoins);

				// Table values are divided by 1000 to get the seconds Invoke expects; levels with
				// no entry use 5 s, and accelerate mode takes 70 %. Example: 8000 gives 8 s, or
				// 5.6 s when accelerated.
				var produceInterval = 5f;

				if (AppConst.fishProduceInterval.ContainsKey(mFishModel.level))
				{
					produceInterval = AppConst.fishProduceInterval[mFishModel.level] / 1000f;
				}


				Invoke("ShowFishProduceCoinsTips", Constant.AppConst.isAccelerateModel ? produceInterval * 0.7F : produceInterval);
			});
		}

		private void OnDestroy()
		{
			// Stops the self-rescheduling coin loop and the coin tip so they do not fire on a
			// destroyed object.
			CancelInvoke("ShowFishProduceCoinsTips");
			DOTween.Kill(FishProduceAnimation, false);
			StopMove();
		}

		/**
	     * 结束拖动
	     */
		public void OnEndDrag(PointerEventData eventData)
		{
			if (CheckIsAutoCombining() || AppConst.isAutoCombineModel)
			{
				return;
			}

			isOnDrag = false;
			if (rt == null)
			{
				rt = GetComponent<RectTransform>();
			}

			// The drop point is projected against the object named Canvas, looked up on every
			// release; if the projection fails, the tile stays where it was dragged and neither
			// recycling nor combining runs.
			Transform parentTransform = GameObject.Find("Canvas").transform;

			if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(parentTransform as RectTransform,
				eventData.position,
				eventData.pressEventCamera, out Vector3 globalMousePos))
			{
				return;
			}

			if (isExit)
			{
				DoRecoveryFish(globalMousePos);
			}
			else
			{
				DoCombine(globalMousePos, eventData);
			}
		}

		private void DoCombine(Vector3 globalMousePos, PointerEventData eventData)
		{
			// The search radius is a tenth of the converted tile width; recycling uses a fifth, so
			// the recycle target is found from farther away.
			Collider2D[] allColliders =
				Physics2D.OverlapCircleAll(globalMousePos, SizeConvertUtils.Instance.ConvertScaleSize(gameObject.GetComponent<RectTransform>().rect.size.x) / 10);


			if (allColliders.Length != 0)
			{
				bool hasCombine = false;
				foreach (Collider2D otherCollider in allColliders)
				{
					FishMoveCombine otherFish = otherCollider.gameObject.GetComponent<FishMoveCombine>();
					if (otherFish != null)
					{
						// A pending merge on any overlapped fish ends the merge search at once,
						// and the drop is then handled as a move.
						if (otherFish.isAutoCombining)
						{
							break;
						}

						FishModel fishModel = otherFish.GetFishModel();
						if (fishModel != null && gameObject.GetInstanceID() !=
						    otherCollider.gameObject.GetInstanceID() &&
						    fishModel.level == mFishModel.level)
						{
							// At max level, the toast is shown and the search stops; hasCombine
							// stays false, so the drop falls through to the move handling below.
							if (mFishModel.level >= AppConst.maxFishLevel)
							{
								ToastManager.GetInstance().CreatToast("已经满级，无法合成");
								Debug.Log("已经满级，无法合成");
								break;
							}

							hasCombine = true;

							PrepareToCombine(otherFish, otherCollider.gameObject);
							break;
						}
					}
				}

				// With no merge, the first board slot under the drop decides: a locked slot or one
				// showing a box award gives -1, and the tile snaps back.
				if (!hasCombine)
				{
					DoStand();
					int index = -1;

					foreach (Collider2D otherCollider in allColliders)
					{
						var panelIndex = otherCollider.gameObject.GetComponent<CombinePanelIndex>();
						if (panelIndex != null)
						{
							index = panelIndex.GetIndex();


							var boxAward =
								otherCollider.gameObject.GetComponent<CombinePanelBoxAward>(); //落点在箱子区，代表宝箱奖励，不能落入

							//未解锁合成位，依然不能落入
							if (!panelIndex.IsLock() && !(null != boxAward && boxAward.IsBoxAwardShowing()))
								break;
							else
							{
								index = -1;
								break;
							}
						}
					}

					//是否落入有效区域，没到有效区域，直接回到原位

					if (index > 0)
					{
						// Searches the siblings for the fish holding the target slot and, on a
						// match, swaps their positions and slot indices. If no sibling holds that
						// slot, or a merging sibling is reached first, the tile returns to its
						// drag-start position.
						var father = transform.parent.gameObject.transform;
						/// ---> 当前坐标系  
						/// Graph --->  格子  
						for (int z = 0; z < father.childCount; z++)
						{
							var childIndex = father.GetChild(z).GetComponent<CombineFishIndex>();
							var childFish = father.GetChild(z).GetComponent<FishMoveCombine>();
							if (null != childFish && childFish.isAutoCombining)
							{
								break;
							}


							if (null != childIndex && childIndex.GetIndex() == index)
							{
								var ownIndex = gameObject.GetComponent<CombineFishIndex>();
								if (ownIndex != null)
								{
									transform.localPosition = childIndex.gameObject.transform.localPosition;
									childIndex.gameObject.transform.localPosition = beginDragPosition;
									childIndex.SetIndex(ownIndex.GetIndex());
									ownIndex.SetIndex(index);
									return;
								}
							}
						}

						rt.localPosition = beginDragPosition;
					}
					else
					{
						rt.localPosition = beginDragPosition;
					}
				}
			}
			else
			{
				DoStand();
				rt.localPosition = beginDragPosition;
			}
		}

		private void PrepareToCombine(FishMoveCombine otherFish, GameObject otherFishObj)
		{
			// Both fish are marked as merging first, which stops their pulses and blocks dragging
			// them until DoCombine clears this fish's flag.
			SetAutoCombineMode();
			otherFish.SetAutoCombineMode();

			//被合成的鱼
			int unlockFishMaxLevel = mFishModel.level + 1;
			FishModel model = new FishModel
			{
				level = unlockFishMaxLevel,
				produceCoinsInterval = AppConst.fishProduceCoin[unlockFishMaxLevel]
			};
			// There are three routes. A level above the highest unlocked one shows the unlock
			// dialog, after a label request when it equals maxFishLevel. An already-unlocked
			// maxFishLevel requests the label and shows the special dialog. Anything else merges
			// at once. The dialog routes merge only from their callbacks.
			if (model.level > PlayerPrefsUtils.GetMaxUnLockFishLevel())
			{
				//大于最高解锁鱼则弹出解锁框
				if (model.level == AppConst.maxFishLevel)
				{
					//当到第50级特殊处理
					Request50SpecialFishType((int tag) => { ShowUnLockNewFishAwardDialog(model.level, otherFishObj, tag); });
				}
				else
				{
					ShowUnLockNewFishAwardDialog(model.level, otherFishObj, 0);
				}

				return;
			}
			else if (model.level == AppConst.maxFishLevel)
			{
				Request50SpecialFishType(tag =>
				{
					ShowUnlockSpecialFishDialog(otherFishObj, tag);
				});
			}
			else
			{
				//直接合成
				DoCombine(otherFishObj);
			}
		}

		/// <summary>
		/// Wraps the label request in the loading indicator. The tag reaches the action before the
		/// unlock flag for that tag is cached. On error, the error dialog's OK button retries with
		/// the same action, so the merge waits until a request succeeds.
		/// </summary>
		private void Request50SpecialFishType(Action<int> action)
		{
			LoadingUtils.ShowLoading();
			ApiRepository.Instance.GetUserFishLabel((int tag) =>
			{
				LoadingUtils.DismissLoading();
				action.Invoke(tag);
				//欧酋 : 1*，欧气 : 2*
				if (AppConst.unlockSpecialFishType.ContainsKey(tag))
				{
					//只是去缓存显示对应的3*翅膀，完成解锁
					AppConst.unlockSpecialFishType[tag] = 1;
					PlayerPrefsUtils.UpdateUnlockSpecialFishTypeMap();
				}
			}, (int code, string msg) =>
			{
				GameObject msgDialog = DialogFactory.CreateDialog(DialogFactory.DialogName.HttpErrorDialog);
				HttpErrorDialog script = msgDialog.GetComponent<HttpErrorDialog>();
				script.AddOnOKBtnClickAction(() => { Request50SpecialFishType(action); });
			});
		}

		/**
	     * 自动合成
	     */
		public void AutoCombine(Vector3 prePosition)
		{
			// Overlap is measured at the tile's current position instead of at a pointer;
			// prePosition becomes the spot a merged partner is moved to.
			beginDragPosition = prePosition;
			Collider2D[] allColliders =
				Physics2D.OverlapCircleAll(transform.position,
					SizeConvertUtils.Instance.ConvertScaleSize(gameObject.GetComponent<RectTransform>().rect.size.x) / 10);
			// With nothing overlapping, the method does nothing, not even the stand pulse.
			if (allColliders.Length != 0)
			{
				foreach (Collider2D otherCollider in allColliders)
				{
					//已经满级，则可以回收自身到最高等级
					if (mFishModel.level >= AppConst.maxFishLevel)
					{
						DoStand();
						Debug.Log("已经满级，无法合成");
						return;
					}

					FishMoveCombine otherFish = otherCollider.gameObject.GetComponent<FishMoveCombine>();
					if (otherFish != null)
					{
						FishModel fishModel = otherFish.GetFishModel();
						if (fishModel != null && gameObject.GetInstanceID() !=
						    otherCollider.gameObject.GetInstanceID() &&
						    fishModel.level == mFishModel.level)
						{
							PrepareToCombine(otherFish, otherCollider.gameObject);
							break;
						}
					}
				}

				DoStand();
			}
		}

		private void ShowUnlockSpecialFishDialog(GameObject otherFishObj, int tag)
		{
			GameObject specialFishDialog =
				DialogFactory.CreateDialog(DialogFactory.DialogName.UnLockNewSpecialFishDialog);
			UnLockNewSpecialFishAwardDialog script = specialFishDialog.GetComponent<UnLockNewSpecialFishAwardDialog>();
			if (null != script)
			{
				// The merge and the dismissal happen only when the dialog calls back, and the tag
				// becomes this fish's special type.
				script.InitInfo(tag, () =>
				{
					DialogHelper.Dismiss(specialFishDialog);
					DoCombine(otherFishObj, tag);
				});
			}
		}

		/// <summary>
		/// Final merge step. This fish takes the target's position, and the target is hidden and
		/// moved to beginDragPosition. Their slot indices swap, so this fish holds the target's
		/// slot. The level then rises by one, and the rate, name and cost are reloaded from the
		/// tables for the new level.
		/// </summary>
		public void DoCombine(GameObject targetFishObj, int topLevelFishType = 0)
		{
			// Plays the child particle named UpgradeTeXiao; if that child is missing, this line
			// throws before any state changes.
			transform.Find("UpgradeTeXiao").GetComponent<ParticleSystem>()?.Play();
			isAutoCombining = false;
			isNewUser = false;
			transform.localPosition = targetFishObj.transform.localPosition;
			targetFishObj.transform.localPosition = beginDragPosition;

			targetFishObj.SetActive(false);
			// Receives the level from before the increment below, which is the level of both
			// merged fish.
			removeFishAction?.Invoke(targetFishObj, mFishModel.level);


			CombineFishIndex targetFishIndex = targetFishObj.GetComponent<CombineFishIndex>();
			CombineFishIndex ownFishIndex = gameObject.GetComponent<CombineFishIndex>();
			int index = targetFishIndex.GetIndex();
			targetFishIndex.SetIndex(ownFishIndex.GetIndex());
			ownFishIndex.SetIndex(index);

			Debug.Log("恭喜升级");
			mFishModel.level = mFishModel.level + 1;
			//同步上价格，修复一个已知bug 事件@20211121
			mFishModel.produceCoinsInterval = AppConst.fishProduceCoin[mFishModel.level];
			mFishModel.name = AppConst.fishName[mFishModel.level];
			mFishModel.productNeedCoins = AppConst.fishProductNeedCoin[mFishModel.level];
			mFishModel.topLevelFishType = topLevelFishType;

			UpdateFishImg(topLevelFishType);

			fishLevelText.text = "Lv." + mFishModel.level;


			// Receives the upgraded model and the old level; for example, two level-7 fish report
			// a level-8 model and 7.
			combineFishAction?.Invoke(mFishModel, mFishModel.level - 1);

			if (gameObject == null)
			{
				return;
			}

			createDiamondsBubbleAction.Invoke(transform.localPosition);

			DoStand();
		}

		/**
	     * 合并成功展示分天款弹窗
	     */
		public void ShowUnLockNewFishAwardDialog(int unlockFishMaxLevel, GameObject removeFishObj, int tag = 0)
		{
			// Marks the upgrade dialog as showing and looks up the diamond reward for the new
			// level; the merge happens only after the player's choice and the upgrade request.
			MessageManager.SendIsUpgradeDialogShowing(true);

			int diamondsAmount = AppConst.upgradeDiamondsAmount[unlockFishMaxLevel];

			GameObject unLockNewFishAwardDialog =
				DialogFactory.CreateDialog(DialogFactory.DialogName.UnLockNewFishDialog);

			MessageManager.SendShowingUpdateTexiao();

			UnLockNewFishAwardDialog unLockNewFishAwardDialogScript =
				unLockNewFishAwardDialog.GetComponent<UnLockNewFishAwardDialog>();

			unLockNewFishAwardDialogScript.InitInfo(tag, unlockFishMaxLevel, diamondsAmount,
				PlayerPrefsUtils.GetTotalDiamonds(),
				isDouble =>
				{
					//设置最高解锁的鱼等级,服务端返回最高级即为AppConst.nextlevel2
					ApiRepository.Instance.UpgradeFishLevel(isDouble == true ? 1 : 0, unlockFishMaxLevel - 1, serverFishUnlockMaxLevel =>
					{
						MessageManager.SendIsUpgradeDialogShowing(false);
						//更新头部currenty数量
						MessageManager.SendRefreshMainPageCurrencyMsg(2, 0, true);
						if (gameObject != null)
						{
							try
							{
								DoCombine(removeFishObj, tag);
							}
							catch (Exception)
							{
								throw;
							}
						}

						DialogHelper.Dismiss(unLockNewFishAwardDialog);
					}, (code, msg) =>
					{
						// Code 1 still completes the merge, but with special type 0, then resets
						// the dialog's request flag and dismisses it. Any other code resets the
						// flag, shows a network error and leaves the dialog open with both fish
						// still waiting.
						if (code == 1)
						{
							//隐藏加载动画
							MessageManager.SendIsUpgradeDialogShowing(false);
							if (gameObject != null)
							{
								try
								{
									DoCombine(removeFishObj, 0);
								}
								catch (Exception)
								{
									throw;
								}
							}

							if (null != unLockNewFishAwardDialog &&
							    null != unLockNewFishAwardDialog.GetComponent<UnLockNewFishAwardDialog>())
							{
								unLockNewFishAwardDialog.GetComponent<UnLockNewFishAwardDialog>()
									.ResetRequestingTag();
							}

							DialogHelper.Dismiss(unLockNewFishAwardDialog);
						}
						else
						{
							if (null != unLockNewFishAwardDialog &&
							    null != unLockNewFishAwardDialog.GetComponent<UnLockNewFishAwardDialog>())
							{
								unLockNewFishAwardDialog.GetComponent<UnLockNewFishAwardDialog>()
									.ResetRequestingTag();
							}

							ToastManager.ShowNetError();
						}
					});
				});
		}


		/**
	     * “回收”
	     */
		private void DoRecoveryFish(Vector3 globalMousePos)
		{
			// Looks for the recycle target within a fifth of the tile width. A fish at or above
			// the highest unlocked level is refused, and the code after the loop returns the tile
			// to its start.
			Collider2D[] allColliders =
				Physics2D.OverlapCircleAll(globalMousePos, SizeConvertUtils.Instance.ConvertScaleSize(gameObject.GetComponent<RectTransform>().rect.size.x) / 5);

			if (allColliders.Length != 0)
			{
				foreach (Collider2D otherCollider in allColliders)
				{
					RecoveryFish fish = otherCollider.gameObject.GetComponent<RecoveryFish>();
					if (fish != null)
					{
						if (mFishModel.level >= PlayerPrefsUtils.GetMaxUnLockFishLevel())
						{
							ToastManager.GetInstance().CreatToast("当前解锁最高等\n级鱼不能回收");
							break;
						}

						// The position is reset before hiding; the callback gets the object, the
						// refund for this level from fishRecycleCoin, and the level.
						rt.localPosition = beginDragPosition;
						gameObject.SetActive(false);
						recoveryFishAction?.Invoke(gameObject,
							AppConst.fishRecycleCoin[mFishModel.level],
							mFishModel.level);
						return;
					}
				}

				rt.localPosition = beginDragPosition;
				DoStand();
			}
			else
			{
				rt.localPosition = beginDragPosition;
				DoStand();
			}
		}
	}
}
