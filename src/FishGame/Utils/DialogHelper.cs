/*
 * Extension methods that show a dialog by activating it and remove it with DestroyImmediate.
 * Removing it also turns the auto-combine effect back on and, unless isEnableAudio is false,
 * re-enables the coin-production audio that CreateDialog turned off.
 */
using UnityEngine;
using Constant;
using FishGame.Message;

namespace FishGame.Utils
{
    public static class DialogHelper
    {
        public static void Show(this GameObject dialog)
        {
            dialog.SetActive(true);
        }


        public static void Dismiss(this GameObject dialog, bool isEnableAudio = true)
        {
            if (isEnableAudio)
            {
                AppConst.isProduceCoinAudioEnable = true;
            }

            //当前没有任何弹窗，可以打开自动合成特效
            MessageManager.SendShowingAutoCombineTexiao(true);

            Object.DestroyImmediate(dialog);
        }
    }
}
