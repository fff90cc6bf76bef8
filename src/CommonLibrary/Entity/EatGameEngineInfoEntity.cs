/*
 * Eat-game counters (count, adsCount, ttl) and their envelope; all three are int, so fractional
 * values would not fit.
 */
using System;


namespace CommonLibrary.Entity
{
    [Serializable]
    public class EatGameEngineInfoEntity
    {
        public int count;
        public int adsCount;
        public int ttl;
    }

    [Serializable]
    public class EatGameEngineInfoEntityRoot
    {
        public int code;
        public string message;
        public EatGameEngineInfoEntity data;
    }
}
