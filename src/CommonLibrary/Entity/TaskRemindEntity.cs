/*
 * Three reminder flags, one per task category (daily, game, total), in the standard envelope.
 */
using System;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class TaskRemindEntity
    {
        public bool dailyTask;
        public bool gameTask;
        public bool totalTask;
    }

    [Serializable]
    public class TaskRemindEntityRoot
    {
        public int code;
        public string message;
        public TaskRemindEntity data;
    }
}
