/*
 * Keeps the camera at a fixed vertical offset from the submarine while holding its own x and z. It
 * also tweens the background colour to the entry for the submarine's current 21-unit depth band.
 */
using UnityEngine;
using DG.Tweening;

public class CameraManager : MonoBehaviour
{
    
    public Color[] bgColors;

    private int bgColorIndex;

    private Vector2 offset;
   
    void Start()
    {
        offset = transform.position - SingletonTemplate<GameManager>.Instance._Submarine.gameObject.transform.position;
        Camera.main.GetComponent<Camera>().backgroundColor = bgColors[0];
    }

     
    void Update()
    {
        CameraFollow();
        ChangeBgColor();
    }

    void ChangeBgColor()
    {
        // The cast applies to y before the division, truncating toward zero: y = -45 gives -45 /
        // -21 = 2, and deeper bands clamp to the last colour.
        bgColorIndex = (int)SingletonTemplate<GameManager>.Instance._Submarine.gameObject.transform.position.y / -21;
        if (bgColorIndex >= bgColors.Length)
        {
            bgColorIndex = (bgColors.Length - 1);
        }
        Camera.main.GetComponent<Camera>().DOColor(bgColors[bgColorIndex], 1f);
    }

    public void CameraFollow()
    {
        Vector3 targetFollow = new Vector3(transform.position.x, SingletonTemplate<GameManager>.Instance._Submarine.gameObject.transform.position.y + offset.y, transform.position.z);
        transform.position = targetFollow;
    }

}
