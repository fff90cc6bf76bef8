/*
 * Runs a looping bubble chest with one endless DOTween sequence: wait, show, slide linearly to the
 * mirrored x position, then hide and return to the start. A click sends a random fish or coin
 * award and restarts the cycle from the waiting step.
 */
using System.Collections.Generic;
using CommonLibrary.Utils;
using DG.Tweening;
using FishGame.Message;
using FishGame.UI.Widget;
using SUIFW;
using UnityEngine;

namespace UI.Widget
{
    /// <summary>
    /// 气泡宝箱（飞鱼）：每隔 AppConst.FlyBoxIntervalTime 秒从场景里摆放的位置出现，水平飞到对侧后消失，再重新计时。
    /// 飞行中点中后发 FlyFishReward 消息，数据为 Dictionary&lt;string, double&gt;
    /// {KeyAwardType: 0 鱼 / 1 鱼币, KeyAwardAmount}，由主页弹出奖励框。
    /// 计时用 DOTween，物体在场景中隐藏时也能开始计时。
    /// </summary>
    public class FlyFish : MonoBehaviour
    {
        // 飞过鱼池用时（秒）
        private const float FlyTime = 10f;

        // 奖励鱼的条数
        private const int AwardFishAmount = 2;

        // 奖励鱼币为每秒收益的倍数（同鱼币气泡）
        private const int AwardCoinsSeconds = 120;

        private bool _isInit;
        private Vector3 _startPosition;
        private Sequence _flySequence;

        /// <summary>
        /// 隐藏宝箱并重新开始计时，已经在计时或飞行中时从头开始。
        /// </summary>
        public void StartFlyWithDelay()
        {
            Init();

            if (_flySequence != null)
            {
                _flySequence.Kill();
            }

            Hide();
            // Mirrors x around the parent's origin, so a start of (300, 50, 0) flies to (-300, 50,
            // 0).
            Vector3 endPosition = new Vector3(-_startPosition.x, _startPosition.y, _startPosition.z);
            _flySequence = DOTween.Sequence();
            _flySequence.AppendInterval(Constant.AppConst.FlyBoxIntervalTime);
            _flySequence.AppendCallback(() => gameObject.SetActive(true));
            _flySequence.Append(transform.DOLocalMove(endPosition, FlyTime).SetEase(Ease.Linear));
            _flySequence.AppendCallback(Hide);
            // Loops forever; the last step hides the object and resets its position, so each round
            // repeats wait, show, fly from the same place.
            _flySequence.SetLoops(-1);
        }

        private void Init()
        {
            if (_isInit)
            {
                return;
            }

            _isInit = true;
            // The start position is read only on the first call, because a restart after a click
            // happens mid-flight, when localPosition is no longer the start.
            _startPosition = transform.localPosition;
            EventTriggerListener.Get(gameObject).onClick = m => OnFlyFishClickEvent();
        }

        private void Hide()
        {
            gameObject.SetActive(false);
            transform.localPosition = _startPosition;
        }

        private void OnFlyFishClickEvent()
        {
            Dictionary<string, double> awardParams = new Dictionary<string, double>();
            if (Random.value > 0.5f)
            {
                awardParams[CombinePanelBoxAward.KeyAwardType] = 0;
                awardParams[CombinePanelBoxAward.KeyAwardAmount] = AwardFishAmount;
            }
            else
            {
                awardParams[CombinePanelBoxAward.KeyAwardType] = 1;
                // Coins are 120 seconds of income, so at 5 per second the award is 600.
                awardParams[CombinePanelBoxAward.KeyAwardAmount] =
                    PlayerPrefsUtils.GetFishIncomeSec() * AwardCoinsSeconds;
            }

            // The cycle restarts before the message is sent, so the chest is already hidden and
            // cannot be clicked twice in one flight.
            StartFlyWithDelay();
            MessageCenter.SendMessage(MessageType.FlyFishReward,
                new KeyValuesUpdate(MessageType.FlyFishReward, awardParams));
        }

        /// <summary>
        /// Kills the endless sequence so its callbacks stop touching this object once it is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (_flySequence != null)
            {
                _flySequence.Kill();
            }
        }
    }
}
