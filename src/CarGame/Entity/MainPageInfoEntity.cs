namespace CarGame.Entity{
	[System.Serializable]
	public class MainPageInfoEntity{

		public string userId;

		public string name;

		public string avatar;

		/// <summary>
		/// 当前等级
		/// </summary>
		public int level;

		/// <summary>
		/// 钻石数
		/// </summary>
		public int diamond;

		/// <summary>
		/// 金币数
		/// </summary>
		public int coin;

		/// <summary>
		/// 挖宝出币速度上限
		/// </summary>
		public int outputLimit;

		/// <summary>
		/// 每秒币产出
		/// </summary>
		public int coinPerSec;

		/// <summary>
		/// 升级所需金币数
		/// </summary>
		public int nextLevelRequiredCoin;

		/// <summary>
		/// 下级抽奖等级
		/// </summary>
		public int nextDrawLevel;

		/// <summary>
		/// 下级等级奖励钻石
		/// </summary>
		public int nextDrawLevelAward;

		/// <summary>
		/// 昨日赚钻石数
		/// </summary>
		public int bonusEarningYesterday;

		/// <summary>
		/// 控制的剩余秒数
		/// </summary>
		public int timeLimitBonusSecLeft;

		/// <summary>
		/// 领钻石剩余钻石数
		/// </summary>
		public float timeLimitBonusDiamond;

		/// <summary>
		/// 领钻石时总钻石数
		/// </summary>
		public int timeLimitBonusDiamondTotal;

		/// <summary>
		/// 升级金币数
		/// </summary>
		public int levelUpCoin;

		/// <summary>
		/// Declared as long, unlike the int counters around it.
		/// </summary>
		public long upgradeToSeeAds;
	}

	[System.Serializable]
	public class MainPageInfoEntityRoot{


		public int code;

		public string responseId;

		public MainPageInfoEntity data;

		public string message;
	}
}
