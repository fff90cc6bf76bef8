/*
 * Accumulates frame time while active; each time the total reaches 300 seconds it resets the
 * timer, increments the persisted online count and reports that count.
 */
using UnityEngine;

public class CountTimer : MonoBehaviour
{
    float timer;
    private void Awake()
    {
        timer = PlayerPrefs.GetFloat("timer", 0);
    }
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= 300)
        {
            PlayerPrefs.SetFloat("timer", 0);
            timer = PlayerPrefs.GetFloat("timer", 0);
            //5分钟发送一次在线次数
            int count = PlayerPrefs.GetInt("Count", 0) + 1;
            PlayerPrefs.SetInt("Count", count);
            CounterUtils.SendOnlineCounter(count);
        }
    }
}
