using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// 资源加载管理: Resources.Load with an optional cache by path.
    /// </summary>
    public class ResourcesMgr
    {
        private static ResourcesMgr _Instance;

        private Dictionary<string, UnityEngine.Object> _DicCache = new Dictionary<string, UnityEngine.Object>();

        public static ResourcesMgr GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new ResourcesMgr();
            }

            return _Instance;
        }

        /// <summary>
        /// Returns the asset at path (under a Resources folder, no extension), or null if there is
        /// none. A cached path answers from the cache.
        /// </summary>
        public T LoadResource<T>(string path, bool isCache = false) where T : UnityEngine.Object
        {
            UnityEngine.Object cached;
            if (_DicCache.TryGetValue(path, out cached) && cached != null)
            {
                return cached as T;
            }

            T resource = Resources.Load<T>(path);
            if (resource == null)
            {
                Debug.LogError("ResourcesMgr: no resource at " + path);
            }
            else if (isCache)
            {
                _DicCache[path] = resource;
            }

            return resource;
        }

        /// <summary>
        /// Loads the prefab at path and returns a new instance of it (a root object the caller
        /// re-parents), or null if there is no such prefab.
        /// </summary>
        public GameObject LoadAsset(string path, bool isCache)
        {
            GameObject prefab = LoadResource<GameObject>(path, isCache);
            if (prefab == null)
            {
                return null;
            }

            return Object.Instantiate(prefab);
        }
    }
}
