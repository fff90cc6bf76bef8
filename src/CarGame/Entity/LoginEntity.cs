/*
 * Serializable login response: the root wraps a code and message around a LoginEntity whose fields
 * are all strings, so authenticated and locked arrive as text, unlike the bool fields in
 * UserInfoEntity.
 */
namespace CarGame.Entity{
	[System.Serializable]
	public class LoginEntity{

		public string authenticated;

		public string faked;

		public string createTime;

		public string inviteCode;

		public string ip;

		public string nickname;

		public string avatar;

		public string locked;

		public string deviceId;

		public string userId;

		public string token;
	}

	[System.Serializable]
	public class LoginEntityRoot{

		public int code;

		public string message;

		public LoginEntity data;
	}
}
