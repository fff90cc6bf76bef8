public enum TimeType {

	/// <summary>
	/// 小时部分
	/// </summary>
	Hour = 0,

	/// <summary>
	/// 分钟部分
	/// </summary>
	Minute = 1,

	/// <summary>
	/// 秒数部分
	/// </summary>
	Second = 2
}
