/*
 * Gives each of the eleven daily tasks a distinct int ID from 1 to 11. Because they are const, the
 * values are copied into calling code when it compiles.
 */
using UnityEngine;

namespace Constant
{
    public class DailyTaskIdEnum  {

        public const int DAILY_SIGN = 1;
        public const int BUY_FIVE_FISH = 2;
        public const int RECYCLE_THREE_FISH = 3;
        public const int MERGE_SIX_FISH = 4;
        public const int CLICK_TWO_BUBBLE = 5;
        public const int UNLOCK_NEW_FISH = 6;
        public const int HAVE_LIMIT_FISH = 7;
        public const int WATCH_SIX_ADVERTISE = 8;
        public const int RECEIVE_THREE_OFFLINE = 9;
        public const int LUCKY_DRAW_EIGHT = 10;
        public const int PLAY_LITTLE_GAME = 11;
        
    }
}
