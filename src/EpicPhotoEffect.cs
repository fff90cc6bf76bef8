using UnityEngine;
using DG.Tweening;

//卓越鱼身份证件照特效
public class EpicPhotoEffect : MonoBehaviour
{
    private void OnEnable()
    {
        // Restarts at 2.5x and 0° on every enable, then shrinks to 1 while turning to 20° over 1 s.
        transform.localScale = new Vector3(2.5f, 2.5f, 1);
        transform.rotation = Quaternion.Euler(0, 0, 0);
        transform.DOScale(1f, 1f);
        transform.DORotate(new Vector3(0, 0, 20), 1f);
    }
}
