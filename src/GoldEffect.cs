/*
 * Animates a gold label and then destroys it; isCountFish, set before Start runs, picks which
 * animation plays.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//展示金币，用于抓到鱼后弹出，跟转动轮盘展示金币
public class GoldEffect : MonoBehaviour
{
    [HideInInspector]
    public bool isCountFish;

    private void Start()
    {
        if (isCountFish)
        {
            // Grows to 1.5 at once and rises 600 units, but the 1.5 s fade destroys it before the
            // 2 s rise ends.
            transform.DOScale(1.5f, 0);
            transform.DOLocalMoveY(transform.localPosition.y + 600, 2f);
            GetComponent<Text>().DOFade(0, 1.5f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        }
        else
        {
            transform.DOScale(1.5f, 0.3f).OnComplete(() =>
            {
                transform.DOScale(1, 0.3f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }
    }
}
