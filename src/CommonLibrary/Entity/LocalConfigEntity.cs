/*
 * Global settings fetched in one response: timers in seconds, remaining daily counts, feature
 * switches, ad limits and probability values, inside an envelope that also carries responseId.
 */
using System;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class LocalConfigEntity
    {
        /// <summary>
        /// Keep the ballon spelling, since the field is matched by this exact key; balloonTodayLeft
        /// below is spelled differently.
        /// </summary>
        public int ballonIntervalSec;
        public int balloonTodayLeft;
        public int clickCoinLeft;
        public int clickCoinFrozenSec;
        public bool hasWallet;
        public bool dailyAdIntervalLimit;
        public bool dailyAdTimesLimit;
        public int autoCombineBuffTotalTime;
        public int accelerateBuffTotalTime;
        public int loveStarsBuffTotalTime;
        public int flyBoxIntervalTime;
        /// <summary>
        /// These arrays arrive with whatever length the response sends, so check Length before
        /// indexing.
        /// </summary>
        public int[] eggMachineAdsConfig;
        public float[] loveStarsBuffData;
        /// <summary>
        /// The possibility fields are plain floats, and nothing here limits their range.
        /// </summary>
        public float fishMarketAdsPossibility;
        public float fishBubbleDiamondPossibility;
        public int luckyDrawTimes;
        public bool counterSwitch;
        public bool nineCaseSwitch;
        public float pitBoxDiamondPossibility;
    }

    [Serializable]
    public class LocalConfigRoot
    {
        public int code;
        public string responseId;
        public LocalConfigEntity data;
        public string message;
    }
}
