// Stand-in for the Unity engine: input. The host program queues the player's keys, mouse,
// touches and tilt; each queued change shows from the next frame on, with its Down and Up flags
// set for that one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, C, E, R, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<Action> queued = new List<Action>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Vector3 mouse, lastMouse;

        public static Vector3 acceleration;
        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>Touches follow the mouse: one touch while the button is held or released this frame.</summary>
        public static int touchCount { get { return mouseHeld || mouseUp ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = mouse };
        }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return (held.Contains(KeyCode.RightArrow) ? 1f : 0f) - (held.Contains(KeyCode.LeftArrow) ? 1f : 0f);
                case "Vertical": return (held.Contains(KeyCode.UpArrow) ? 1f : 0f) - (held.Contains(KeyCode.DownArrow) ? 1f : 0f);
                case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
                case "Mouse Y": return (mouse.y - lastMouse.y) * 0.1f;
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        /// <summary>Host: a key goes down (or up) from the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            queued.Add(() =>
            {
                if (pressed && held.Add(key)) down.Add(key);
                if (!pressed && held.Remove(key)) up.Add(key);
            });
        }

        /// <summary>Host: the mouse (and the one touch) moves to a screen point and is pressed or released.</summary>
        public static void SetMouse(Vector2 position, bool pressed)
        {
            queued.Add(() =>
            {
                mouse = position;
                if (pressed && !mouseHeld) mouseDown = true;
                if (!pressed && (mouseHeld || mouseDown)) mouseUp = true;
                mouseHeld = pressed;
            });
        }

        internal static void BeginFrame()
        {
            lastMouse = mouse;
            foreach (var change in queued) change();
            queued.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown = mouseUp = false;
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); queued.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            mouse = lastMouse = acceleration = Vector3.zero;
        }
    }
}
