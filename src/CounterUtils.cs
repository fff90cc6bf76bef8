/*
 * Reports analytics events. Each public method builds a string-to-string dictionary with userId
 * and any event fields, serializes it to JSON with LitJson, logs it, and passes the event name and
 * JSON to TGSDK.SendCounter. Register and login take the user id as an argument. The other methods
 * read it from PlayerPrefsUtils.GetUserId, so they send whatever id is stored at call time. The
 * private constants hold the event names, one for each method.
 */
using System.Collections.Generic;
using LitJson;
using Together;
using UnityEngine;

public class CounterUtils
{
    //注册成功
    private const string counter_register = "fish_register";

    // 登录
    private const string counter_login = "fish_login";
    
    //签到
    private const string counter_checkin = "fish_checkin";
    
    //游戏
    private const string counter_catch = "fish_catch";

    //分享
    private const string counter_share = "fish_invite_share";

    //功能点击
    private const string counter_func_click = "fish_func_click";

    //在线时长统计
    private const string counter_online = "fish_online";


    //注册成功
    public static void SendRegisterCounter(string userId)
    {
        // Uses the id passed in, not the one stored through PlayerPrefsUtils.
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", userId }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->fish_register->" + param);
        TGSDK.SendCounter(counter_register, param);
    }

    //登录
    public static void SendLoginCounter(string userId)
    {
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", userId }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->fish_login->" + param);
        TGSDK.SendCounter(counter_login, param);
    }

    //分享
    public static void SendShareCounter()
    {
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", PlayerPrefsUtils.GetUserId() }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->fish_invite_share->" + param);
        TGSDK.SendCounter(counter_share, param);
    }

    //签到
    public static void SendCheckInCounter(string period, bool watched_ad)
    {
        // The bool goes out as a string flag: true gives {"userId":…,"period":…,"watched_ad":"1"},
        // and false gives "0".
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", PlayerPrefsUtils.GetUserId() },
            { "period", period },
            { "watched_ad", watched_ad ? "1" : "0" }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->fish_checkin->" + param);
        TGSDK.SendCounter(counter_checkin, param);
    }

    //功能点击
    public static void SendFuncClickCounter(string type)
    {
        // type names the clicked feature and is sent exactly as given.
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", PlayerPrefsUtils.GetUserId() },
            { "type", type }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->fish_func_click->" + param);
        TGSDK.SendCounter(counter_func_click, param);
    }

    //在线时长统计
    public static void SendOnlineCounter(int record)
    {
        // The duration is sent as text under the key records, so 300 becomes "300". Its unit is
        // not fixed here.
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", PlayerPrefsUtils.GetUserId() },
            { "records", record.ToString() }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->在线时长统计：fish_online->" + param);
        TGSDK.SendCounter(counter_online, param);
    }

    //游戏
    public static void SendCatchFishCounter()
    {
        var dicStringParam = new Dictionary<string, string>
        {
            { "userId", PlayerPrefsUtils.GetUserId() }
        };
        var param = JsonMapper.ToJson(dicStringParam);
        Debug.Log("Counter->游戏次数：fish_catch->" + param);
        TGSDK.SendCounter(counter_catch, param);
    }
}
