/*
 * One page of invitees with their level and award total, using the same paging fields and envelope
 * as the invite-history types.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class InviteIncomeEntityListItem
    {
        public string userId;
        public string name;
        public string avatar;
        public int levelNum;
        /// <summary>
        /// awardTotal is int, so award amounts arrive here as whole numbers.
        /// </summary>
        public int awardTotal;
    }

    [Serializable]
    public class InviteIncomeEntity
    {
        public int currPage;
        public int pageSize;
        public int total;
        public List<InviteIncomeEntityListItem> list;
    }

    [Serializable]
    public class InviteIncomeEntityRoot
    {
        public int code;
        public string message;
        public InviteIncomeEntity data;
    }
}
