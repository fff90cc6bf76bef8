/*
 * Response shapes for the withdrawal screen: diamond and rmb balances, the novice flag, payment
 * switches, and per-option limit, count, type and state entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class LimitAndCountList
{
    public double limit;
    public int count;
    public int type;
    public string state;
}

[System.Serializable]
public class WithdrawStateData
{
    public float diamond;
    public int rmb;
    public bool novice;
    public List<LimitAndCountList> limitAndCountList;
    public bool weChatPay;
    public bool weChatSwitch;
    public bool alipaySwitch;
    public string thirdParty;
}

[System.Serializable]
public class WithdrawStateRoot
{
    public int code;
    public string message;

    public WithdrawStateData data;
}
