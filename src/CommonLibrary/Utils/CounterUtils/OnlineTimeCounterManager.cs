/*
 * Reports foreground play time: it sends one online counter at Awake, then another after every 300
 * counted seconds, with records rising by one each time (0, 1, 2 and so on). OnApplicationPause
 * stops and resumes the count, so time spent in the background is skipped.
 */
using UnityEngine;

namespace CommonLibrary.Utils.CounterUtils
{
    /// <summary>
    /// 在线统计管理器
    /// </summary>
    public class OnlineTimeCounterManager : MonoBehaviour
    {
        private long periodTimeSeconds = 300;
        bool isRunning = true;
        int records = 0;

        void Awake()
        {
            //游戏启动时 先发一次统计
            CounterUtils.SendOnlineCounter(records);
            records++;
        }

        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                isRunning = false;
                Debug.Log("游戏进入后台");
            }
            else
            {
                isRunning = true;
                Debug.Log("游戏进入前台");
            }
        }

        private float countDownIntervalTime;

        private void Update()
        {
            if (isRunning)
            {
                countDownIntervalTime += Time.deltaTime;
                // Leftover time is dropped on reset. With 0.4 s frames a tick fires at 1.2 s and
                // 0.2 s is lost, so a period always runs at least 300 s.
                if (countDownIntervalTime >= 1f)
                {
                    periodTimeSeconds--;
                    countDownIntervalTime = 0;
                }

                if (periodTimeSeconds <= 0)
                {
                    CounterUtils.SendOnlineCounter(records);
                    records++;
                    periodTimeSeconds = 300;
                }
            }
        }
    }
}
