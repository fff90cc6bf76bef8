/*
 * Serializable data for a task list response. Each entry holds the task's identity, display order,
 * coin and diamond rewards, and completion counts. The root wraps the list with a code and a
 * message.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class GameTaskEntity
    {
        public string appId;
        public int completionTimes;
        public string createTime;
        public int displayOrder;
        public int id;
        public int isComplete;
        public double rewardCoins;
        public int rewardDiamond;
        public int state;
        public string taskName;
        public int type;
        public int userCompletionTimes;
        public string userId;
    }

    [Serializable]
    public class GameTaskEntityRoot
    {
        public int code;
        public string message;
        public List<GameTaskEntity> data;
    }
}
