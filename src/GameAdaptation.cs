/*
 * On Awake, the component checks whether the screen's height-to-width ratio is within 0.01 of 2.16
 * or of 2.11, and if so moves each transform in uis down by 1% of the screen height.
 */
using DG.Tweening;
using UnityEngine;

public class GameAdaptation : MonoBehaviour
{
    public Transform[] uis;
    void Awake()
    {
        // For example, a 1080×2340 screen gives 2.1667, which is 0.0067 from 2.16, so it matches.
        if (Mathf.Abs(Screen.height * 1f / Screen.width - 2.16f) < 0.01f)
        {
            for (int i = 0; i < uis.Length; i++)
            {
                uis[i].localPosition -= new Vector3(0, Screen.height * 0.01f, 0);
            }
            return;
        }
        if (Mathf.Abs(Screen.height * 1f / Screen.width - 2.11f) < 0.01f)
        {
            for (int i = 0; i < uis.Length; i++)
            {
                uis[i].localPosition -= new Vector3(0, Screen.height * 0.01f, 0);
            }
        }
    }

    public float vaildWidth;
    void Adaptation()
    {
        float screenAspect = Screen.width * 1.0f / Screen.height;
        float orthographicSize = vaildWidth / screenAspect / 2;
        GetComponent<Camera>().orthographicSize = orthographicSize;
    }
}
