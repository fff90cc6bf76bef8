/*
 * Serializable sign state response: data holds a list of status rows, each with a period number, a
 * status code and a time string, plus timing and coins integers.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class StatusListItem{

		public int period;

		public int status;

		public string time;
	}

	[System.Serializable]
	public class SignStateEntity{

		public List<StatusListItem> statusList;

		public int timing;

		public int coins;
	}

	[System.Serializable]
	public class SignStateEntityRoot{

		public int code;

		public string message;

		public SignStateEntity data;
	}
}
