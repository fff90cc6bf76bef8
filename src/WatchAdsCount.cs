/// <summary>
/// Ad-watch count response: the current count and the limit, with a code and a message.
/// </summary>
[System.Serializable]
public class WatchAdsData
{
    public int current;
    public int limit;
}

[System.Serializable]
public class WatchAdsRoot
{
    public int code;
    public string message;
    public WatchAdsData data;
}
