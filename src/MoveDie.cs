public enum MoveDie {
	
	/// <summary>
	/// 左移
	/// </summary>
	Left = 0,

	/// <summary>
	/// 右移
	/// </summary>
	Right = 1
}
