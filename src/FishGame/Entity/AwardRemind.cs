/*
 * Serializable data: a TaskRemindEntity for task reminders plus one investment-room flag.
 */
using System;
using CommonLibrary.Entity;

namespace FishGame.Entity
{
    /// <summary>
    /// 主页红点提醒：任务（按任务组）和投资房。
    /// </summary>
    [Serializable]
    public class AwardRemind
    {
        public TaskRemindEntity taskRemind;
        public bool investRemind;
    }
}
