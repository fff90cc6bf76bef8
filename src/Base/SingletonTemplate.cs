/*
 * Provides two lazy singleton bases. One is for MonoBehaviour components and finds the object in
 * the scene on first access. The other is for plain classes and creates the object with new on
 * first access.
 */
using UnityEngine;

namespace Base
{
    /// <summary>
    /// 继承Monobehaviour类的单例模式
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class SingletonTemplate<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // FindObjectOfType returns null when no active T exists, so Instance can stay
                    // null and the search repeats on each later access.
                    _instance = FindObjectOfType<T>();
                }
                
                return _instance;
            }
        }

        private void OnDestroy()
        {
            // Clearing the cache makes the next access search the scene again instead of returning
            // the destroyed component.
            _instance = null;
        }
    }
    
    /// <summary>
    /// 继承Object类的单例模式
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class SingletonTemplateObj<T> where T:new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // The instance is created on first access and nothing here resets it.
                    _instance = new T();
                }
                
                return _instance;
            }
        }

    }
}
