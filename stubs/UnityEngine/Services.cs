// Stand-in for Unity's Input, Time, Debug, Application, PlayerPrefs and WWW (the engine is not here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // Only what the host's taps give: button 0 goes down in the tapped frame.
    public static class Input
    {
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.tapFrame == Engine.frameCount; }
        public static Vector3 mousePosition { get { return Engine.mousePosition; } }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s for every frame, unlike Unity, where it is the measured time of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Error: " + exception); }
    }

    public static class Application
    {
        /// <summary>
        /// Unity gives the data folder of the project or player; here it is the variable, else
        /// ./Assets.
        /// </summary>
        public static string dataPath { get { return Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? "./Assets"; } }
        /// <summary>
        /// Prints the URL and opens nothing, where Unity hands it to the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
    }

    // Kept in one file (PLAYERPREFS_PATH, else ./playerprefs.prefs), read at first use and written on each change.
    // When the variable changes, the new file is read.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;   // "i:5", "f:0.5", "s:text"
        static string loadedPath;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "./playerprefs.prefs"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedPath != Path)
                {
                    loadedPath = Path;
                    values = File.Exists(loadedPath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedPath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string Get(string key, char type) { return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null; }
        static void Set(string key, char type, string value) { Values[key] = type + ":" + value; Write(); }
        static void Write() { File.WriteAllText(loadedPath, JsonSerializer.Serialize(values)); }

        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
    }

    public static class WWW
    {
        // Form escaping of UTF-8: letters, digits and -_. stay, a space becomes +, the rest %XX.
        public static string EscapeURL(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
