using UnityEngine;

namespace CommonLibrary.Utils
{
    public class ScreenUtils
    {
        /// <summary>
        /// 全面屏（高宽比 2:1 及以上，如 1440*3120、1125*2436）使用 _xx 背景图。
        /// </summary>
        public static bool IsXScreen()
        {
            return Screen.height * 1.0f / Screen.width >= 2f;
        }
    }
}
