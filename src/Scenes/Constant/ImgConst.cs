/*
 * Maps fish levels to sprite paths that Resources.Load resolves relative to a Resources folder,
 * without file extension.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Scenes.Constant
{
    /// <summary>
    /// 图片配置
    /// </summary>
    public class ImgConst
    {
        /// <summary>
        /// The keys are exactly 1 to 50. Indexing with any other level, such as 0 or 51, throws
        /// KeyNotFoundException, so FoodFish.InitWithLevel needs a level in that range. Each path
        /// ends in its level number; for example, level 12 loads UI/Sprite/Fish/12. The field is
        /// readonly, but the dictionary contents can still be changed with Add or Remove. Adding a
        /// level means adding its entry here and a matching sprite under that path.
        /// </summary>
        public static readonly Dictionary<int, string> fishPic = new Dictionary<int, string>
        {
            {1, "UI/Sprite/Fish/1"},
            {2, "UI/Sprite/Fish/2"},
            {3, "UI/Sprite/Fish/3"},
            {4, "UI/Sprite/Fish/4"},
            {5, "UI/Sprite/Fish/5"},
            {6, "UI/Sprite/Fish/6"},
            {7, "UI/Sprite/Fish/7"},
            {8, "UI/Sprite/Fish/8"},
            {9, "UI/Sprite/Fish/9"},
            {10, "UI/Sprite/Fish/10"},
            {11, "UI/Sprite/Fish/11"},
            {12, "UI/Sprite/Fish/12"},
            {13, "UI/Sprite/Fish/13"},
            {14, "UI/Sprite/Fish/14"},
            {15, "UI/Sprite/Fish/15"},
            {16, "UI/Sprite/Fish/16"},
            {17, "UI/Sprite/Fish/17"},
            {18, "UI/Sprite/Fish/18"},
            {19, "UI/Sprite/Fish/19"},
            {20, "UI/Sprite/Fish/20"},
            {21, "UI/Sprite/Fish/21"},
            {22, "UI/Sprite/Fish/22"},
            {23, "UI/Sprite/Fish/23"},
            {24, "UI/Sprite/Fish/24"},
            {25, "UI/Sprite/Fish/25"},
            {26, "UI/Sprite/Fish/26"},
            {27, "UI/Sprite/Fish/27"},
            {28, "UI/Sprite/Fish/28"},
            {29, "UI/Sprite/Fish/29"},
            {30, "UI/Sprite/Fish/30"},
            {31, "UI/Sprite/Fish/31"},
            {32, "UI/Sprite/Fish/32"},
            {33, "UI/Sprite/Fish/33"},
            {34, "UI/Sprite/Fish/34"},
            {35, "UI/Sprite/Fish/35"},
            {36, "UI/Sprite/Fish/36"},
            {37, "UI/Sprite/Fish/37"},
            {38, "UI/Sprite/Fish/38"},
            {39, "UI/Sprite/Fish/39"},
            {40, "UI/Sprite/Fish/40"},
            {41, "UI/Sprite/Fish/41"},
            {42, "UI/Sprite/Fish/42"},
            {43, "UI/Sprite/Fish/43"},
            {44, "UI/Sprite/Fish/44"},
            {45, "UI/Sprite/Fish/45"},
            {46, "UI/Sprite/Fish/46"},
            {47, "UI/Sprite/Fish/47"},
            {48, "UI/Sprite/Fish/48"},
            {49, "UI/Sprite/Fish/49"},
            {50, "UI/Sprite/Fish/50"},
        };
    }
}
