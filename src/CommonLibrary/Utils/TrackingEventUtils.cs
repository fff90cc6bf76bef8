namespace CommonLibrary.Utils
{
    /// <summary>
    /// 统计事件名，作为 ADShowUtils.ShowAD 的 trackEvent 参数。
    /// </summary>
    public class TrackingEventUtils
    {
        //转盘
        public const string ZHUANPAN = "zhuanpan";
    }
}
