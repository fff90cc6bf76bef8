/*
 * A click-coin reward result and its envelope, which also carries responseId; field names must
 * stay equal to the response keys.
 */
using System;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class ClickCoinEntity
    {
        public int amount;
        public int currencyType;
        public bool hasAd;
    }

    [Serializable]
    public class ClickCoinEntityRoot
    {
        public int code;
        public string responseId;
        public ClickCoinEntity data;
        public string message;
    }
}
