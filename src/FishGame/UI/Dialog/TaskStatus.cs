namespace FishGame.UI.Dialog
{
    /// <summary>
    /// 游戏任务状态，与 GameTaskEntity.state 比较。
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// 未完成，去完成
        /// </summary>
        GOTO = 0,

        /// <summary>
        /// 已完成，可领取奖励
        /// </summary>
        CLAIM_AWARD = 1,

        /// <summary>
        /// 奖励已领取，任务结束
        /// </summary>
        TASK_OVER = 2,
    }
}
