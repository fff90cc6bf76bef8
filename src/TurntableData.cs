/*
 * Response shapes for the turntable prize list: each prize has an id, display name, amount,
 * probability as text, display order and type.
 */
using System.Collections.Generic;

[System.Serializable]
public class TurntableListItem
{
    public int id;
    public string prizeName;
    public int amount;
    public string probability;
    public int displayOrder;
    public int type;
    public string createTime;
    public string updateTime;
    public string appId;
}

[System.Serializable]
public class TurntableRoot
{
    public int code;
    public string message;
    public List<TurntableListItem> data;
}
