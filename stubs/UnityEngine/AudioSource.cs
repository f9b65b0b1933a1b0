// Engine stand-in: plays clips; nothing is heard, Played records the clip names in order.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public static List<string> Played = new List<string>();
        public AudioClip clip;
        public bool loop;
        public void Play()
        {
            if (clip != null)
            {
                Played.Add(clip.name);
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                Played.Add(clip.name);
            }
        }
    }
}
