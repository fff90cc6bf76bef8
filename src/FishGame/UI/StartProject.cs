/*
 * Calls SUIFW.UIManager.GetInstance once in Start, so the UI manager is obtained as soon as this
 * object's scene starts.
 */
using UnityEngine;

namespace FishGame.UI
{
    public class StartProject : MonoBehaviour
    {
        void Start()
        {
            SUIFW.UIManager.GetInstance();
        }
    }
}
