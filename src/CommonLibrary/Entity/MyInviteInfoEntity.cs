/*
 * The user's own invite code, count of valid invitees and accumulated invite award, wrapped in the
 * standard code/message/data envelope.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace CommonLibrary.Entity
{
    [Serializable]
    public class MyInviteInfoEntity
    {
        public string userId;
        public string inviteCode;
        public int validUserNum;
        public int inviteAward;
    }

    [Serializable]
    public class MyInviteInfoEntityRoot
    {
        public int code;
        public string message;
        public MyInviteInfoEntity data;
    }
}
