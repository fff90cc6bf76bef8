using UnityEngine;

namespace CommonLibrary.Utils
{
    public class WidgetUtils
    {
        /// <summary>
        /// Whether a widget is still alive and shown, checked in async callbacks before touching
        /// the UI or starting a coroutine on it.
        /// </summary>
        public static bool CheckGameObjectIsActive(GameObject go)
        {
            return go != null && go.activeInHierarchy;
        }
    }
}
