using System.Security.Cryptography;


using System;

using CarGame.Entity;

using CarGame.Utils;
using CommonLibrary.Http;

namespace CarGame.Utils{
	/// <summary>
	/// 行为上报管理
	/// </summary>
	public class ActionManager{

		/// <summary>
		/// The private constructor makes Instance the only way to get this object.
		/// </summary>
		private ActionManager(){
		}

		/// <summary>
		/// The nested holder defers creation until Instance is first read. CLR type initialization
		/// makes that creation thread-safe.
		/// </summary>
		private class Nested{
			internal static readonly ActionManager instance = new ActionManager();
		}

		public static ActionManager Instance{
			get{
				return Nested.instance;
			}
		}

		/// <summary>
		/// 上报行为
		/// </summary>
		/// <param name="operateType">操作类型</param>
		/// <param name="actionType">行为类型</param>
		public void SendAction(int operateType, int actionType){
			// Fire and forget: both the result and any failure are dropped.
			ApiRepository.Instance.RecordAction(operateType, actionType, (string s) => { }, (int c, string m) => { });
		}

		/// <summary>
		/// 上报行为
		/// </summary>
		/// <param name="operateType">操作类型</param>
		/// <param name="actionType">行为类型</param>
		/// <param name="successAction">成功回调</param>
		/// <param name="failedAction">失败回调</param>
		public void SendAction(int operateType, int actionType, Action successAction, Action failedAction){
			// Both callbacks must be non-null. A null one throws when its reply arrives, not when
			// this is called.
			ApiRepository.Instance.RecordAction(operateType, actionType, (string s) => { successAction.Invoke(); }, (int c, string m) => { failedAction.Invoke(); });
		}

		/// <summary>
		/// 签到
		/// </summary>
		public const int action_sign = 4;

		/// <summary>
		/// 广告翻倍签到奖励
		/// </summary>
		public const int action_ad_signin = 5;

		/// <summary>
		/// 广告普通
		/// </summary>
		public const int action_ad_common = 6;

		/// <summary>
		/// 抖一抖
		/// </summary>
		public const int action_click_shake = 15;

		/// <summary>
		/// 领取气球
		/// </summary>
		public const int action_click_balloon = 16;

		/// <summary>
		/// 升级抽钻石
		/// </summary>
		public const int action_next_level_draw_diamonds = 18;

		/// <summary>
		/// 抽奖
		/// </summary>
		public const int action_luck_draw = 7;
	}
}
