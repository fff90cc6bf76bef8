/*
 * Keeps the login token, user id, cached fish and main-page JSON, and the music and vibration
 * switches in PlayerPrefs under fixed keys; string getters return an empty string when unset, and
 * both switches default to on.
 */
using UnityEngine;

public class PlayerPrefsUtils 
{
    public static bool IsLogin()
    {
        // Being logged in means only that a non-empty token is stored.
        return !string.IsNullOrEmpty(GetToken());
    }

    public static void SaveUserId(string id)
    {
        PlayerPrefs.SetString("userId", id);
    }

    public static string GetUserId()
    {
        return PlayerPrefs.GetString("userId", "");
    }

    public static void SaveToken(string token)
    {
        PlayerPrefs.SetString("token", token);
    }

    public static string GetToken()
    {
        return PlayerPrefs.GetString("token", "");
    }

    public static void SaveFishInfo(string info)
    {
        PlayerPrefs.SetString("fishInfo", info);
    }

    public static string GetFishInfo()
    {
        return PlayerPrefs.GetString("fishInfo", "");
    }

    public static void SaveMainPageInfo(string info)
    {
        PlayerPrefs.SetString("mainPageInfo", info);
    }

    public static string GetMainPageInfo()
    {
        return PlayerPrefs.GetString("mainPageInfo", "");
    }

    public static void ClearAllUserInfo()
    {
        // Removes just the token, so IsLogin turns false while the user id and cached JSON remain.
        PlayerPrefs.DeleteKey("token");
    }
    public static void ClearAllInfo()
    {
        // Also erases the switches and keys other classes write, such as claimGold and lastCoin.
        PlayerPrefs.DeleteAll();
    }

    #region "设置开关的值"
    public static bool MusicEnable()
    {
        return PlayerPrefs.GetInt("music", 1) == 1;
    }

    public static bool VibratorEnable()
    {
        return PlayerPrefs.GetInt("vibrator", 1) == 1;
    }

    public static void SavaMusicSwitchState(bool b)
    {
        PlayerPrefs.SetInt("music", b ? 1 : 0);
    }

    public static void SavaVibratorSwitchState(bool b)
    {
        PlayerPrefs.SetInt("vibrator", b ? 1 : 0);
    }

    #endregion
}
