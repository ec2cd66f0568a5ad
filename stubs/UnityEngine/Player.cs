// Stand-in for Unity's engine (UnityEngine): time, screen, input, console, application, player prefs and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            unscaledTime += frameTime;
            time += deltaTime;
        }
    }

    /// <summary>The size the host sets, 1920x1080 at first.</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    /// <summary>The mouse position the host feeds, in screen pixels from the bottom left.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    /// <summary>
    /// ILogger here declares only Log, unlike Unity's, which also has LogWarning, LogError,
    /// LogFormat and more.
    /// </summary>
    public interface ILogger
    {
        void Log(object message);
    }

    public static class Debug
    {
        private sealed class ConsoleLogger : ILogger
        {
            public void Log(object message) => Debug.Log(message);
        }

        public static ILogger unityLogger { get; } = new ConsoleLogger();

        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Error: " + exception);

        /// <summary>Lines drawn for the Scene view; a player shows none.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGBA(Color color)
        {
            static int Byte(float v) => (int)Math.Round(Mathf.Clamp01(v) * 255f);
            return $"{Byte(color.r):X2}{Byte(color.g):X2}{Byte(color.b):X2}{Byte(color.a):X2}";
        }
    }

    /// <summary>A 128-bit hash, printed as 32 hex digits.</summary>
    public struct Hash128
    {
        private readonly byte[] m_Bytes;

        private Hash128(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        /// <summary>
        /// This stub computes MD5 of the UTF-8 bytes, unlike Unity, which uses a different 128-bit
        /// hash, so the hex strings will not match the engine's.
        /// </summary>
        public static Hash128 Compute(string data) => new Hash128(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(data)));

        public override string ToString() => m_Bytes == null ? new string('0', 32) : Convert.ToHexString(m_Bytes).ToLowerInvariant();
    }

    public static class Application
    {
        /// <summary>The player's data folder, under the current folder.</summary>
        public static string dataPath
        {
            get
            {
                var path = Path.Combine(Directory.GetCurrentDirectory(), "Data").Replace('\\', '/');
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying => true;

        /// <summary>
        /// The URL is only printed to the console in this stub, unlike Unity, which opens it in the
        /// system browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    /// <summary>Kept in PlayerPrefs.json in the current folder: read on first use, written by Save and on quit.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, JsonElement> s_Values;

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = File.Exists(FileName)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName))
                    : new Dictionary<string, JsonElement>();
                return s_Values;
            }
        }

        private static void Set<T>(string key, T value) => Values[key] = JsonSerializer.SerializeToElement(value);

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetString(string key, string value) => Set(key, value);

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;

        public static void DeleteKey(string key) => Values.Remove(key);

        public static void Save()
        {
            if (s_Values != null) File.WriteAllText(FileName, JsonSerializer.Serialize(s_Values));
        }
    }

    /// <summary>The assets the host registered by path.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance) =>
            Engine.s.Resources.TryGetValue(path, out var assets) ? assets.FirstOrDefault(a => systemTypeInstance.IsInstanceOfType(a) && !a.m_Destroyed) : null;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>Every object of the type, inactive ones and assets too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Engine.FindComponents(typeof(T), true).Concat(Engine.s.Resources.Values.SelectMany(a => a).Where(a => a is T))
                .Where(o => !o.m_Destroyed).Distinct().Cast<T>().ToArray();
    }
}
