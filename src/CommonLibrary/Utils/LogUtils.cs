using UnityEngine;

namespace CommonLibrary.Utils
{
    /// <summary>
    /// Debug.Log that only writes while CommonLibraryConst.isDebug is on.
    /// </summary>
    public class LogUtils
    {
        public static void Log(string message)
        {
            if (CommonLibraryConst.isDebug)
            {
                Debug.Log(message);
            }
        }
    }
}
