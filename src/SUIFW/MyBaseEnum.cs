namespace SUIFW
{
    /// <summary>
    /// 基类窗体类型
    /// </summary>
    public enum UIFormType
    {
        /// <summary>
        /// 0正常页面，不固定、每次都出栈
        /// </summary>
        Normal,

        /// <summary>
        /// 1固定页面,全屏,点返回按扭可以出栈
        /// </summary>
        Fixed,

        /// <summary>
        /// 2弹出窗口,点返回按扭不出栈
        /// </summary>
        PopUp,
    }

    /// <summary>
    /// 窗体显示模式
    /// </summary>
    public enum UIFormShowMode
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal,

        /// <summary>
        /// 反向切换
        /// </summary>
        ReverseChange,

        /// <summary>
        /// 隐藏其他
        /// </summary>
        HideOther,
    }

    /// <summary>
    /// 窗体透明属性
    /// </summary>
    public enum UIFormLucenyType
    {
        /// <summary>
        /// 完全透明
        /// </summary>
        Lucency,

        /// <summary>
        /// 半透明
        /// </summary>
        Translucence,

        /// <summary>
        /// 不透明
        /// </summary>
        ImPenetrable,

        /// <summary>
        /// 穿透
        /// </summary>
        Pentrate,
    }
}
