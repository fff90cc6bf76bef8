/*
 * Saves the current UnbiasedTime reading to PlayerPrefs whenever the app quits or pauses, so
 * GetOfflineSeconds can later report how long it was away, and formats second counts as clock
 * text. The timestamp is stored under offlineTime as the string form of DateTime.ToBinary.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{

    #region 单例模式
    private TimeManager()
    {
    }

    /// <summary>
    /// Returns the instance held in the nested class's static field.
    /// </summary>
    public static TimeManager Instance
    {
        get { return Nested.instance; }
    }

    private class Nested
    {
        public Nested() { }
        internal static readonly TimeManager instance = new TimeManager();
    }
    #endregion

    void Awake()
    {
        Debug.Log("TimeManager--Awake");
    }

    void OnApplicationQuit()
    {
        Debug.Log("TimeManager--OnApplicationQuit");

        PlayerPrefs.SetString("offlineTime", UnbiasedTime.Instance.Now().ToBinary().ToString());
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {

            Debug.Log("TimeManager--OnApplicationPause");

            PlayerPrefs.SetString("offlineTime", UnbiasedTime.Instance.Now().ToBinary().ToString());
        }
    }

    public int GetOfflineSeconds()
    {
        DateTime now = UnbiasedTime.Instance.Now();

        // With no saved value, the default is now itself, so the result is 0 seconds.
        DateTime past = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("offlineTime", now.ToBinary().ToString())));


        TimeSpan ts = now.Subtract(past);

        // Fractional seconds are truncated toward zero.
        return (int)ts.TotalSeconds;
    }

    /// <summary>
    /// Type 1 gives only the seconds within the minute, type 2 gives mm:ss without hours, and any
    /// other type gives hh:mm:ss; for example 3725 gives 05, 02:05 and 01:02:05.
    /// </summary>
    public string FormatTime(int totalSeconds, int type)
    {
        int AllHour = totalSeconds / 3600;
        string showAllHour = AllHour < 10 ? "0" + AllHour : AllHour.ToString();

        int AllMinute = (totalSeconds - AllHour * 3600) / 60;
        string showAllMinute = AllMinute < 10 ? "0" + AllMinute : AllMinute.ToString();

        int AllSecond = totalSeconds - AllHour * 3600 - AllMinute * 60;
        string showAllSecond = AllSecond < 10 ? "0" + AllSecond : AllSecond.ToString();

        if (type == 1)
        {
            return string.Format("{0}", showAllSecond);
        }
        if (type == 2)
        {
            return string.Format("{0}:{1}", showAllMinute, showAllSecond);
        }
        return string.Format("{0}:{1}:{2}", showAllHour, showAllMinute, showAllSecond);
    }
}
