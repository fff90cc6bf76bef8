/*
 * Serializable response wrapping one draw reward with an id, a type and an amount held as text.
 */
namespace CarGame.Entity{
	[System.Serializable]
	public class LuckDrawRewardDetailEntity{

		public int id;

		public string amount;

		public int type;
	}

	[System.Serializable]
	public class LuckDrawRewardDetailEntityRoot{

		public int code;

		public string message;

		public LuckDrawRewardDetailEntity data;
	}
}
