/*
 * Serializable data for a list of draw entries. Each entry has a name, an amount, a type, a
 * display order and timestamps, and keeps probability and grade as strings. The root adds a code
 * and a message.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class LuckdrawPanListEntity
    {
        public int id;
        public string name;
        public double amount;
        public string probability;
        public int displayOrder;
        public int type;
        public string createTime;
        public string updateTime;
        public string appId;
        public string grade;
        public int niceId;
    }

    [Serializable]
    public class LuckdrawPanListEntityRoot
    {
        public int code;
        public string message;
        public List<LuckdrawPanListEntity> data;
    }
}
