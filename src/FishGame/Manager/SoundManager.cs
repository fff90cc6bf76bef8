/*
 * Plays one-shot sound effects through a singleton that is found or created on demand. Callers go
 * through _instance, which reuses a SoundManager already in the scene or else builds a persistent
 * one. Awake registers the first instance that wakes. Each PlayAudioByType call checks the shared
 * audio setting, loads the clip by path and plays it on an AudioSource found or added on first
 * use.
 */
using CommonLibrary.Utils;
using FishGame.Utils;
using UnityEngine;

namespace FishGame.Manager
{
    /// <summary>
    /// 音效管理：按 GameAudioType 上 StringValue 的路径从 Resources 加载音效并播放一次。
    /// 设置里的声音开关（PlayerPrefsUtils.GetAudioEnable）关闭时不播放，和背景音乐用同一个开关。
    /// 场景里没有 SoundManager 时，第一次访问 _instance 会新建一个跨场景保留的对象。
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        private static SoundManager instance;

        private AudioSource _audioSource;

        public static SoundManager _instance
        {
            get
            {
                if (instance == null)
                {
                    // FindObjectOfType looks only at active objects, so a disabled SoundManager in
                    // the scene is not reused.
                    instance = FindObjectOfType<SoundManager>();
                }

                if (instance == null)
                {
                    GameObject go = new GameObject("SoundManager");
                    // Only the object created here is marked to survive scene loads.
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<SoundManager>();
                }

                return instance;
            }
        }

        private void Awake()
        {
            // An instance already set through _instance is kept, so a duplicate waking later does
            // not replace it.
            if (instance == null)
            {
                instance = this;
            }
        }

        public void PlayAudioByType(GameAudioType type)
        {
            if (!PlayerPrefsUtils.GetAudioEnable())
            {
                return;
            }

            AudioClip clip = Resources.Load<AudioClip>(type.GetStringValue());
            // A wrong or missing resource path loads null, and nothing plays.
            if (clip == null)
            {
                return;
            }

            if (_audioSource == null)
            {
                _audioSource = GetComponent<AudioSource>();
                if (_audioSource == null)
                {
                    _audioSource = gameObject.AddComponent<AudioSource>();
                }
            }

            // PlayOneShot lets several clips overlap on the one source instead of cutting each
            // other off.
            _audioSource.PlayOneShot(clip);
        }
    }
}
