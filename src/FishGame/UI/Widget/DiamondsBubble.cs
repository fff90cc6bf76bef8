/*
 * A floating reward bubble that holds either coins or diamonds. Awake rolls the type and amount
 * and sets the sprite and label. StartAnim records the resting position and turns on the bobbing
 * in Update. A click passes the type and amount to the callback given to
 * SetClaimDiamondsSuccessAction; the bubble grants nothing itself.
 */
using System;
using CommonLibrary.Utils;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace FishGame.UI.Widget
{
    public class DiamondsBubble : MonoBehaviour
    {
        /// <summary>
        /// Direction state: 1 means moving up, 2 means moving down.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Stays -1 until Awake; then 0 means coins and 1 means diamonds.
        /// </summary>
        private int bubbleType = -1;
        private Action<int, double> ClaimDiamondsSuccessAction;
        public Image bubbleBg;
        public Text txtAward;
        private Vector2 startPosition;
        private double awardAmount;


        private bool isStart = false;

        public void SetClaimDiamondsSuccessAction(Action<int, double> ClaimDiamondsSuccessAction)
        {
            this.ClaimDiamondsSuccessAction = ClaimDiamondsSuccessAction;
        }

        void Awake()
        {
            if (Random.value > Constant.AppConst.fishBubbleDiamondPossibility)
            {
                bubbleType = 0;
                bubbleBg.sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_coins_bubble");
                double fishIncomeSec = PlayerPrefsUtils.GetFishIncomeSec();
                // A coin bubble is worth two minutes of the stored per-second fish income; for
                // example, 50 per second gives 6000.
                awardAmount = fishIncomeSec * 120;
                txtAward.text = "+" + CoinsConvertUtils.TransUnit(awardAmount);
            }
            else
            {
                bubbleType = 1;
                bubbleBg.sprite = ResourcesMgr.GetInstance().LoadResource<Sprite>("UI/Sprite/icon_diamonds_bubble");
                // The integer overload of Range excludes its upper bound, so diamond bubbles give
                // 20 to 29.
                awardAmount = Random.Range(20, 30);
                txtAward.text = "+" + awardAmount;
            }
        }

        public void StartAnim() {
            // Call this after the bubble has been placed, because the bob range is measured from
            // this position.
            startPosition = this.transform.localPosition;
            isStart = true;
        }

        void Update()
        {
            if (!isStart)
            {
                return;
            }
            if (index == 1)
            {
                // Rises at 35 scaled units per second until it is 40 above the start, then falls
                // at 40 scaled units per second back to the start, and repeats.
                transform.Translate(Vector2.up * Time.deltaTime * SizeConvertUtils.Instance.ConvertScaleSize(35f), Space.Self);
                if (transform.localPosition.y >= startPosition.y + 40)
                {
                    index = 2;
                }
            }
            else
            {
                transform.Translate(Vector2.down * Time.deltaTime * SizeConvertUtils.Instance.ConvertScaleSize(40f), Space.Self);
                if (transform.localPosition.y <= startPosition.y)
                {
                    index = 1;
                }
            }
        }

        public void OnDiamondsBubbleClickEvent()
        {
            // Nothing happens if no callback has been set.
            ClaimDiamondsSuccessAction?.Invoke(bubbleType, awardAmount);
        }
    }
}
