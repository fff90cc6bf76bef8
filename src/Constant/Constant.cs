namespace Constant
{
    public class Constant
    {
        /// <summary>
        /// 弹窗类型，作为 CounterUtils.SendPopupUpCounter / SendPopupUpDoubleCounter 的 type（1 鱼币弹窗，2 钻石弹窗）。
        /// </summary>
        public enum PopupUpID
        {
            /// <summary>
            /// 鱼币宝箱弹窗
            /// </summary>
            ShowCoinBox = 1,
        }
    }
}
