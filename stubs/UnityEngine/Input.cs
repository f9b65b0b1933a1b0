// Engine stand-in: touches and keys, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.touches = touches ?? new Touch[0];
        }

        /// <summary>
        /// Not in Unity's Input: the key reads as down from the next NextFrame call until the
        /// following one.
        /// </summary>
        public static void SetKeyDown(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void NextFrame()
        {
            keys = pendingKeys;
            pendingKeys = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            touches = new Touch[0];
            keys.Clear();
            pendingKeys.Clear();
        }
    }
}
