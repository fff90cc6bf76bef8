/*
 * Turns a click on this button into starting the game through GameManager, then hides the finger
 * guide on the game panel.
 */
using UnityEngine;
using UnityEngine.UI;

//开始界面挡住手指引导的按钮
public class FingerGuideButton : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(TouchScreen);
    }

    private void TouchScreen()
    {
        GameManager.Instance.StartGame();
        UIManager.Instance.gamePanel.UpdateFingerGuide(false);
    }
}
