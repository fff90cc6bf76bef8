/// <summary>
/// Daily award response shape: status code, message, and one award with amount, currency type and
/// ad flag.
/// </summary>
[System.Serializable]
public class DailyAwardData
{
    public int amount;
    public int currencyType;
    public bool hasAd;
}

[System.Serializable]
public class DailyAwardRoot
{
    public int code;
    public string message;
    public DailyAwardData data;
}
