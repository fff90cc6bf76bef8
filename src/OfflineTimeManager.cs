/*
 * Measures how long the app was away, using UnbiasedTime and a timestamp kept in PlayerPrefs under
 * "LastTime". The timestamp is written on quit and on pause. On resume the elapsed whole minutes
 * are sent to ApiRepository.OfflineAward, and a successful reply opens the offline award popup
 * with the coin amount.
 */
using UnityEngine;
using System;

public class OfflineTimeManager : MonoBehaviour
{
    static OfflineTimeManager _instance;
    /// <summary>
    /// Looks up the scene object on first access and caches it; it returns null while no such
    /// object exists.
    /// </summary>
    public static OfflineTimeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<OfflineTimeManager>();
            }
            return _instance;
        }
    }

    void OnApplicationQuit()
    {
        // Stored as DateTime.ToBinary text, which GetOfflineTimeToInt reads back with FromBinary.
        // The same unbiased clock that it compares with.
        PlayerPrefs.SetString("LastTime", UnbiasedTime.Instance.Now().ToBinary().ToString());
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            PlayerPrefs.SetString("LastTime", UnbiasedTime.Instance.Now().ToBinary().ToString());
        }
        else
        {
            int time = GetOfflineTimeToInt();
            if (time > 0)
            {
                // Only a positive whole-minute gap calls the server. The reply's coin value
                // arrives as a string and is parsed to int, and the failure callback does nothing.
                ApiRepository.Instance.OfflineAward(time, (coin) =>
                {
                    SingletonTemplate<PopupsManager>.Instance.ShowOfflineAwardPopups(int.Parse(coin));
                },
                (ret, msg) =>
                {

                });
            }
        }
    }

    /// <summary>
    /// 获取时间差
    /// </summary>
    /// <param name="type">时间类型</param>
    /// <returns></returns>
    public int GetOfflineTimeToInt(TimeType type = TimeType.Minute)
    {
        DateTime currentTime = UnbiasedTime.Instance.Now();
        // With no stored LastTime the default is the current time itself, so the gap is zero.
        DateTime lastTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastTime", currentTime.ToBinary().ToString())));
        TimeSpan timespan = currentTime.Subtract(lastTime);

        // The casts truncate toward zero, so 90 seconds gives 1 minute or 0 hours.
        switch (type)
        {
            case TimeType.Hour:
                return (int)timespan.TotalHours;
            case TimeType.Minute:
                return (int)timespan.TotalMinutes;
            case TimeType.Second:
                return (int)timespan.TotalSeconds;
            default:
                return (int)timespan.TotalMinutes;
        }
    }

    /// <summary>
    /// Computes the same gap as GetOfflineTimeToInt without truncation, so 90 seconds gives 1.5
    /// minutes.
    /// </summary>
    public double GetOfflineTimeToDouble(TimeType type = TimeType.Minute)
    {
        DateTime currentTime = UnbiasedTime.Instance.Now();
        DateTime lastTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastTime", currentTime.ToBinary().ToString())));
        TimeSpan timespan = currentTime.Subtract(lastTime);

        switch (type)
        {
            case TimeType.Hour:
                return timespan.TotalHours;
            case TimeType.Minute:
                return timespan.TotalMinutes;
            case TimeType.Second:
                return timespan.TotalSeconds;
            default:
                return timespan.TotalMinutes;
        }
    }

}
