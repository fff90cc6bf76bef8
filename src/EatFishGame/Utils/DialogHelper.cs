using UnityEngine;
using DG.Tweening;

/// <summary>
/// 对话框显示隐藏帮助类
/// </summary>
namespace EatFishGame.Utils
{
    public static class DialogHelper
    {
        /// <summary>
        /// 显示对话框
        /// </summary>
        /// <param name="dt"></param>
        public static void ShowDialog(this GameObject dt)
        {
            dt.SetActive(true);
        }

        /// <summary>
        /// 关闭对话框
        /// </summary>
        /// <param name="dt"></param>
        public static void DismissDialog(this GameObject dt, bool isEnableAudio = true)
        {
                // Destroys the object at once rather than at frame end, so no reference to it may
                // be used afterwards; isEnableAudio has no effect here.
                Object.DestroyImmediate(dt);
        }
    }
}
