// Stand-in for Unity's time, input, storage and platform classes; the host sets what they report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static float frameLength = 0.02f, now;
        internal static bool inFixedStep;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float time => now;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameLength * timeScale;
    }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public enum KeyCode { A, B, C, Space, Escape, LeftShift }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Touch GetTouch(int index) { return touchList[index]; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 can read as held here. Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        /// <summary>
        /// An axis the host has not set reads 0 here, whereas Unity throws for an axis that is not
        /// set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        /// <summary>
        /// Only Jump is mapped, to Space. Any other name reads false here, while Unity throws for a
        /// button that is not set up.
        /// </summary>
        public static bool GetButton(string buttonName) { return buttonName == "Jump" && GetKey(KeyCode.Space); }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && GetKeyDown(KeyCode.Space); }

        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(once);
            once.Clear();
            touchList.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save writes nothing, so values last only until DeleteAll or the end of the process.
        /// Unity writes them to persistent storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920, sleepTimeout = -2;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public enum DeviceType { Handheld, Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get; internal set; } = DeviceType.Handheld;
    }

    public static class Application
    {
        internal static bool quit;
        public static void Quit() { quit = true; }
    }

    public static class ScreenCapture
    {
        // The renderer is not rebuilt: a blank 1x1 PNG stands for the picture.
        static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            File.WriteAllBytes(filename, blankPng);
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            object result = RuntimeHelpers.GetUninitializedObject(typeof(T));
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (JsonProperty property in doc.RootElement.EnumerateObject())
                {
                    FieldInfo field = typeof(T).GetField(property.Name, BindingFlags.Public | BindingFlags.Instance);
                    if (field != null) field.SetValue(result, property.Value.Deserialize(field.FieldType));
                }
            }
            return (T)result;
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).ToDictionary(f => f.Name, f => f.GetValue(obj)));
        }
    }
}
