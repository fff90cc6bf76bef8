using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

namespace CarGame.Utils.Toast
{
    public class ToastHandler : MonoBehaviour
    {
        public Image image;
        public Text text;
        private Action callback;
        public void InitToast(string str, Action callback)
        {
            this.callback = callback;
            text.text = str;
            int strLength = str.Length;
            // The box grows 50 units per character and wraps at 10 per row: 23 characters gives
            // m=10 and n=3, so the size is 600 by 250.
            int m = 1, n = 1;
            if (strLength > 10)
            {
                n = (strLength / 10) + 1;
                m = 10;
            }
            else
            {
                m = strLength;
            }
            image.rectTransform.sizeDelta = new Vector2(50 * m + 100, 50 * n + 100);
            Invoke("FadeOut", 1.2f);
        }
        public void FadeOut()
        {
            // The callback runs and the toast is destroyed only after the image fade ends, 1
            // second after the 1.2 second delay.
            image.DOFade(0, 1).OnComplete(() =>
            {
                callback?.Invoke();
                Destroy(gameObject);
            });
            text.DOFade(0, 1);
        }
        public void Move(float speed, int targetPos)
        {
            transform.DOLocalMoveY(targetPos * image.rectTransform.sizeDelta .y, speed);
        }

    }
}
