using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    /// <summary>
    /// One daily task row. taskId takes a Constant.DailyTaskIdEnum value; completed is 0 (go and
    /// do it), 1 (reward to claim) or 2 (claimed).
    /// </summary>
    [Serializable]
    public class UserDailyTaskInfosItem
    {
        public int taskId;
        public string taskName;
        public int activePoint;
        public int rewardDiamond;
        public int completed;
        public int completionTimes;
        public int limitTimes;
    }

    /// <summary>
    /// 日常任务：活跃值进度、两个活跃宝箱和任务列表。Box states: 0 locked, 1 claimable, 2 claimed.
    /// The small box pays coins and the big box diamonds.
    /// </summary>
    [Serializable]
    public class DailyTaskEntity
    {
        public int currentActivePoint;
        public int totalActivePoint;
        public int smallBoxState;
        public int bigBoxState;
        public double smallBoxAmount;
        public double bigBoxAmount;
        public List<UserDailyTaskInfosItem> userDailyTaskInfos;
    }
}
