/*
 * Pops its object in on every enable by setting the scale to 0 and tweening it to 1 over 0.3
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

namespace UI.Widget
{
    public class Zoom : MonoBehaviour
    {
        private void OnEnable()
        {
            transform.DOScale(0,0);
            transform.DOScale(1, 0.3f);
        }
    }
}
