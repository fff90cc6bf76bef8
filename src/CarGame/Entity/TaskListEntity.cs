/*
 * Serializable task list response: data wraps a single list of achievement task rows.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class UserAchievementTaskListItem{

		/// <summary>
		/// completed is an int rather than a bool, and sits next to a separate completedTimes
		/// count.
		/// </summary>
		public int completed;

		public int completedTimes;

		public string createTime;

		public int id;

		/// <summary>
		/// levelStart and levelEnd give a level range as two integers, with userLevel alongside on
		/// the same row.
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

	[System.Serializable]
	public class TaskListEntity{

		public List<UserAchievementTaskListItem> userAchievementTaskList;
	}

	[System.Serializable]
	public class TaskListEntityRoot{

		public int code;

		public string message;

		public TaskListEntity data;
	}
}
