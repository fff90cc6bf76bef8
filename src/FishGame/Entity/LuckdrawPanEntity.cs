/*
 * Serializable data for a single draw result: an id, an amount, a type and a countdown, wrapped
 * with a code and a message.
 */
using System;

namespace FishGame.Entity
{
    [Serializable]
    public class LuckdrawPanEntity
    {
        public int id;
        public int amount;
        public int type;
        public long countDown;
    }

    [Serializable]
    public class LuckdrawPanEntityRoot
    {
        public int code;
        public string message;
        public LuckdrawPanEntity data;
    }
}
