/*
 * Check-in list: data is a list with one SignStateEntity per slot, each holding its reward amount,
 * state, box and a today flag.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class SignStateEntity
    {
        /// <summary>
        /// amount is double, so fractional rewards are kept.
        /// </summary>
        public double amount;
        public int current;
        public int index;
        public int state;
        public int type;
        public int box;
        public bool today;
        public string day;
    }

    [Serializable]
    public class SignStateEntityRoot
    {
        public int code;
        public string message;
        public List<SignStateEntity> data;
    }
}
