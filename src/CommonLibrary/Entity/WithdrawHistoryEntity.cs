/*
 * Paged withdrawal history. data holds the content rows plus page metadata (pageable, sort,
 * totals, first and last) and sits inside the code/message/data envelope. The sort type appears
 * twice, once inside pageable and once at data level.
 */
using System;
using System.Collections.Generic;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class WithdrawHistoryEntityContentItem
    {
        public int id;
        public string withdrawId;
        public string userId;
        public int state;
        /// <summary>
        /// amount is double, so fractional sums are kept.
        /// </summary>
        public double amount;
        public int withdrawType;
        public string createTime;
        public string updateTime;
        public string subMsg;
    }

    [Serializable]
    public class WithdrawHistoryEntityPageable
    {
        public WithdrawHistoryEntitySort sort;
        public int pageSize;
        public int pageNumber;
        public int offset;
        /// <summary>
        /// unpaged and paged are strings rather than bools, as are first, last, sorted and
        /// unsorted, so all of them are read as text.
        /// </summary>
        public string unpaged;
        public string paged;
    }

    [Serializable]
    public class WithdrawHistoryEntitySort
    {
        public string sorted;
        public string unsorted;
    }

    [Serializable]
    public class WithdrawHistoryEntityData
    {
        public List<WithdrawHistoryEntityContentItem> content;
        public WithdrawHistoryEntityPageable pageable;
        public string last;
        public int totalPages;
        /// <summary>
        /// totalElements counts rows across all pages and numberOfElements counts rows in this
        /// page, so a short last page has numberOfElements below size.
        /// </summary>
        public int totalElements;
        public string first;
        public WithdrawHistoryEntitySort sort;
        public int numberOfElements;
        public int size;
        public int number;
    }

    [Serializable]
    public class WithdrawHistoryEntityRoot
    {
        public int code;
        public string message;
        public WithdrawHistoryEntityData data;
    }
}
