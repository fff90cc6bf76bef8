public enum GameState {

	/// <summary>
	/// 准备状态
	/// </summary>
	Perpare = 0,

	/// <summary>
	/// 入水状态
	/// </summary>
	Dive = 1,

	/// <summary>
	/// 捞取状态
	/// </summary>
	Rise = 2,

	/// <summary>
	/// 计算收益状态
	/// </summary>
	CountFish = 3
}
