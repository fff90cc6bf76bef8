using System.Collections.Generic;

/// <summary>
/// One entry of the fish collection; hasDiamond arrives as text, not a boolean.
/// </summary>
[System.Serializable]
public class FishCollectDataItem
{
    public int level;//等级
    public string name;//名称
    public int status;//状态：0：解锁 1：点击解锁 2.点击购买
    public string hasDiamond;//是否满足条件（true ：已满足 false：未满足）
    public int locked;//0：解锁 1：隐藏（未解锁）
}

[System.Serializable]
public class FishCollectRoot
{
    public int code;
    public string message;
    public List<FishCollectDataItem> data;
}
