/*
 * The full luck-draw prize table: data is a list of prize rows, each with amount, probability,
 * type and displayOrder.
 */
using System;
using System.Collections.Generic;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class LuckDrawRewardEntityDataItem
    {
        public int id;
        public string prizeName;
        public int amount;
        /// <summary>
        /// probability arrives as a string, so it must be parsed before any arithmetic.
        /// </summary>
        public string probability;
        public int displayOrder;
        public int type;
        public string createTime;
        public string updateTime;
    }

    [Serializable]
    public class LuckDrawRewardEntityRoot
    {
        public int code;
        public string message;
        public List<LuckDrawRewardEntityDataItem> data;
    }
}
