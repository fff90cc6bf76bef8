/*
 * Today's bonus-car winners: data is a list of entries with name, avatar and operateTime, a string
 * that needs parsing before use as a time.
 */
using System;
using System.Collections.Generic;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class TodayBonusCarListEntity
    {
        public string operateTime;
        public string name;
        public string avatar;
    }

    [Serializable]
    public class TodayBonusCarListEntityRoot
    {
        public int code;
        public string message;
        public List<TodayBonusCarListEntity> data;
    }
}
