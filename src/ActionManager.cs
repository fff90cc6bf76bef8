/*
 * Sends player actions to the server through ApiRepository.RecordAction from a lazily built single
 * instance; the SendAction overloads differ only in whether an operate type is given and whether
 * the caller learns the outcome.
 */
using UnityEngine;
using System;

public class ActionManager
{
    public const int action_sign = 4;
    public const int action_ad_signin = 5;
    public const int action_ad_common = 6;
    public const int action_click_shake = 15;
    public const int action_luck_draw = 7;
    public const int action_diamondFish = 18;
    /// <summary>
    /// Nested's explicit static constructor delays building the single instance until Instance is
    /// first read.
    /// </summary>
    private ActionManager() { }
    public static ActionManager Instance
    {
        get { return Nested.instance; }
    }

    private class Nested
    {
        static Nested()
        {

        }
        internal static readonly ActionManager instance = new ActionManager();
    }

    public void SendAction(int operateType, int actionType)
    {
        ApiRepository.Instance.RecordAction(operateType, actionType,
            (s) =>
            {
            },
            (code, msg) =>
            {
            });
    }

    public void SendAction(int actionType)
    {
        ApiRepository.Instance.RecordAction(-1, actionType,
            (s) =>
            {
            },
            (code, msg) =>
            {
            });
    }
    /// <summary>
    /// Both callbacks are called without a null check, so neither may be null; the failure code and
    /// message are dropped.
    /// </summary>
    public void SendAction(int operateType, int actionType, System.Action successAction, System.Action failedAction)
    {
        ApiRepository.Instance.RecordAction(operateType, actionType,
            (s) =>
            {
                successAction();
            },
            (code, msg) =>
            {
                failedAction();
            });
    }
}
