/// <summary>
/// Response shape for the main page request: avatar, name and level, coin and diamond balances,
/// coin rate, map id, next level and draw thresholds, and time-limited bonus values.
/// </summary>
[System.Serializable]
public class MainPageData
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
public class MainPageRoot
{
    public int code;
    public string message;
    public MainPageData data;
}
