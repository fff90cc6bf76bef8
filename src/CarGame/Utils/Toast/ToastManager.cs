using System.Collections.Generic;
using SUIFW;
using UnityEngine;

namespace CarGame.Utils.Toast
{
    /// <summary>
    /// Spawns toasts (ToastHandler prefabs) under the scene's Canvas. A new toast appears in the
    /// middle and the ones still showing move up one place each; a toast removes itself when it
    /// has faded out. The manager belongs to the scene it was first asked in.
    /// </summary>
    public class ToastManager : MonoBehaviour
    {
        private const string ToastPath = "UI/Prefabs/Widget/ToastHandler";
        private const string NetErrorMsg = "网络异常，请稍后重试";
        private const float MoveSeconds = 0.2f;

        private static ToastManager _instance;

        /// <summary>newest first</summary>
        private List<ToastHandler> toasts = new List<ToastHandler>();

        public static ToastManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new GameObject("ToastManager").AddComponent<ToastManager>();
                GameObject canvas = GameObject.Find("Canvas");
                if (canvas != null)
                {
                    _instance.transform.SetParent(canvas.transform, false);
                }
            }

            return _instance;
        }

        public static void ShowNetError()
        {
            GetInstance().CreatToast(NetErrorMsg);
        }

        public void CreatToast(string msg)
        {
            Debug.Log("Toast: " + msg);
            GameObject toastObj = ResourcesMgr.GetInstance().LoadAsset(ToastPath, true);
            if (toastObj == null)
            {
                return;
            }

            transform.SetAsLastSibling();
            toastObj.transform.SetParent(transform, false);
            ToastHandler toast = toastObj.GetComponent<ToastHandler>();
            toasts.Insert(0, toast);
            toast.InitToast(msg, () => toasts.Remove(toast));
            for (int i = 1; i < toasts.Count; i++)
            {
                toasts[i].Move(MoveSeconds, i);
            }
        }
    }
}
