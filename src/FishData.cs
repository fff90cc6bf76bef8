/*
 * Response shapes for the fish info request: per-level coin, output, limit and reward settings,
 * balloon and click-coin counters, the wallet flag and the user id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FishListItem
{
    public string appId;
    public int coin;
    public int coinPerSec;
    public string createTime;
    public int diamondReward;
    public int id;
    public int levelCoin;
    public string levelName;
    public int levelNum;
    public int outputLimit;
    public int shakeCoin;
    public int signCoin;
    public int timeLimit;
}

[Serializable]
public class FishData
{
    public int ballonIntervalSec;
    public int balloonTodayLeft;
    public int clickCoinFrozenSec;
    public int clickCoinLeft;
    public List<FishListItem> levelList;
    public bool hasWallet;
    public string userId;
}

[Serializable]
public class FishRoot
{
    public int code;
    public string message;
    public FishData data;
}
