/*
 * Reports gameplay and analytics events through TGSDK.SendCounter, with one static method per
 * event. Every Send method takes the same path. It returns at once when AppConst.CounterSwitch is
 * off; otherwise it builds a string-to-string map holding the player's id plus that event's
 * fields, serializes the map with LitJson, logs it, and hands the event name and JSON to TGSDK.
 * The nested constant classes and enums hold the integer codes callers pass as type, location and
 * watched_ad; int parameters are only turned into decimal strings, never checked. No state is kept
 * between calls, so the methods can be called in any order.
 */
using System.Collections.Generic;
using Constant;
using LitJson;
using Together;
using UnityEngine;

namespace CommonLibrary.Utils.CounterUtils
{
    public class CounterUtils
    {
        /// <summary>
        /// These are the event names passed as the first argument to TGSDK.SendCounter. Each Send
        /// method below uses exactly one of them and no two methods share one, so changing a string
        /// changes the name that event is sent under.
        /// </summary>
        private const string counter_online = "game_online";
        private const string counter_active = "game_active";
        private const string counter_register = "game_register";
        private const string counter_loading = "game_loading";
        private const string counter_login = "game_login";
        private const string counter_merge = "game_merge_op";

        private const string counter_recycle = "game_recycle";

        //功能位点击统计
        private const string counter_func_click = "game_func_click";

        //广告/任务等点击统计
        private const string counter_flot_reward = "game_flot_reward";

        //弹窗按钮粘性
        private const string counter_button_click = "game_button_click";
        private const string counter_fish_buy = "game_fish_buy";

        //弹窗测试
        private const string counter_popup = "game_popup";

        //购买鲨鱼延时双倍
        private const string counter_popup_double = "game_popup_double";

        //签到
        private const string counter_checkin = "game_checkin";

        //任务
        private const string counter_task = "game_task";

        //彩票
        private const string counter_lottery = "game_lottery";

        //宝箱
        private const string counter_activity_reward = "game_activity_reward";

        //分享
        private const string counter_share = "game_share";


        //广告行为统计
        private const string counter_ad_action = "game_ad_action";


        //功能点击统计
        private const string counter_feature_click = "game_feature_click";

        /// <summary>
        /// Ad location codes. Values 1 to 18 carry the same names and numbers as in
        /// FeatureClickSceneId, and 19 to 21 exist only here.
        /// </summary>
        public class ActionADSceneId
        {
            public const int diamond_bubble = 1;
            public const int coin_bubble = 2;
            public const int fly_box = 3;
            public const int daily_task = 4;
            public const int game_task = 5;
            public const int active_box = 6;
            public const int sign = 7;
            public const int offline_award = 8;
            public const int join_investment = 9;
            public const int luckDraw_niudan = 10;
            public const int luckDraw_zhuanpan = 11;
            public const int online_award = 12;
            public const int love_buff = 13;
            public const int accelerate_buff = 14;
            public const int auto_combine_buff = 15;
            public const int store_buy_ad = 16;
            public const int pit_box_award = 17;
            public const int unlock_pit_box = 18;
            public const int eat_fish_add_engine = 19;
            public const int eat_fish_reborn = 20;
            public const int eat_fish_double_award = 21;
        }

        public class FeatureClickSceneId
        {
            public const int diamond_bubble = 1;
            public const int coin_bubble = 2;
            public const int fly_box = 3;
            public const int daily_task = 4;
            public const int game_task = 5;
            public const int active_box = 6;
            public const int sign = 7;
            public const int offline_award = 8;
            public const int join_investment = 9;
            public const int luckDraw_niudan = 10;
            public const int luckDraw_zhuanpan = 11;
            public const int online_award = 12;
            public const int love_buff = 13;
            public const int accelerate_buff = 14;
            public const int auto_combine_buff = 15;
            public const int store_buy_ad = 16;
            public const int pit_box_award = 17;
            public const int unlock_pit_box = 18;

            /// <summary>
            /// 19 is the one value whose name differs from ActionADSceneId, where 19 is
            /// eat_fish_add_engine, so the same number names different entries in the two classes.
            /// </summary>
            public const int eat_fish_play_game = 19;
        }

        /// <summary>
        /// Values for the watched_ad field; the Send methods write them into the JSON as "0" or
        /// "1".
        /// </summary>
        public class WatchedAdFlag
        {
            public const int watched_ad_no = 0;
            public const int watched_ad_yes = 1;
        }

        /// <summary>
        /// Ad locations by name: the ActionADSceneId codes.
        /// </summary>
        public enum AdID
        {
            /// <summary>
            /// OPEN_BOX is 3, the fly_box code, so (int)AdID.OPEN_BOX can be passed wherever an
            /// ActionADSceneId code is expected.
            /// </summary>
            OPEN_BOX = ActionADSceneId.fly_box,
        }

        /// <summary>
        /// Feature locations by name: the FeatureClickSceneId codes (the same numbers in
        /// ActionADSceneId, so they also serve as ad locations).
        /// </summary>
        public enum FeatureClickType
        {
            /// <summary>
            /// Casting to int yields 9, 17 and 18, and that number is what reaches the JSON when a
            /// member is passed to a Send method.
            /// </summary>
            InvestmentLimit = FeatureClickSceneId.join_investment,
            PitReward = FeatureClickSceneId.pit_box_award,
            UnLockPit = FeatureClickSceneId.unlock_pit_box,
        }

        /// <summary>
        /// watched_ad values by the action the ad pays for. Both are sent just before the ad
        /// shows, so both are WatchedAdFlag.watched_ad_yes.
        /// </summary>
        public enum AdActionType
        {
            /// <summary>
            /// Both members equal 1, so C# treats them as one value: AdAwardCoin == AdStartFreeTime
            /// is true, and turning the value back into a name cannot tell the two apart.
            /// </summary>
            AdAwardCoin = WatchedAdFlag.watched_ad_yes,
            AdStartFreeTime = WatchedAdFlag.watched_ad_yes,
        }

        /// <summary>
        /// record is sent as a running count: OnlineTimeCounterManager passes 0 at startup and one
        /// more after each period of counted play time.
        /// </summary>
        public static void SendOnlineCounter(int record)
        {
            // The switch is read on every call, so turning AppConst.CounterSwitch off makes every
            // Send method a no-op, with nothing logged and nothing sent.
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            // userId is read from PlayerPrefsUtils at send time rather than cached, so an id
            // stored later is picked up by the next event.
            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"records", record.ToString()}
            };

            // LitJson writes the map as a flat JSON object whose values are all strings; for
            // record 2 the records field is "2", not the number 2.
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->在线时长统计：" + counter_online + "->" + count_json);
            TGSDK.SendCounter(counter_online, count_json);
        }

        /// <summary>
        /// Carries only the userId, so the event name itself is the whole record.
        /// </summary>
        public static void SendActiveCounter()
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_active + "->" + count_json);
            TGSDK.SendCounter(counter_active, count_json);
        }

        /// <summary>
        /// Unlike the other methods, userId comes from the argument instead of PlayerPrefsUtils.
        /// The id sent is whatever the caller passes, even if PlayerPrefsUtils holds a different
        /// one or none.
        /// </summary>
        public static void SendRegisterCounter(string userId)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", userId}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_register + "->" + count_json);
            TGSDK.SendCounter(counter_register, count_json);
        }

        /// <summary>
        /// state is passed through unchecked as a decimal string, so 2 becomes "2" and a negative
        /// value goes out with its minus sign.
        /// </summary>
        public static void SendLoadingCounter(int state)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"state", state.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_loading + "->" + count_json);
            TGSDK.SendCounter(counter_loading, count_json);
        }

        /// <summary>
        /// type is sent unchecked in the same way; its meaning comes from the callers.
        /// </summary>
        public static void SendLoginCounter(int type)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_login + "->" + count_json);
            TGSDK.SendCounter(counter_login, count_json);
        }

        /// <summary>
        /// SendMergeCounter and SendRecycleCounter send only the userId, each under its own event
        /// name, so the event name alone tells the two apart.
        /// </summary>
        public static void SendMergeCounter()
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_merge + "->" + count_json);
            TGSDK.SendCounter(counter_merge, count_json);
        }

        public static void SendRecycleCounter()
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_recycle + "->" + count_json);
            TGSDK.SendCounter(counter_recycle, count_json);
        }

        /// <summary>
        /// type and watched_ad are sent as decimal strings. watched_ad takes a WatchedAdFlag value;
        /// left out (a dialog's close button) it is watched_ad_no.
        /// </summary>
        public static void SendFuncClickCounter(int type, int watched_ad = WatchedAdFlag.watched_ad_no)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()},
                {"watched_ad", watched_ad.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_func_click + "->" + count_json);
            TGSDK.SendCounter(counter_func_click, count_json);
        }


        /// <summary>
        /// Same payload as SendFuncClickCounter but with no default for watched_ad, so every caller
        /// must state whether an ad was watched.
        /// </summary>
        public static void SendFlotRewardCounter(int type, int watched_ad)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()},
                {"watched_ad", watched_ad.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_flot_reward + "->" + count_json);
            TGSDK.SendCounter(counter_flot_reward, count_json);
        }


        /// <summary>
        /// Only type is added beside the userId; the method does not check that the code is known.
        /// </summary>
        public static void SendButtonClickCounter(int type)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_button_click + "->" + count_json);
            TGSDK.SendCounter(counter_button_click, count_json);
        }

        /// <summary>
        /// Takes a FishAddType rather than a code and maps it to the number sent as type: FastAdd
        /// 0, StoreCoinsBuy 1, StoreDiamondsBuy 2, AdAdd 3. For example, AdAdd sends a map whose
        /// type is "3".
        /// </summary>
        public static void SendFishBuyCounter(FishAddType addType)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            // -1 marks an unmapped value. The default case sets it too, so any FishAddType member
            // without a case here is never reported.
            int type = -1;
            switch (addType)
            {
                case FishAddType.FastAdd: //快速增加鲨鱼
                    type = 0;
                    break;
                case FishAddType.StoreCoinsBuy:
                    type = 1;
                    break;
                case FishAddType.StoreDiamondsBuy:
                    type = 2;
                    break;
                case FishAddType.AdAdd:
                    type = 3;
                    break;
                default:
                    type = -1;
                    break;
            }

            // Returns before the map is built, so an unmapped value produces neither a log line
            // nor an event.
            if (type < 0)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_fish_buy + "->" + count_json);
            TGSDK.SendCounter(counter_fish_buy, count_json);
        }

        /// <summary>
        /// SendPopupUpCounter and SendPopupUpDoubleCounter build the same payload and differ only
        /// in the event name.
        /// </summary>
        public static void SendPopupUpCounter(int type)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_popup + "->" + count_json);
            TGSDK.SendCounter(counter_popup, count_json);
        }

        public static void SendPopupUpDoubleCounter(int type)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_popup_double + "->" + count_json);
            TGSDK.SendCounter(counter_popup_double, count_json);
        }

        /// <summary>
        /// SendCheckInCounter and SendLotteryCounter send watched_ad with no type field. The value
        /// is written as given, so a number outside WatchedAdFlag still goes out unchanged.
        /// </summary>
        public static void SendCheckInCounter(int watched_ad)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"watched_ad", watched_ad.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_checkin + "->" + count_json);
            TGSDK.SendCounter(counter_checkin, count_json);
        }

        /// <summary>
        /// task_id is the only event field taken as a string, and it goes into the JSON unchanged,
        /// with no number conversion.
        /// </summary>
        public static void SendTaskCounter(string task_id)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"task_id", task_id}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_task + "->" + count_json);
            TGSDK.SendCounter(counter_task, count_json);
        }

        public static void SendLotteryCounter(int watched_ad)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"watched_ad", watched_ad.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_lottery + "->" + count_json);
            TGSDK.SendCounter(counter_lottery, count_json);
        }

        /// <summary>
        /// type goes out as a decimal string under the activity reward event name.
        /// </summary>
        public static void SendActivityBoxCounter(int type)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_activity_reward + "->" + count_json);
            TGSDK.SendCounter(counter_activity_reward, count_json);
        }

        /// <summary>
        /// Same shape as SendActivityBoxCounter, under the share event name.
        /// </summary>
        public static void SendShareCounter(int type)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"type", type.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_share + "->" + count_json);
            TGSDK.SendCounter(counter_share, count_json);
        }

        /// <summary>
        /// Pairs a location code with watched_ad. For example, ActionADSceneId.fly_box with
        /// WatchedAdFlag.watched_ad_yes produces location "3" and watched_ad "1".
        /// </summary>
        public static void SendAdActionCounter(int location, int watched_ad)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"location", location.ToString()},
                {"watched_ad", watched_ad.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_ad_action + "->" + count_json);
            TGSDK.SendCounter(counter_ad_action, count_json);
        }

        /// <summary>
        /// Like SendAdActionCounter but without a watched_ad field. A FeatureClickType member cast
        /// to int, such as UnLockPit, gives location "18".
        /// </summary>
        public static void SendFeatureClickCounter(int location)
        {
            if (!AppConst.CounterSwitch)
            {
                return;
            }

            var count_mapData = new Dictionary<string, string>
            {
                {"userId", PlayerPrefsUtils.GetUserId()},
                {"location", location.ToString()}
            };
            var count_json = JsonMapper.ToJson(count_mapData);
            LogUtils.Log("Counter->" + counter_feature_click + "->" + count_json);
            TGSDK.SendCounter(counter_feature_click, count_json);
        }
    }
}
