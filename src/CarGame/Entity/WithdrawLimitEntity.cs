/*
 * Serializable withdraw limit response: data carries diamond and rmb integers, novice fields and a
 * list of limit options. Each option has a double limit, a count, a type, a state and two bool
 * flags.
 */
using System;
using System.Collections.Generic;
namespace CarGame.Entity{
	[System.Serializable]
	public class LimitAndCountListItem{

		public double limit;

		public int count;

		public int type;

		public int state;

		public bool isNovice;

		public bool isSelected;
	}

	[System.Serializable]
	public class WithdrawLimitEntity{

		public int diamond;

		public int rmb;

		public bool novice;

		public double noviceLimit;

		public List<LimitAndCountListItem> limitAndCountList;

		public string weChatPay;

		public string weChatSwitch;
	}

	[System.Serializable]
	public class WithdrawLimitEntityRoot{

		public int code;

		public string message;

		public WithdrawLimitEntity data;
	}
}
