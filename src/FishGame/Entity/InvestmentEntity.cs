/*
 * Serializable data for an investment list response. InvestmentItemScript reads each entry's
 * state, time limit, time left and watchAd flag to lay out and wire its row.
 */
using System;
using System.Collections.Generic;

namespace FishGame.Entity
{
    [Serializable]
    public class InvestmentEntity
    {
        public string appId;
        public double awardAmount;
        public int awardType;
        public string name;
        public int state;
        public int timeLimit;
        public int timeLeft;
        public int id;
        public bool watchAd;
    }

    [Serializable]
    public class InvestmentEntityRoot
    {
        public int code;
        public string message;
        public List<InvestmentEntity> data;
    }
}
