/*
 * Leaderboard response shapes: the player's own entry in current with their rank, and rankList,
 * shown in list order. Each entry has a level, name, avatar and user id.
 */
using System.Collections.Generic;

[System.Serializable]
public class Current
{
    public int level;
    public string name;
    public string avatar;
    public string userId;
}

[System.Serializable]
public class RankListItem
{
    public int level;
    public string name;
    public string avatar;
    public string userId;
}

[System.Serializable]
public class RanklistData
{
    public Current current;
    public List<RankListItem> rankList;
    public int rank;
}

public class RanklistRoot
{
    public int code;
    public string message;
    public RanklistData data;
}
