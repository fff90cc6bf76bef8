/*
 * Serializable shapes for a paged invite history response. The root holds a code, a message and
 * one page, and each page carries its paging numbers plus a list of invited-user rows, with
 * inviteTime kept as text.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class InviteHistoryEntityListItem{

		public string userId;

		public string name;

		public string avatar;

		public string inviteTime;

		public int inviteStatus;
	}

	[System.Serializable]
	public class InviteHistoryEntity{

		public int currPage;

		public int pageSize;

		public int total;

		public List<InviteHistoryEntityListItem> list;
	}

	[System.Serializable]
	public class InviteHistoryEntityRoot{

		public int code;

		public string message;

		public InviteHistoryEntity data;
	}

}
