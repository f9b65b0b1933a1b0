// Sprite-animation plug-in stand-in: plays a named clip (records which).
using UnityEngine;

namespace EasyMotion2D
{
    public class SpriteAnimation : MonoBehaviour
    {
        public string CurrentClip = "";

        public void Play(string clipName)
        {
            CurrentClip = clipName;
        }
    }
}
