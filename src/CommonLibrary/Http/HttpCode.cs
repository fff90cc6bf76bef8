namespace CommonLibrary.Http
{
    /// <summary>
    /// Result codes read from server replies. SUCCESS is 0, and every other constant names one
    /// failure reason. The constants are not in numeric order (32 and 47 come after 69), so check
    /// the whole list for a value before adding one. A constant's name carries only its number, so
    /// its comment is the only record of what it means.
    /// </summary>
    public static class HttpCode
    {
        /// <summary>
        /// user data接口
        /// </summary>
        public const int SUCCESS = 0;
        /// <summary>
        /// 暗号 码, 不能使用
        /// </summary>
        public const int CODE_5 = 5;
        /// <summary>
        /// 没有该现金提现池子
        /// </summary>
        public const int CODE_42 = 42;
        /// <summary>
        /// 该现金提现池子配置错误
        /// </summary>
        public const int CODE_43 = 43;
        /// <summary>
        /// 该用户硬核通配置有误(一定是广告用户, 配置使用的硬核通机制查资料; 一定是硬核通奖励)
        /// </summary>
        public const int CODE_49 = 49;
        /// <summary>
        ///  当前渠道没有配置使用该投资房
        /// </summary>
        public const int CODE_60 = 60;
        /// <summary>
        /// 该投资房没有找到有效的时间阶段
        /// </summary>
        public const int CODE_61 = 61;
        /// <summary>
        ///  没有有效的广告id
        /// </summary>
        public const int CODE_62 = 62;
        /// <summary>
        ///  没有该用户对应的奖励
        /// </summary>
        public const int CODE_63 = 63;
        /// <summary>
        ///  没有有效的概率
        /// </summary>
        public const int CODE_64 = 64;
        /// <summary>
        ///  没有找到首日金额设置
        /// </summary>
        public const int CODE_68 = 68;
        /// <summary>
        ///  没有找到该虚拟货币
        /// </summary>
        public const int CODE_69 = 69;
        /// <summary>
        ///  当日奖励取钱幸运码次数已用完
        /// </summary>
        public const int CODE_32 = 32;
        /// <summary>
        ///  没有配置广告id(幸运码用)
        /// </summary>
        public const int CODE_47 = 47;
        /// <summary>
        ///  没有找到对应的点击红利
        /// </summary>
        public const int CODE_71 = 71;
        /// <summary>
        ///  没有找到该用户对应点击红利的配置
        /// </summary>
        public const int CODE_72 = 72;
        /// <summary>
        ///  没有找到该用户对应时间阶段的点击红利的配置
        /// </summary>
        public const int CODE_73 = 73;
        /// <summary>
        ///  没有找到需要弹窗奖励信息
        /// </summary>
        public const int CODE_74 = 74;
        /// <summary>
        ///  没有找到指定奖励信息
        /// </summary>
        public const int CODE_75 = 75;
        /// <summary>
        ///  激励视频暗号无效
        /// </summary>
        public const int CODE_81 = 81;
    }
}
