/*
 * Loads a dialog prefab from the resource path in its enum member's StringValue attribute and
 * attaches it under a parent transform. If no parent is given, the scene's Canvas is used. The
 * method returns null when loading yields nothing.
 */
using UnityEngine;

namespace EatFishGame.Utils
{
    public class EatFishDialogFactory : MonoBehaviour
    {
        public enum DialogName
        {
            [StringValue("EatFishGame/Prefabs/Dialog/GameEndAwardDialog")]
            GameEndAwardDialog,
            [StringValue("EatFishGame/Prefabs/Dialog/GameRebornDialog")]
            GameRebornDialog,
            [StringValue("EatFishGame/Prefabs/Dialog/GameStartDialog")]
            GameStartDialog
        }

        /// <summary>
        /// 创建对话框
        /// </summary>
        /// <param name="dialogName"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static GameObject CreateDialog(DialogName dialogName, Transform parent = null)
        {
            GameObject assetObj = SUIFW.ResourcesMgr.GetInstance().LoadAsset(StringEnum.GetStringValue(dialogName), false);
            // A null asset is returned before any parenting, so callers must check the result.
            if (null == assetObj)
            {
                return null;
            }

            if (parent == null)
            {
                // An active object named "Canvas" must exist, because GameObject.Find returns null
                // otherwise. Passing false keeps the dialog's local layout relative to the canvas.
                assetObj.transform.SetParent(GameObject.Find("Canvas").transform,false);
            }
            else
            {
                assetObj.transform.SetParent(parent,false);
            }
            return assetObj;
        }
    }
}
