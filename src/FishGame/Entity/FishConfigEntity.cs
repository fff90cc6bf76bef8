/*
 * Serializable data holders for per-level fish configuration, in two shapes. The first entry type
 * carries pricing, production and unlock fields, and its root only wraps a list. The second entry
 * type carries similar values under different field names, and its root also holds a response code
 * and message. Nothing here converts one shape into the other, so the field names in each class
 * have to match the keys of the data they are filled from.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class FishConfigEntity
    {
        public int level;
        public string name;
        public double produceCoins;
        public int produceInterval;
        public double produceSec;
        public double coinPrice; //购买价格
        public double priceMultiple;
        public int coinsUnLockLevel;
        public int diamondsUnLockLevel;
        public double recyclePrice;
        public int diamondPrice;
        public int upgradeDiamonds;
    }

    [Serializable]
    public class FishConfigEntityRoot
    {
        public List<FishConfigEntity> data;
    }

    #region FishConfigEntityForHttp

    [Serializable]
    public class FishConfigEntityForHttp
    {
        public int coinTimes;
        public int diamondPrice;
        public int diamondPurchaseLevel;
        public int diamondTimes;
        public int goldPurchaseLevel;
        public int id;
        public string levelName;
        public int levelNum;
        public double odds;
        public double output;
        public int outputInterval;
        public double price;
        public double recoveryPrice;
        public double secondEarnings;
        public int upgradeDiamonds;
    }

    [Serializable]
    public class FishConfigEntityForHttpRoot
    {
        public int code;
        public string message;
        public List<FishConfigEntityForHttp> data;
    }

    #endregion
}
