/*
 * Serializable data for the wallet page. It holds diamond totals for now, today and overall, plus
 * a history list whose items record coin and diamond amounts, a type and an addOrSub marker. The
 * root adds a code and a message.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class DiamondAwardHistoryListItem
    {
        public int id;
        public string userId;
        public int type;
        public int coin;
        public int diamond;
        public string createTime;
        public string updateTime;
        public int addOrSub;
    }

    [Serializable]
    public class WalletPageEntity
    {
        public int diamond;
        public int todayDiamond;
        public int cumulative;
        public List<DiamondAwardHistoryListItem> awardHistoryList;
    }

    [Serializable]
    public class WalletPageEntityRoot
    {
        public int code;
        public string message;
        public WalletPageEntity data;
    }
}
