using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loops a punch tween forever on each enable; the loop of an earlier enable is killed first, so
/// re-enabling does not stack another loop.
/// </summary>
public class Punch : MonoBehaviour
{
    public bool isPunchPosition;
    public bool isHorizontal;

    private void OnEnable()
    {
        transform.DOKill();
        if (isPunchPosition)
        {
            if (isHorizontal)
            {
                transform.DOPunchPosition(new Vector3(10f, 0f, 0f), 1f, 5, 1f, false).SetLoops(-1);
            }
            else
            {
                transform.DOPunchPosition(new Vector3(0f, 10f, 0f), 1f, 5, 1f, false).SetLoops(-1);
            }
        }
        else
        {
            transform.DOPunchRotation(new Vector3(0f, 0f, 5f), 1f, 5, 1f).SetLoops(-1);
        }
    }
}
