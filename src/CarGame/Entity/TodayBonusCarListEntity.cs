/*
 * Serializable response whose data is a bare list of rows, each holding an operateTime, name and
 * avatar string.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class TodayBonusCarListEntity{

		public string operateTime;

		public string name;

		public string avatar;
	}

	[System.Serializable]
	public class TodayBonusCarListEntityRoot {

		public int code;

		public string message;

		public List<TodayBonusCarListEntity> data;
	}
}
