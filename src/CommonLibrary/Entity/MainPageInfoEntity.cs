/*
 * Aggregated front-page state for the current user: level, currencies, income rate, level-up
 * targets, timed bonus and online-reward countdowns, inside an envelope that carries responseId.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class MainPageInfoEntity
    {
        public string userId;
        public string name;
        public string avatar;
        public int level;
        public int diamond;
        public int coin;
        public int outputLimit;
        public int coinPerSec;
        public int nextLevelRequiredCoin;
        public int nextDrawLevel;
        public int nextDrawLevelAward;
        /// <summary>
        /// Among the countdown fields, upgradeToSeeAds and onlineTimeLeftSec are long while
        /// timeLimitBonusSecLeft is int.
        /// </summary>
        public int timeLimitBonusSecLeft;
        /// <summary>
        /// timeLimitBonusDiamond is float while timeLimitBonusDiamondTotal is int, so only the
        /// first can hold fractions.
        /// </summary>
        public float timeLimitBonusDiamond;
        public int timeLimitBonusDiamondTotal;
        public int levelUpCoin;
        public long upgradeToSeeAds;
        public int bonusEarningYesterday;
        public bool hasOnlineRewards;
        public long onlineTimeLeftSec;
    }

    [Serializable]
    public class MainPageInfoEntityRoot
    {
        public int code;
        public string responseId;
        public MainPageInfoEntity data;
        public string message;
    }
}
