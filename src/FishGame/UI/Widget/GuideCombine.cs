/*
 * While enabled, shows a guide image that slides from pos1 to pos2 over one second and restarts
 * from pos1 endlessly. Disabling hides the image and kills its tween, so the next enable starts
 * from pos1 again.
 */
using UnityEngine;
using DG.Tweening;

namespace FishGame.UI.Widget
{
    public class GuideCombine : MonoBehaviour
    {
        public Transform moveImg;
        public Transform pos1;
        public Transform pos2;

        void OnEnable()
        {
            moveImg.gameObject.SetActive(true);
            moveImg.localPosition = pos1.localPosition;
            moveImg.DOLocalMove(pos2.localPosition, 1).SetLoops(-1);
        }

        void OnDisable()
        {
            moveImg.gameObject.SetActive(false);
            moveImg.DOKill(false);
        }
    }
}
