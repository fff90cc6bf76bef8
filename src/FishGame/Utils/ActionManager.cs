/*
 * A single shared instance that reports in-game actions to the server through
 * ApiRepository.RecordAction, with the action_* constants as action type codes. SendAction drops
 * the response and the error code and message and calls the matching callback with no arguments,
 * so both callbacks must be non-null.
 */
using System;
using CommonLibrary.Http;
using UnityEngine;

namespace FishGame.Utils
{
    /// <summary>
    /// 游戏内行为管理类
    /// </summary>
    public class ActionManager
    {
        public const int action_sign = 4;

        public const int action_ad_signin = 5;

        public const int action_ad_common = 6;

        public const int action_click_shake = 15;

        public const int action_click_balloon = 16;

        public const int action_next_level_draw_diamonds = 18;
        public const int action_luck_draw = 7;


        private ActionManager()
        {
        }

        public static ActionManager Instance => Nested.instance;

        /// <summary>
        /// The runtime runs this static initializer only once, so Instance always returns the same
        /// object.
        /// </summary>
        private class Nested
        {
            public Nested()
            {
            }

            internal static readonly ActionManager instance = new ActionManager();
        }

        public void SendAction(int operateType, int actionType, Action successAction, Action failedAction)
        {
            ApiRepository.Instance.RecordAction(operateType, actionType, s => { successAction(); },
                (c, m) => { failedAction(); });
        }
    }
}
