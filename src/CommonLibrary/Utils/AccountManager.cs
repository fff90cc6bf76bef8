using UnityEngine.SceneManagement;

namespace CommonLibrary.Utils
{
    public class AccountManager
    {
        /// <summary>
        /// 退出登录：清除本地登录信息，回到启动场景（显示登录页）。
        /// </summary>
        public static void LogOut()
        {
            // User info is cleared before the scene loads, so scene 0 starts logged out.
            PlayerPrefsUtils.ClearAllUserInfo();
            SceneManager.LoadScene(0);
        }
    }
}
