/*
 * Frames advance on Update's delta time, so playback only runs while the object is active. Play
 * and Stop just flip a flag, and ShowFrame swaps the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI.Widget
{
    /// <summary>
    /// 爱心动图：Play 后在同一物体的 Image 上循环播放 frames，Stop 停止并回到第一帧。
    /// 物体隐藏时不播放。
    /// </summary>
    public class LoveGif : MonoBehaviour
    {
        public Sprite[] frames;

        // 每帧时长（秒）
        public float frameTime = 0.1f;

        private Image _image;
        private bool _isPlaying;
        private int _frameIndex;
        private float _timer;

        public void Play()
        {
            if (_isPlaying)
            {
                return;
            }

            _isPlaying = true;
            // Only the timer resets, so Play resumes from the current frame, which is the first
            // frame after a Stop.
            _timer = 0;
        }

        public void Stop()
        {
            _isPlaying = false;
            ShowFrame(0);
        }

        private void Update()
        {
            if (!_isPlaying || frames == null || frames.Length == 0)
            {
                return;
            }

            _timer += Time.deltaTime;
            if (_timer < frameTime)
            {
                return;
            }

            // Time beyond frameTime is dropped rather than carried over, and the index wraps, so
            // with four frames index 3 goes to 0.
            _timer = 0;
            ShowFrame((_frameIndex + 1) % frames.Length);
        }

        private void ShowFrame(int index)
        {
            // The index is stored even when there are no frames, so Stop still resets it.
            _frameIndex = index;
            if (frames == null || frames.Length == 0)
            {
                return;
            }

            if (_image == null)
            {
                _image = GetComponent<Image>();
            }

            if (_image != null)
            {
                _image.sprite = frames[index];
            }
        }
    }
}
