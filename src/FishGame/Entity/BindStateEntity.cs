/*
 * Serializable data object with a single flag for whether WeChat is bound.
 */
using System;

namespace FishGame.Entity
{
    /// <summary>
    /// 账号绑定状态
    /// </summary>
    [Serializable]
    public class BindStateEntity
    {
        public bool WeChat;
    }
}
