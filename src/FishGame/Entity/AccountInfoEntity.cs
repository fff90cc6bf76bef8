/*
 * Serializable data object with one integer field for the diamond count.
 */
using System;

namespace FishGame.Entity
{
    /// <summary>
    /// 钻石库账户
    /// </summary>
    [Serializable]
    public class AccountInfoEntity
    {
        public int diamond;
    }
}
