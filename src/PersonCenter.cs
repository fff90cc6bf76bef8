/// <summary>
/// Response shape for the personal info request: identity, avatar, invite code, level, and coin and
/// diamond balances, with authenticated and locked as strings.
/// </summary>
[System.Serializable]
public class PersonCenterData
{
    public string appId;
    public string authenticated;
    public string avatar;
    public int coin;
    public int diamond;
    public string inviteCode;
    public int level;
    public string locked;
    public string name;
    public string userId;
}

[System.Serializable]
public class PersonCenterRoot
{
    public int code;
    public string message;
    public PersonCenterData data;
}
