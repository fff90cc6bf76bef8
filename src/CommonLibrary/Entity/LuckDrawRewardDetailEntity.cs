/*
 * A single luck-draw prize result in an envelope; amount is a string here, unlike the int amount
 * in LuckDrawRewardEntityDataItem.
 */
using System;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class LuckDrawRewardDetailEntity
    {
        public int id;
        public string amount;
        public int type;
    }

    [Serializable]
    public class LuckDrawRewardDetailEntityRoot
    {
        public int code;
        public string message;
        public LuckDrawRewardDetailEntity data;
    }
}
