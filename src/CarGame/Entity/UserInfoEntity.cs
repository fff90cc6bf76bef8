/*
 * Serializable user profile response; unlike LoginEntity, locked and authenticated are bool, and
 * level, coin and diamond are integers.
 */
namespace CarGame.Entity{
	[System.Serializable]
	public class UserInfoEntity{

		public string userId;

		public string name;

		public string avatar;

		public int level;

		public int coin;

		public int diamond;

		public bool locked;

		public string inviteCode;

		public bool authenticated;
	}

	[System.Serializable]
	public class UserInfoEntityRoot{

		public int code;

		public string responseId;

		public UserInfoEntity data;

		public string message;
	}
}
