/*
 * Serializable data object whose one double field holds the claimed amount.
 */
using System;

namespace FishGame.Entity
{
    /// <summary>
    /// 领取活跃宝箱的结果：获得的数量（小宝箱为鱼币，大宝箱为钻石）。
    /// </summary>
    [Serializable]
    public class DailyActiveBoxClaimEntity
    {
        public double amount;
    }
}
