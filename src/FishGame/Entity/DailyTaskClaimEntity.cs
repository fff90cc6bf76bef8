/*
 * Serializable data object with one integer field for the diamonds granted.
 */
using System;

namespace FishGame.Entity
{
    /// <summary>
    /// 领取日常任务奖励的结果：获得的钻石数。
    /// </summary>
    [Serializable]
    public class DailyTaskClaimEntity
    {
        public int diamond;
    }
}
