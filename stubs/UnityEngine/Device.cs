// Stand-in for the Unity engine's time, input, saved settings, resources and device calls, not Unity's code.
// The host sets the keys and touches; there is no Android runtime, so Java calls are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time;
    }

    /// <summary>
    /// The stub has only None and Escape, where Unity defines every key.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return World.keysDown.Contains(key); }
        public static Touch[] touches { get { return World.touches; } }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out var v) && v is float f ? f : 0f; }
        public static void SetFloat(string key, float value) { values[key] = value; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return World.resources.TryGetValue(path, out var asset) ? asset : null; }
    }

    public static class Application
    {
        /// <summary>
        /// The stub only logs the URL and opens nothing.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // The stub only sets the host's quit flag.
            World.quit = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The stub draws nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }

        protected void Print(string methodName, object[] args)
        {
            Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            Print(methodName, args);
            return (T)new AndroidJavaObject(className);
        }
    }
}
