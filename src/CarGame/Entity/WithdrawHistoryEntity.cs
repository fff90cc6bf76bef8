/*
 * Serializable paged withdraw history response: data holds a content list of withdraw rows plus
 * page bookkeeping in a nested pageable and sort object. Several paging flags, such as last,
 * first, paged and unpaged, are typed as strings, not bools.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class WithdrawHistoryEntityContentItem{

		public int id;

		public string withdrawId;

		public string userId;

		public int state;

		/// <summary>
		/// amount is a double, unlike the int amount fields in ClickCoinEntity and
		/// LuckDrawRewardEntityDataItem.
		/// </summary>
		public double amount;

		public int withdrawType;

		public string createTime;

		public string updateTime;

		public string subMsg;
	}

	[System.Serializable]
	public class WithdrawHistoryEntityPageable{

		public WithdrawHistoryEntitySort sort;

		public int pageSize;

		public int pageNumber;

		public int offset;

		public string unpaged;

		public string paged;
	}

	[System.Serializable]
	public class WithdrawHistoryEntitySort{

		public string sorted;

		public string unsorted;
	}

	[System.Serializable]
	public class WithdrawHistoryEntityData{

		public List<WithdrawHistoryEntityContentItem> content;

		public WithdrawHistoryEntityPageable pageable;

		public string last;

		public int totalPages;

		public int totalElements;

		public string first;

		public WithdrawHistoryEntitySort sort;

		public int numberOfElements;

		public int size;

		public int number;
	}

	[System.Serializable]
	public class WithdrawHistoryEntityRoot{

		public int code;

		public string message;

		public WithdrawHistoryEntityData data;
	}
}
