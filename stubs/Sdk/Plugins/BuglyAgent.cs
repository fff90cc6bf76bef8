// Stand-in for the Bugly crash-reporting agent: nothing is reported off the machine, so its set-up calls do nothing.
public sealed class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
    }

    public static void InitWithAppId(string appId)
    {
    }

    public static void EnableExceptionHandler()
    {
    }
}
