/*
 * Creates dialogs from prefabs whose resource paths are attached to DialogName members with the
 * StringValue attribute and read back by StringEnum.GetStringValue. CreateDialog first tells
 * listeners to hide the auto-combine effect, then loads the prefab and places it under the given
 * parent or the object named Canvas. It also turns off coin-production audio for every dialog
 * except CommonTipsDialog and HttpErrorDialog. DialogHelper.Dismiss turns the effect back on and,
 * by default, the audio.
 */
using FishGame.Message;
using SUIFW;
using System;
using Constant;
using UnityEngine;


namespace FishGame.Utils
{

    public class DialogFactory : MonoBehaviour
    {
        public enum DialogName
        {
            [StringValue("UI/Prefabs/dialog/CoinsAwardDialog")]
            CoinsAwardDialog,
            [StringValue("UI/Prefabs/dialog/DiamondsAwardDialog")]
            DiamondsAwardDialog,
            [StringValue("UI/Prefabs/dialog/UnLockNewFishDialog")]
            UnLockNewFishDialog,
            [StringValue("UI/Prefabs/dialog/FlyBoxAwardDialog")]
            FlyBoxAwardDialog,
            [StringValue("UI/Prefabs/dialog/CommonTipsDialog")]
            CommonTipsDialog,
            [StringValue("UI/Prefabs/page/LuckDrawPageUIForm")]
            LuckDrawPageUIForm,
            [StringValue("UI/Prefabs/dialog/HttpErrorDialog")]
            HttpErrorDialog,
            [StringValue("UI/Prefabs/dialog/UnLockNewSpecialFishDialog")]
            UnLockNewSpecialFishDialog,
            [StringValue("UI/Prefabs/dialog/OfflineAwardDialog")]
            OfflineAwardDialog,
            [StringValue("UI/Prefabs/page/LuckDrawPanPageUIForm")]
            LuckDrawPanPageUIForm,
            [StringValue("UI/Prefabs/dialog/PitBoxAwardDialog")]
            PitBoxAwardDialog,
            [StringValue("UI/Prefabs/dialog/UnLockPitPreDialog")]
            UnLockPitPreDialog,
            [StringValue("UI/Prefabs/dialog/UnLockPitAfterDialog")]
            UnLockPitAfterDialog,
            [StringValue("UI/Prefabs/dialog/EatFishGameEngineDialog")]
            EatFishGameEngineDialog,
        }

        public static GameObject CreateDialog(DialogName dialogName, Transform parent = null)
        {
            //当前有弹窗，则关闭自动合成特效
            MessageManager.SendShowingAutoCombineTexiao(false);
            GameObject dialog = ResourcesMgr.GetInstance()
                .LoadAsset(StringEnum.GetStringValue(dialogName), false);
            // If the load fails, the message hiding the effect has already gone out, and the
            // caller receives null.
            if (null == dialog)
            {
                return null;
            }

            // GameObject.Find needs an active object named Canvas, or the call throws. Passing
            // false to SetParent keeps the prefab's local layout relative to its new parent.
            if (parent == null)
            {
                dialog.transform.SetParent(GameObject.Find("Canvas").transform, false);
            }
            else
            {
                dialog.transform.SetParent(parent, false);
            }

            switch (dialogName)
            {
                case DialogName.CommonTipsDialog:
                    break;
                case DialogName.HttpErrorDialog:
                    break;
                default:
                    AppConst.isProduceCoinAudioEnable = false;
                    break;
            }

            return dialog;
        }
    }

    public class StringValue : Attribute
    {
        private string _value;

        public StringValue(string value)
        {
            this._value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    public static class StringEnum
    {
        public static string GetStringValue(this Enum value)
        {
            string output = null;
            Type type = value.GetType();

            StringValue[] attrs =
                type.GetField(value.ToString()).GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            // A member without the attribute returns null. A cast number that is not a member
            // yields a name that GetField cannot find, so the call throws NullReferenceException.
            if (attrs.Length > 0)
                output = attrs[0].Value;
            return output;
        }
    }
}
