/*
 * Counts down against real time since startup. Start records the start instant, and CurrentTime
 * works out the remaining seconds on each read instead of ticking, so nothing has to be updated
 * per frame.
 */
using UnityEngine;

namespace FishGame.UI.Widget
{
    /// <summary>
    /// 倒计时：不是组件，由使用者在 Update 里读取 CurrentTime 和 IsTimeUp。
    /// 按真实时间（realtimeSinceStartup）计时，不受 timeScale 影响。
    /// </summary>
    public class CountDownTimer
    {
        private readonly float _duration;
        private float _startTime;
        private bool _isStarted;

        /// <param name="second">倒计时秒数</param>
        /// <param name="isAutoCycle">到时后从头再计时：不支持，调用者传 false</param>
        /// <param name="isAutoStart">创建后是否立即开始</param>
        public CountDownTimer(int second, bool isAutoCycle, bool isAutoStart)
        {
            _duration = second;
            if (isAutoStart)
            {
                Start();
            }
        }

        /// <summary>
        /// 从头开始计时
        /// </summary>
        public void Start()
        {
            // Calling Start again restarts the full duration from now.
            _startTime = Time.realtimeSinceStartup;
            _isStarted = true;
        }

        /// <summary>
        /// 剩余秒数，未开始时为总时长，到时后为 0
        /// </summary>
        public float CurrentTime
        {
            get
            {
                if (!_isStarted)
                {
                    return _duration;
                }

                float passed = Time.realtimeSinceStartup - _startTime;
                // For example, a 10-second timer read 3.5 s after Start returns 6.5, and any read
                // after 10 s is clamped to 0.
                return Mathf.Max(0, _duration - passed);
            }
        }

        public bool IsTimeUp
        {
            // The _isStarted check matters for a 0-second timer that was never started: it reports
            // 0 remaining but is not time-up.
            get { return _isStarted && CurrentTime <= 0; }
        }
    }
}
