/*
 * Fits a camera and some UI to the device screen. Awake nudges the listed UI transforms down on
 * two tall aspect ratios, and Start sets the camera's orthographic size so that a fixed world
 * width fits the screen.
 */
using UnityEngine;

namespace Scenes.Utils
{
    public class GameAdaptation : MonoBehaviour
    {
        public Transform[] uis;
        public float vaildWidth;

        private void Awake()
        {
            // Matches height/width within 0.01, e.g. 3120/1440 ≈ 2.167 and 3040/1440 ≈ 2.111. On a
            // match, each transform is shifted down by 1% of the screen height in local units.
            if (Mathf.Abs(Screen.height * 1.0f / Screen.width - 2.16f) < 0.01f)
            {
                // 真机 1440*3120 移动UI
                for (int i = 0; i < uis.Length; i++)
                {
                    uis[i].localPosition -= new Vector3(0, Screen.height * 0.01f, 0);
                }
            }
            else if (Mathf.Abs(Screen.height * 1.0f / Screen.width - 2.11f) < 0.01f)
            {
                // 模拟器 1440*3040 移动UI
                for (int i = 0; i < uis.Length; i++)
                {
                    uis[i].localPosition -= new Vector3(0, Screen.height * 0.01f, 0);
                }
            }
        }

        void Start()
        {
            Adaptation();
        }

        void Adaptation()
        {
            float scale = Screen.width * 1.0f / Screen.height;
            // Orthographic size is half the visible height, so dividing vaildWidth by the
            // width/height ratio makes the visible width equal vaildWidth. For example, 10 on a
            // 1080×1920 screen gives 10 / 0.5625 / 2 ≈ 8.89. A Camera must be on the same object.
            float size = this.vaildWidth / scale / 2;
            GetComponent<Camera>().orthographicSize = size;
        }
    }
}
