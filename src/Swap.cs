using DG.Tweening;
using UnityEngine;

public class Swap : MonoBehaviour
{
    void OnEnable()
    {
        // Swings right to x 270 tilted 40°, then left to x -270 tilted -40°, forever. The sequence
        // of an earlier enable is killed first, so the sequences do not pile up.
        transform.DOKill();
        Sequence sequence = DOTween.Sequence().SetTarget(transform);

        sequence.Append(transform.DOLocalMoveX(270f, 1f));
        sequence.Join(transform.DOLocalRotate(new Vector3(0f, 0f, 40f), 1.3f));

        sequence.Append(transform.DOLocalMoveX(-270f, 1f));
        sequence.Join(transform.DOLocalRotate(new Vector3(0f, 0f, -40f), 1.3f));

        // Each rotation runs 1.3 s against a 1 s move, so every step lasts 1.3 s.
        sequence.SetLoops(-1);
    }
}
