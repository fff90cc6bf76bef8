namespace CommonLibrary.Utils
{
    /// <summary>
    /// 统计上报：注册和登录事件，与 CounterUtils 的注册/登录计数在同一处调用。
    /// No tracking SDK is part of the project, so each event is written to the log.
    /// </summary>
    public class TrackingUtils
    {
        public static void Init()
        {
            LogUtils.Log("Tracking->init");
        }

        public static void Register(string userId)
        {
            LogUtils.Log("Tracking->register->" + userId);
        }

        public static void Login(string userId)
        {
            LogUtils.Log("Tracking->login->" + userId);
        }
    }
}
