// Stand-in for the Unity engine: the keys that the host holds in each frame, and the frame's time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A,
        C,
        D,
        E,
        P,
        R,
        W,
        LeftShift,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        // The host's keys for the coming frame.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        // The "Horizontal" axis: D or the right arrow against A or the left arrow.
        public static float GetAxisRaw(string axisName)
        {
            float value = 0f;
            if (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow))
            {
                value++;
            }
            if (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow))
            {
                value--;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }
}
