/// <summary>
/// Response shapes for the dividend panel: integer network and revenue counts plus yesterday's
/// earnings as a float, wrapped with a code and a message.
/// </summary>
[System.Serializable]
public class DividendFishData
{
    public int historicalTotalRevenue;
    public int outputToday;
    public int todayWithOutput;
    public int totalNetwork;
    public int totalRevenueYesterday;
    public float yesterdayEarnings;
}

[System.Serializable]
public class DividendFisRoot
{
    public int code;
    public string message;
    public DividendFishData data;
}
