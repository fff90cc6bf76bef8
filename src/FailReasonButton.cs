/*
 * Each button click places a new copy of the failure-reason prefab under the object named Canvas,
 * then plays a click sound and a haptic tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailReasonButton : MonoBehaviour
{
    public GameObject failReasonGo;

    private void Awake()
    {
        this.GetComponent<Button>().onClick.AddListener(Show);
    }


    private void Show()
    {
        Instantiate(failReasonGo, GameObject.Find("Canvas").transform);
        SingletonTemplate<AudioManager>.Instance.PlayClip(SingletonTemplate<AudioManager>.Instance.click_clip);
        MultHaptic.HapticMedium();
    }
}
