/*
 * Makes the Text pulse forever between color1 and color2 with a DOTween sequence built once in
 * Awake, taking time1 and time2 seconds per leg.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class Flicker : MonoBehaviour
{
    private Text text;
    public Color color1;
    public float time1;
    public Color color2;
    public float time2;

    private void Awake()
    {
        text = GetComponent<Text>();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(text.DOColor(color1, time1));
        sequence.Append(text.DOColor(color2, time2));
        sequence.SetLoops(-1);
    }
}
