/*
 * Gives each subclass a static Instance that finds its scene object of type T once, then reuses
 * it.
 */
using UnityEngine;

public abstract class SingletonTemplate<T> : MonoBehaviour where T : MonoBehaviour
{

    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<T>();
            }
            return _instance;
        }
    }


}
