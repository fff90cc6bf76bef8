/// <summary>
/// Holds app-wide identifiers as compile-time constants, plus mutable static flags shared across
/// screens: guest status and id, withdraw permission, and ad visibility, which defaults to true.
/// </summary>
public class AppConst
{
    public const string APP_ID = "YOUR_APP_ID";
    public const string APP_KEY = "YOUR_APP_KEY";
    public const string APP_SERCRET = "YOUR_APP_SECRET";
    public const string API_SERCRET = "YOUR_API_SECRET";
    public const string ZENRARO_ID = "YOUR_AD_PLATFORM_ID";
    public static bool isGuest;
    public static int guestId;
    public static bool canWithdraw;
    public static bool hasAds = true;
}
