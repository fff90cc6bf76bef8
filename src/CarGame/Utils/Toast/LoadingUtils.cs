using SUIFW;
using UnityEngine;

namespace CarGame.Utils.Toast
{
    /// <summary>
    /// The loading overlay: one LoadingView under the scene's Canvas, shown over everything until
    /// dismissed. Showing it twice still shows one; dismissing it when hidden does nothing.
    /// </summary>
    public static class LoadingUtils
    {
        private const string LoadingViewPath = "UI/Prefabs/Widget/LoadingView";

        private static GameObject _loadingView;

        public static void ShowLoading()
        {
            if (_loadingView == null)
            {
                _loadingView = ResourcesMgr.GetInstance().LoadAsset(LoadingViewPath, true);
                if (_loadingView == null)
                {
                    return;
                }

                _loadingView.name = "LoadingView";
                GameObject canvas = GameObject.Find("Canvas");
                if (canvas != null)
                {
                    _loadingView.transform.SetParent(canvas.transform, false);
                }
            }

            _loadingView.SetActive(true);
            _loadingView.transform.SetAsLastSibling();
        }

        public static void DismissLoading()
        {
            if (_loadingView != null)
            {
                _loadingView.SetActive(false);
            }
        }
    }
}
