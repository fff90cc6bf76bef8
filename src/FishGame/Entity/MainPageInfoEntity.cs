/*
 * Serializable data for the main page. A player record holds coins, diamonds, level, the fish pool
 * as level and type pairs, and online-reward and pit counters, and a response root wraps it.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class FishPoolItem
    {
        public int fishLevel;
        public int fishType;
    }

    [Serializable]
    public class MainPageInfoEntity
    {
        public string avatar;
        public double coin;
        public int diamond;
        public List<FishPoolItem> fishPool;
        public int level;
        public string name;
        public string userId;
        public int bonusEarningYesterday; //昨日收益
        public bool hasOnlineRewards;
        public long onlineTimeLeftSec; //下一次获取在线领取时间
        public int lockPitCount; //锁住的鱼池数
        public int pitBoxDiamondCount; //宝箱钻石数
    }

    [Serializable]
    public class MainPageInfoEntityRoot
    {
        public int code;
        public string message;
        /// <summary>
        /// This field's type is CommonLibrary.Entity.MainPageInfoEntity, not the class declared
        /// above, so deserializing this root fills that other type.
        /// </summary>
        public CommonLibrary.Entity.MainPageInfoEntity data;
    }
}
