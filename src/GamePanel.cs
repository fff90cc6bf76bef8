/*
 * Game HUD that each frame puts the submarine's height on a depth slider, with public toggles for
 * the finger guide, the count fish panel and the epic fish sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : MonoBehaviour
{
    public GameObject epicFishSignPanel;
    public GameObject countFishPanel;
    public GameObject fingerGuide;

    private Slider depth_slider;
    private Text depth_txt;

    void Awake()
    {
        depth_slider = transform.Find("Depth_slider").GetComponent<Slider>();
        depth_txt = depth_slider.transform.Find("Depth_txt").GetComponent<Text>();
    }

    void OnEnable()
    {
        int depth = GameManager.Instance.depth;
        depth_txt.text = string.Format("{0}M", depth);
        // The slider's minimum is the depth read at enable time, and a lower y is clamped to it.
        depth_slider.minValue = depth;
    }

    void Update()
    {
        // World y is read every frame, so the slider follows the submarine's movement.
        depth_slider.value = GameManager.Instance._Submarine.transform.position.y;
    }

    public void UpdateFingerGuide(bool b)
    {
        fingerGuide.SetActive(b);
    }

    public void ShowCountFishPanel()
    {
        countFishPanel.SetActive(true);
    }

    public void UpdateEpicFishSignPanel(bool b)
    {
        epicFishSignPanel.SetActive(b);
    }
}
