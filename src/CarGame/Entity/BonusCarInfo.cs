/*
 * Serializable data holders: BonusCarBaseInfoRoot pairs a result code and message with a
 * BonusCarBaseInfo carrying six integer figures.
 */
using System;
using UnityEngine;

namespace CarGame.Entity
{
    /// <summary>
    /// 分红车主页database实体类
    /// </summary>
    [Serializable]
    public class BonusCarBaseInfo
    {
        public int historicalTotalRevenue;
        public int outputToday;
        public int todayWithOutput;
        public int totalNetwork;
        public int totalRevenueYesterday;
        public int yesterdayEarnings;
    }

    /// <summary>
    /// [Serializable] lets Unity's JsonUtility fill these public fields by name.
    /// </summary>
    [Serializable]
    public class BonusCarBaseInfoRoot
    {
        public int code;
        public string message;
        public BonusCarBaseInfo data;
    }
}
