/*
 * Withdrawal options for the user: diamond and rmb balances, a novice limit, a list of limit
 * tiers, and payment channel switches.
 */
using System;
using System.Collections.Generic;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class LimitAndCountListItem
    {
        /// <summary>
        /// limit is double while count is int; isNovice and isSelected mark a tier by flag.
        /// </summary>
        public double limit;
        public int count;
        public int type;
        public int state;
        public bool isNovice;
        public bool isSelected;
    }

    [Serializable]
    public class WithdrawLimitEntity
    {
        public int diamond;
        public int rmb;
        public bool novice;
        public double noviceLimit;
        public List<LimitAndCountListItem> limitAndCountList;
        public bool weChatPay;
        public bool weChatSwitch;
        public bool alipaySwitch;
        public string thirdParty;
    }

    [Serializable]
    public class WithdrawLimitEntityRoot
    {
        public int code;
        public string message;
        public WithdrawLimitEntity data;
    }
}
