/*
 * Serializable response shapes: ClickCoinEntityRoot carries a status code, response id and message
 * around a ClickCoinEntity payload.
 */
namespace CarGame.Entity{
	[System.Serializable]
	public class ClickCoinEntity{

		public int amount;

		public int currencyType;

		public bool hasAd;
	}

	[System.Serializable]
	public class ClickCoinEntityRoot{

		public int code;

		public string responseId;

		public ClickCoinEntity data;

		public string message;
	}
}
