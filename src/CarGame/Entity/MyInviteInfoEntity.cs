/*
 * Serializable response wrapping one user's invite summary: invite code, validUserNum count and
 * inviteAward integer.
 */
namespace CarGame.Entity{
	[System.Serializable]
	public class MyInviteInfoEntity{

		public string userId;

		public string inviteCode;

		public int validUserNum;

		public int inviteAward;
	}

	[System.Serializable]
	public class MyInviteInfoEntityRoot{

		public int code;

		public string message;

		public MyInviteInfoEntity data;
	}
}
