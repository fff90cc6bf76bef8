/*
 * Serializable shapes for a paged invite income response, with the same layout as the invite
 * history types. The root holds a code, a message and one page, and each row pairs a user with
 * levelNum and awardTotal integers.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class InviteIncomeEntityListItem{

		public string userId;

		public string name;

		public string avatar;

		public int levelNum;

		public int awardTotal;
	}

	[System.Serializable]
	public class InviteIncomeEntity{

		public int currPage;

		public int pageSize;

		public int total;

		public List<InviteIncomeEntityListItem> list;
	}

	[System.Serializable]
	public class InviteIncomeEntityRoot{

		public int code;

		public string message;

		public InviteIncomeEntity data;
	}

}
