/*
 * Serializable data for a guest login response. The root holds a code, a message and one user
 * record with identifiers, account flags and a token. Several flags are strings and isGuest is an
 * int.
 */
using System;

namespace FishGame.Entity
{
    [Serializable]
    public class GuestLoginEntity
    {
        public string authenticated;
        public string faked;
        public int isGuest;
        public string createTime;
        public int level;
        public string appId;
        public string inviteCode;
        public string ip;
        public string locked;
        public string guestId;
        public string userId;
        public string token;
    }

    [Serializable]
    public class GuestLoginEntityRoot
    {
        public int code;
        public string message;
        public GuestLoginEntity data;
    }
}
