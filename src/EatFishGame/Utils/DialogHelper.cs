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
        /// <param name="dialog"></param>
        public static void ShowDialog(this GameObject dialog)
        {
            dialog.SetActive(true);
        }

        /// <summary>
        /// 关闭对话框
        /// </summary>
        /// <param name="dialog"></param>
        public static void DismissDialog(this GameObject dialog, bool isEnableAudio = true)
        {
                // Destroys the object at once rather than at frame end, so no reference to it may
                // be used afterwards; isEnableAudio has no effect here.
                Object.DestroyImmediate(dialog);
        }
    }
}
