/*
 * Login response payload with identity, device and session token fields; every field, the flags
 * included, is a string.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class LoginEntity
    {
        /// <summary>
        /// authenticated and locked are strings here but bool in UserInfoEntity, so reading them
        /// here means comparing text, not testing true/false.
        /// </summary>
        public string authenticated;
        public string faked;
        public string createTime;
        public string inviteCode;
        public string ip;
        public string nickname;
        public string avatar;
        public string locked;
        public string deviceId;
        public string userId;
        public string token;
    }

    [Serializable]
    public class LoginEntityRoot
    {
        public int code;
        public string message;
        public LoginEntity data;
    }
}
