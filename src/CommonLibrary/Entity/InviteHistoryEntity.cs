/*
 * One page of invited users. Each list item is an invitee, and the page holder carries currPage,
 * pageSize and total for paging, all inside the usual code/message/data envelope.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class InviteHistoryEntityListItem
    {
        public string userId;
        public string name;
        public string avatar;
        public string inviteTime;
        public int inviteStatus;
    }

    [Serializable]
    public class InviteHistoryEntity
    {
        public int currPage;
        public int pageSize;
        public int total;
        /// <summary>
        /// Holds only the current page's items, while total counts across all pages, so list.Count
        /// may be below total.
        /// </summary>
        public List<InviteHistoryEntityListItem> list;
    }

    [Serializable]
    public class InviteHistoryEntityRoot
    {
        public int code;
        public string message;
        public InviteHistoryEntity data;
    }
}
