/// <summary>
/// Response shape for the depth increase request. Its fields match the main page data: coins,
/// diamonds, level progress, map id, draw thresholds and time-limited bonus values.
/// </summary>
[System.Serializable]
public class IncreaseDepthData
{
    public string avatar;
    public int bonusEarningYesterday;
    public int coin;
    public int coinPerSec;
    public int diamond;
    public string diamondFishShowUp;
    public int level;
    public int levelUpCoin;
    public int mapId;
    public string name;
    public int nextDrawLevel;
    public int nextDrawLevelAward;
    public int nextLevelRequiredCoin;
    public int outputLimit;
    public string timeLimitBonusDiamond;
    public int timeLimitBonusDiamondTotal;
    public int timeLimitBonusSecLeft;
    public string userId;
}

[System.Serializable]
public class IncreaseDepthRoot
{
    public int code;
    public string message;
    public IncreaseDepthData data;
}
