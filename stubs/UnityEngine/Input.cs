// Stand-in for Unity's UnityEngine.Input: reads the input state the host sets; Down/Up sets clear each frame.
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

        public static HashSet<int> mouseButtonsDown = new HashSet<int>();

        public static HashSet<int> mouseButtonsUp = new HashSet<int>();

        public static HashSet<int> mouseButtonsHeld = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key.ToString());
        }

        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseButtonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseButtonsUp.Contains(button);
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtonsHeld.Contains(button);
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseButtonsDown.Clear();
            mouseButtonsUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            mouseButtonsHeld.Clear();
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
            touchCount = 0;
            touches = new Touch[0];
        }
    }
}
