/*
 * Serializable data for an online-reward list. Each entry has a time, a diamond amount, timestamps
 * and the flag and arrive booleans, wrapped with a code and a message.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class OnlineRewardEntity
    {
        public int id;
        public int time;
        public int diamond;
        public string createTime;
        public string updateTime;
        public string appId;
        public bool flag;
        public bool arrive;
    }

    [Serializable]
    public class OnlineRewardEntityRoot
    {
        public int code;
        public string message;
        public List<OnlineRewardEntity> data;
    }
}
