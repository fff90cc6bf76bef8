/*
 * Over 0.6 seconds fades the text in, lifts it 100 units and scales it up, then destroys it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SignTextEffect : MonoBehaviour
{
    void Awake()
    {
        Text textview = GetComponent<Text>();
        textview.DOFade(1f, 0.6f);
        textview.transform.DOLocalMoveY(textview.transform.localPosition.y + 100f, 0.6f);
        textview.transform.DOScale(1.2f, 0.6f).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
