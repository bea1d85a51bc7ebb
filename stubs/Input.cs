// Stand-in for the Unity engine's input: keys and virtual buttons by name, axes, mouse, touches and
// the accelerometer, all set by the host for the frames it runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static readonly HashSet<string> Held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public static readonly HashSet<string> Pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static readonly List<Touch> Touches = new List<Touch>();
        public static readonly bool[] MouseDown = new bool[2];
        public static Vector3 mousePosition;
        public static Vector3 acceleration;

        public static bool GetKey(string name) => Held.Contains(name) || Pressed.Contains(name);
        public static bool GetKeyDown(string name) => Pressed.Contains(name);
        public static bool GetButton(string name) => GetKey(name);
        public static bool GetButtonDown(string name) => GetKeyDown(name);
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis not set up.
        /// </summary>
        public static float GetAxis(string name) => Axes.TryGetValue(name, out var v) ? v : 0;
        public static bool GetMouseButtonDown(int button) => MouseDown[button];
        public static int touchCount => Touches.Count;
        public static Touch GetTouch(int index) => Touches[index];

        internal static void EndFrame()
        {
            Pressed.Clear();
            MouseDown[0] = MouseDown[1] = false;
            GUI.click = null;
            Touches.RemoveAll(t => t.phase == TouchPhase.Moved);
            for (int i = 0; i < Touches.Count; i++) Touches[i] = new Touch { phase = TouchPhase.Stationary, position = Touches[i].position };
        }
    }
}
