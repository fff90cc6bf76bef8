/*
 * An achievement task page in which each item ties a task to a user, with a level range,
 * completion counters and a reward amount.
 */
using System;
using System.Collections.Generic;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class UserAchievementTaskListItem
    {
        /// <summary>
        /// completed is an int, not a bool, so its values come as numbers.
        /// </summary>
        public int completed;
        public int completedTimes;
        public string createTime;
        public int id;
        /// <summary>
        /// levelStart and levelEnd are sent alongside userLevel, and nothing here checks that
        /// userLevel lies between them.
        /// </summary>
        public int levelEnd;
        public int levelStart;
        public int rewardAmount;
        public int taskId;
        public string taskName;
        public int type;
        public string userId;
        public int userLevel;
    }

    [Serializable]
    public class TaskListEntity
    {
        public List<UserAchievementTaskListItem> userAchievementTaskList;
    }

    [Serializable]
    public class TaskListEntityRoot
    {
        public int code;
        public string message;
        public TaskListEntity data;
    }
}
