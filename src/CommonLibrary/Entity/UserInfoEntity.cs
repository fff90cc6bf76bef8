/*
 * Current user profile with currencies, invite state and guest identity, in an envelope that
 * carries responseId.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class UserInfoEntity
    {
        public string userId;
        public string name;
        public string avatar;
        public int level;
        public int coin;
        public int diamond;
        public bool locked;
        public string inviteCode;
        public bool authenticated;
        public bool fillInviteCode;
        public string guestId;
        /// <summary>
        /// isGuest is int while the neighbouring flags are bool, so it is tested as a number, not
        /// as true/false.
        /// </summary>
        public int isGuest;
    }

    [Serializable]
    public class UserInfoEntityRoot
    {
        public int code;
        public string responseId;
        public UserInfoEntity data;
        public string message;
    }
}
