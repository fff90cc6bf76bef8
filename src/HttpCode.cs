public static class HttpCode {

	// 成功
	public const int SUCCESS = 0;

	// 0点未到还不能领钻石
	public const int CODE_42 = 42;

	// 倒计时未到，领钻石人数超过35人
	public const int CODE_43 = 43;

	// 用户不存在
	public const int CODE_60 = 60;

	//用户无资格领取金币{响应：非常抱歉，您今日的领取金币次数已达上限}
	public const int CODE_61 = 61;

	//任务已完成
	public const int CODE_62 = 62;

	// 今日签到次数用完，从32变过来
	public const int CODE_63 = 63;

	// 任务奖励领取错误，从47改过来
	public const int CODE_64 = 64;

	//系统忙碌,请稍后重试
	public const int CODE_32 = 32;

	// 任务奖励领取错误
	public const int CODE_47 = 47;
}
