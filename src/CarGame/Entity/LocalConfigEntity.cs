namespace CarGame.Entity{
	[System.Serializable]
	public class LocalConfigEntity{

		/// <summary>
		/// 气球产生间隔秒数
		/// </summary>
		public int ballonIntervalSec;

		/// <summary>
		/// 气球剩余领取个数
		/// </summary>
		public int balloonTodayLeft;

		/// <summary>
		/// 现金币剩余个数
		/// </summary>
		public int clickCoinLeft;

		/// <summary>
		/// 现金币冻结秒数
		/// </summary>
		public int clickCoinFrozenSec;

		/// <summary>
		/// 是否已绑定微信
		/// </summary>
		public bool hasWallet;
	}

	[System.Serializable]
	public class LocalConfigRoot{

		public int code;

		public string responseId;

		public LocalConfigEntity data;

		public string message;
	}
}
