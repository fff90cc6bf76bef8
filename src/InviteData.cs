/*
 * Response shapes for the invite screens. They cover the summary (invite code, valid invite count
 * and award) and two paged lists, earnings per invitee and invite records, each with current page,
 * page size, total and items.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class InviteData
{
    public string userId;
    public string inviteCode;
    public int validUserNum;
    public int inviteAward;
}

[Serializable]
public class InviteRoot
{
    public int code;
    public string message;
    public InviteData data;
}

[Serializable]
public class InviteEarnListItem
{
    public string userId;
    public string name;
    public string avatar;
    public int levelNum;
    /// <summary>
    /// awardTotal arrives as text, unlike the integer inviteAward in the summary.
    /// </summary>
    public string awardTotal;
}

[Serializable]
public class InviteEarnData
{
    public int currPage;
    public int pageSize;
    public int total;
    public List<InviteEarnListItem> list;
}

[Serializable]
public class InviteEarnRoot
{
    public int code;
    public string message;
    public InviteEarnData data;
}

[Serializable]
public class InviteRecordListItem
{
    public string userId;
    public string name;
    public string avatar;
    public string inviteTime;
    /// <summary>
    /// inviteStatus is an integer code whose values are not interpreted here.
    /// </summary>
    public int inviteStatus;
}

[Serializable]
public class InviteRecordData
{
    public int currPage;
    public int pageSize;

    public int total;

    public List<InviteRecordListItem> list;
}

[Serializable]
public class InviteRecordRoot
{
    public int code;
    public string message;
    public InviteRecordData data;
}
