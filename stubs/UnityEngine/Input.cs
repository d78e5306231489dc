// Stand-in for Unity's UnityEngine.Input: reads the input state the host sets; keysDown clears each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;

        public static Vector2 mouseScrollDelta;

        public static int touchCount;

        public static Touch[] touches = new Touch[0];

        public static HashSet<string> keysDown = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key.ToString());
        }

        public static bool GetKeyDown(string name)
        {
            // An unknown key name just gives false here, while Unity throws ArgumentException for
            // it.
            return keysDown.Contains(name);
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
            touchCount = 0;
            touches = new Touch[0];
        }
    }
}
