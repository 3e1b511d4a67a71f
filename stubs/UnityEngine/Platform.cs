// Stand-in for Unity's Input, Screen, Application, Debug, PlayerPrefs and a few settings classes.
// Input is fed by the host (player/) or a test through Engine; PlayerPrefs live in the UNITY_DATA folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // One entry a frame, queued by the host: keys held and the pointer (finger 0 / mouse button 0).
        internal class FrameInput
        {
            public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
            public Vector2? pointer;
        }
        private static readonly Queue<FrameInput> queue = new Queue<FrameInput>();
        private static FrameInput previous = new FrameInput(), current = new FrameInput();
        private static Vector3 lastMouse;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return lastMouse; } }
        public static bool GetKeyDown(KeyCode key) { return current.keys.Contains(key) && !previous.keys.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && current.pointer.HasValue; }
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && current.pointer.HasValue && !previous.pointer.HasValue;
        }
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !current.pointer.HasValue && previous.pointer.HasValue;
        }
        public static int touchCount { get { return current.pointer.HasValue || previous.pointer.HasValue ? 1 : 0; } }
        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
        public static Touch GetTouch(int index)
        {
            if (touchCount == 0) throw new ArgumentException("Index out of bounds.");
            Vector2 pos = lastMouse;
            Vector2 prev = previous.pointer ?? pos;
            TouchPhase phase = !previous.pointer.HasValue ? TouchPhase.Began
                : !current.pointer.HasValue ? TouchPhase.Ended
                : prev == pos ? TouchPhase.Stationary : TouchPhase.Moved;
            return new Touch { position = pos, deltaPosition = pos - prev, phase = phase };
        }

        internal static void BeginFrame()
        {
            previous = current;
            current = queue.Count > 0 ? queue.Dequeue() : new FrameInput();
            if (current.pointer.HasValue) lastMouse = current.pointer.Value;
        }
        internal static void Reset()
        {
            queue.Clear();
            previous = new FrameInput();
            current = new FrameInput();
            lastMouse = Vector3.zero;
        }
        internal static FrameInput Slot(int frame)
        {
            while (queue.Count <= frame) queue.Enqueue(new FrameInput());
            return queue.ElementAt(frame);
        }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string text, string trace, LogType type) { logMessageReceived?.Invoke(text, trace, type); }

        public static int targetFrameRate { get; set; } = 60;
        /// <summary>LinuxPlayer, or the platform named by the environment variable UNITY_PLATFORM (e.g. Android).</summary>
        public static RuntimePlatform platform
        {
            get
            {
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.LinuxPlayer;
            }
        }
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_DATA") ?? "./.unity-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void Log(object message, Object context) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogError(object message, Object context) { Write(message, LogType.Error); }
        public static void LogException(Exception e)
        {
            string text = e.GetType().Name + ": " + e.Message;
            Console.WriteLine("Exception: " + text + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
            Application.RaiseLog(text, e.StackTrace ?? "", LogType.Exception);
        }
        private static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Error ? "Error: " : type == LogType.Warning ? "Warning: " : "";
            Console.WriteLine(prefix + text.Replace("\r", "").Replace("\n", " | "));
            Application.RaiseLog(text, "", type);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> values;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JsonElement>();
                    if (File.Exists(FilePath))
                        values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? values;
                }
                return values;
            }
        }
        internal static void Reload() { values = null; }
        public static IEnumerable<KeyValuePair<string, string>> All
        {
            get { return Values.OrderBy(k => k.Key, StringComparer.Ordinal).Select(k => new KeyValuePair<string, string>(k.Key, k.Value.ToString())); }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
        private static void Set<T>(string key, T value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }
}
