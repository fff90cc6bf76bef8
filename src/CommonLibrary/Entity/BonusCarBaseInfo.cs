/*
 * Bonus-car earnings totals, wrapped in a code/message/data envelope; the public fields on
 * [Serializable] classes let a name-based JSON mapper fill each one by its exact key.
 */
using System;


namespace CommonLibrary.Entity
{
    [Serializable]
    public class BonusCarBaseInfo
    {
        public int historicalTotalRevenue;
        public int outputToday;
        public int todayWithOutput;
        public int totalNetwork;
        public int totalRevenueYesterday;
        public double yesterdayEarnings;
    }

    [Serializable]
    public class BonusCarBaseInfoRoot
    {
        public int code;
        public string message;
        public BonusCarBaseInfo data;
    }
}
