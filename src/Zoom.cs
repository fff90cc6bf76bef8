/*
 * Each enable snaps scale to zero, then grows it to one in 0.5 seconds.
 */
using DG.Tweening;
using UnityEngine;

public class Zoom : MonoBehaviour
{
    void OnEnable()
    {
        transform.DOScale(0f, 0f);
        transform.DOScale(1f, 0.5f);
    }
}
