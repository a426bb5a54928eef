// Stand-in for Unity: Input (per-frame state the host sets), Event, Time, Screen, Application and
// Debug. Not Unity itself; only the members the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Backspace }

    public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] buttonDown = new bool[3], buttonHeld = new bool[3], buttonUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Event> guiEvents = new List<Event>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
        public static bool GetMouseButton(int button) { return buttonHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        /// <summary>A key press in the coming frame: GetKeyDown, then OnGUI's KeyDown and KeyUp.</summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
            guiEvents.Add(new Event { type = EventType.KeyDown, keyCode = key });
            guiEvents.Add(new Event { type = EventType.KeyUp, keyCode = key });
        }

        /// <summary>Mouse button state for the coming frame: pressed, held and released as given.</summary>
        public static void SetMouseButton(int button, bool down, bool held, bool up)
        {
            buttonDown[button] = down;
            buttonHeld[button] = held;
            buttonUp[button] = up;
        }

        /// <summary>An axis value (e.g. "Mouse X", "Mouse ScrollWheel") that holds until set again.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Nothing pressed, held or moved: the state a scene starts from.</summary>
        public static void Reset()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
            for (int i = 0; i < 3; i++) buttonHeld[i] = false;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            guiEvents.Clear();
            for (int i = 0; i < 3; i++)
            {
                buttonDown[i] = buttonUp[i] = false;
            }
        }
    }

    public class Event
    {
        public static Event current { get; internal set; } = new Event { type = EventType.Repaint };
        public EventType type { get; set; }
        public KeyCode keyCode { get; set; }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }

        /// <summary>Game time from zero, as when the game starts.</summary>
        public static void Reset() { time = 0f; }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return System.IO.Directory.GetCurrentDirectory(); } }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
        public static void LogException(Exception e) { Console.WriteLine("EXCEPTION: " + e); }
    }
}
