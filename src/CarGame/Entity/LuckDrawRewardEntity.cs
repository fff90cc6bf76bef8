/*
 * Serializable response whose data is a list of draw prize rows; amount is an int here, while
 * probability and both times are strings.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class LuckDrawRewardEntityDataItem{

		public int id;

		public string prizeName;

		public int amount;

		public string probability;

		public int displayOrder;

		public int type;

		public string createTime;

		public string updateTime;
	}

	[System.Serializable]
	public class LuckDrawRewardEntityRoot{

		public int code;

		public string message;

		public List<LuckDrawRewardEntityDataItem> data;
	}

}
