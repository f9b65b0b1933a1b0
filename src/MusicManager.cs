/*
 * Loads each clip by name from Resources/Sound on every call and plays it through one AudioSource
 * added lazily to the singleton's object; a missing clip is logged and nothing plays.
 */
using UnityEngine;

/// <summary>
/// Plays the sounds of Resources/Sound: one-shot effects and the looping background.
/// </summary>
public class MusicManager : MonoSingletonDontDestroy<MusicManager>
{
    AudioSource source;

    public void PlaySpe(string name)
    {
        AudioClip clip = Load(name);
        if (clip != null)
        {
            Source().PlayOneShot(clip);
        }
    }

    public void PlayBG(string name)
    {
        AudioClip clip = Load(name);
        if (clip != null)
        {
            // The same source also carries the one-shot effects; PlayOneShot does not change this
            // clip.
            Source().clip = clip;
            Source().loop = true;
            Source().Play();
        }
    }

    AudioClip Load(string name)
    {
        AudioClip clip = Resources.Load("Sound/" + name) as AudioClip;
        if (clip == null)
        {
            Debug.Log("MusicManager: no sound " + name);
        }
        return clip;
    }

    AudioSource Source()
    {
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        return source;
    }
}
