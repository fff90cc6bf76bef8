/*
 * Response shapes for sign-in: coins, timing and a status for each period, plus the award result
 * with an id, a type and the amount as text.
 */
using System.Collections.Generic;

[System.Serializable]
public class StatusListItem
{
    public int period;
    public int status;
    public string time;
}

[System.Serializable]
public class SigninData
{
    public int coins;

    public List<StatusListItem> statusList;

    public int timing;
}

[System.Serializable]
public class SigninRoot
{
    public int code;
    public string message;
    public SigninData data;
}

[System.Serializable]
public class GetAwardData
{
    /// <summary>
    /// amount is text, and the turntable popup shows it exactly as received.
    /// </summary>
    public string amount;
    public int id;
    public int type;
}

[System.Serializable]
public class GetAwardRoot
{
    public int code;
    public string message;
    public GetAwardData data;
}
