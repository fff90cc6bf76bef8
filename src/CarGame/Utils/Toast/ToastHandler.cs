/*
 * Sizes a toast box to its text, fades it out after a delay, then destroys it. InitToast sets the
 * text and size and schedules FadeOut 1.2 seconds later. FadeOut fades the image and text over one
 * second. When the image fade ends, it invokes the stored callback and then destroys the object.
 * Move slides the toast vertically by whole multiples of its height.
 */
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
            // columns=10 and rows=3, so the size is 600 by 250.
            int columns = 1, rows = 1;
            if (strLength > 10)
            {
                // At exactly 20 characters rows is 3, since the +1 applies even when the length
                // divides evenly.
                rows = (strLength / 10) + 1;
                columns = 10;
            }
            else
            {
                columns = strLength;
            }
            image.rectTransform.sizeDelta = new Vector2(50 * columns + 100, 50 * rows + 100);
            // Invoke finds FadeOut by its name string, so renaming the method stops the fade.
            Invoke("FadeOut", 1.2f);
        }
        public void FadeOut()
        {
            image.DOFade(0, 1).OnComplete(() =>
            {
                callback?.Invoke();
                Destroy(gameObject);
            });
            text.DOFade(0, 1);
        }
        public void Move(float speed, int targetPos)
        {
            // targetPos counts toast heights: a targetPos of 2 with a height of 150 moves the
            // toast to local y 300, over speed seconds.
            transform.DOLocalMoveY(targetPos * image.rectTransform.sizeDelta .y, speed);
        }

    }
}
