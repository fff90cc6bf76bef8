/*
 * Serializable shapes for syncing pond state. A root holds love stars, coins and a list of fish
 * levels. A sync model holds coins as a string and fish entries with a level and a type.
 */
using System;
using System.Collections.Generic;

namespace DefaultNamespace
{
    /// <summary>
    /// 鱼塘数据，联网数据同步用
    /// </summary>
    public class FishPoolInfo
    {
        /// <summary>
        /// 鱼塘数据对应
        /// </summary>
        [Serializable]
        public class FishPoolInfoRoot
        {
            public int loveStar;
            public int coins;
            public List<FishListItem> fishList;
        }
        
        /// <summary>
        /// 鱼塘的鱼数据
        /// </summary>
        [Serializable]
        public class FishListItem
        {
            public int fishLevel;
        }

    }
    
    [Serializable]
    public class FishSyncModel
    {
        public int fishLevel;
        //鱼的类型
        public int fishType;

        public FishSyncModel(int fishLevel, int fishType)
        {
            this.fishLevel = fishLevel;
            this.fishType = fishType;
        }
    }

    [Serializable]
    public class FishPoolSyncModel
    {
        public int loveStar;
        /// <summary>
        /// This coins field is a string while FishPoolInfoRoot.coins is an int, so whatever fills
        /// or reads it must convert between them.
        /// </summary>
        public string coins;
        public List<FishSyncModel> fishList;
    }
}
