/*
 * Plays one-shot sound effects through the AudioSource on the main camera. Playback is skipped
 * when PlayerPrefsUtils.MusicEnable() is false, and each frame that source's volume is set to 0 or
 * 1 from the same setting.
 */
using UnityEngine;

public class AudioManager : SingletonTemplate<AudioManager>
{
    public AudioClip click_clip;
    public AudioClip coin_clip;
    public AudioClip[] becatchedCommonFish_clip;
    public AudioClip becatchedEpicFish_clip;
    public void PlayClip(AudioClip clip)
    {
        if (!PlayerPrefsUtils.MusicEnable())
        {
            return;
        }
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clip);
    }

    public void PlayClip(bool isCommon)
    {
        if (!PlayerPrefsUtils.MusicEnable())
        {
            return;
        }
        if (isCommon)
        {
            // The int overload of Random.Range excludes its maximum, so only elements 0 and 1 of
            // the common-fish clip array are ever picked.
            Camera.main.GetComponent<AudioSource>().PlayOneShot(becatchedCommonFish_clip[Random.Range(0, 2)]);
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(becatchedEpicFish_clip);
        }
    }

    void Update()
    {
        if (!PlayerPrefsUtils.MusicEnable())
        {
            Camera.main.GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().volume = 1;
        }
    }
}
