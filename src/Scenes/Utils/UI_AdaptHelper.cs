/*
 * Scales each listed RectTransform, and its anchored position, by the Canvas width relative to
 * 1080.
 */
using UnityEngine;

namespace Scenes.Utils
{
    public class UI_AdaptHelper : MonoBehaviour
    {
        public RectTransform[] rects;

        void Start()
        {
            foreach (var rect in rects)
            {
                // k is the Canvas width over a 1080-unit reference, e.g. 720 gives about 0.667.
                // The lookup needs an object named Canvas with a RectTransform and is repeated for
                // every rect.
                float k = GameObject.Find("Canvas").GetComponent<RectTransform>().rect.width / 1080;
                Vector3 initScale = rect.localScale;
                rect.localScale = k * initScale;
      
                rect.anchoredPosition = rect.anchoredPosition * k;
            }
        }
    }
}
