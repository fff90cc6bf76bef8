/*
 * Serializable ranking response: data pairs a single CurrentRank entry with a list of RankListItem
 * rows and an integer rank.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class CurrentRank{

		public int level;

		public string name;

		public string avatar;

		public string userId;
	}

	[System.Serializable]
	public class RankListItem{

		public int level;

		public string name;

		public int id;

		public string avatar;

		public string userId;
	}

	[System.Serializable]
	public class RankListEntityData{

		/// <summary>
		/// CurrentRank has the same fields as RankListItem except id.
		/// </summary>
		public CurrentRank current;

		public List<RankListItem> rankList;

		public int rank;
	}

	[System.Serializable]
	public class RankListEntityRoot{

		public int code;

		public string message;

		public RankListEntityData data;
	}
}
