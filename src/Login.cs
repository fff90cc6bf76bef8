/// <summary>
/// Response shapes for guest login, third-party login or registration, and verification-code
/// checks. Each root wraps its data with a code and a message. GuestData's isGuest and guestId are
/// integers, while flags such as authenticated, faked and locked arrive as strings.
/// </summary>
[System.Serializable]
public class GuestData
{
    public string authenticated;
    public string faked;
    public int isGuest;
    public string createTime;
    public string inviteCode;
    public string ip;
    public string locked;
    public int guestId;
    public string userId;
    /// <summary>
    /// Token returned by guest login. LoginData and VerifyCodeData carry one too.
    /// </summary>
    public string token;
}

[System.Serializable]
public class GuestRoot
{
    public int code;
    public string message;
    public GuestData data;
}

[System.Serializable]
public class LoginData
{
    public string authenticated;
    public string faked;
    public int level;
    public string ip;
    public string avatar;
    public string userId;
    public string token;
    public string createTime;
    public string appId;
    public string inviteCode;
    public string nickname;
    public int id;
    public string locked;
}

[System.Serializable]
public class LoginRoot
{
    public int code;
    public string message;
    public LoginData data;
}


[System.Serializable]
public class VerifyCodeData
{
    public string token;
    public bool newUser;
    public string userId;
}

[System.Serializable]
public class VerifyCodeRoot
{
    public int code;
    public string message;
    public VerifyCodeData data;
}
