// Stand-in for the Unity engine's runtime services: Time (the simulated clock), Random (one seeded
// generator), Debug (lines to standard output, or to a sink the host sets), Input (set by the
// host, one frame at a time) and Camera (screen units are world units).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.Now;
        public static float deltaTime => Engine.FrameTime;
        public static float fixedDeltaTime => Engine.FrameTime;
    }

    public static class Random
    {
        private static System.Random generator = new System.Random(0);

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>A whole number from min to max, max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        /// <summary>A number from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Debug
    {
        /// <summary>Where the lines go; standard output unless the host sets another sink.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) => Output(message?.ToString() ?? "Null");
        public static void LogError(object message) => Log(message);
    }

    public enum KeyCode { None, Space, UpArrow, DownArrow }

    public static class Input
    {
        private static readonly bool[] buttons = new bool[3], buttonsBefore = new bool[3], buttonsNow = new bool[3];
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>The host holds or lets go of a mouse button; it counts from the next frame.</summary>
        public static void SetButton(int button, bool held) => buttons[button] = held;

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key);
            else keys.Remove(key);
        }

        internal static void NextFrame()
        {
            for (var i = 0; i < 3; i++)
            {
                buttonsBefore[i] = buttonsNow[i];
                buttonsNow[i] = buttons[i];
            }
            keysBefore.Clear();
            keysBefore.UnionWith(keysNow);
            keysNow.Clear();
            keysNow.UnionWith(keys);
        }

        internal static void Reset()
        {
            Array.Clear(buttons);
            Array.Clear(buttonsBefore);
            Array.Clear(buttonsNow);
            keys.Clear();
            keysBefore.Clear();
            keysNow.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetMouseButton(int button) => buttonsNow[button];
        public static bool GetMouseButtonDown(int button) => buttonsNow[button] && !buttonsBefore[button];
        public static bool GetMouseButtonUp(int button) => !buttonsNow[button] && buttonsBefore[button];
        public static bool GetKey(KeyCode key) => keysNow.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysNow.Contains(key) && !keysBefore.Contains(key);
    }

    public class Camera : Behaviour
    {
        /// <summary>The scene's camera.</summary>
        public static Camera main => cached != null ? cached : cached = Engine.Components().OfType<Camera>().FirstOrDefault();

        private static Camera cached;

        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
    }
}
