// Stand-in for Unity's platform services: Application (settings from the environment), Time,
// Input (what the host delivers for one frame), PlayerPrefs (written through to a JSON file in
// persistentDataPath), Debug (standard error), Resources, JsonUtility and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10,
        Italian = 21
    }

    public static class Application
    {
        public static string persistentDataPath { get; private set; }
        public static RuntimePlatform platform { get; private set; }
        public static SystemLanguage systemLanguage { get; private set; }

        static Application()
        {
            Configure();
        }

        /// <summary>Reads GAME_DATA_DIR, GAME_PLATFORM and GAME_LANGUAGE.</summary>
        internal static void Configure()
        {
            var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            persistentDataPath = string.IsNullOrEmpty(dir)
                ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game")
                : Path.GetFullPath(dir);
            Directory.CreateDirectory(persistentDataPath);
            platform = Setting("GAME_PLATFORM", RuntimePlatform.Android);
            systemLanguage = Setting("GAME_LANGUAGE", SystemLanguage.English);
        }

        private static T Setting<T>(string name, T fallback) where T : struct
        {
            T value;
            return Enum.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
        }

        public static void OpenURL(string url)
        {
            // Only writes the address to standard output, where Unity opens it in the device's
            // browser.
            Console.WriteLine("[stub] OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        private static readonly List<Touch> pending = new List<Touch>();
        private static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        private static Touch[] current = new Touch[0];
        private static KeyCode[] currentKeys = new KeyCode[0];

        /// <summary>The host's tap: one touch that begins in the next frame.</summary>
        public static void Tap(float x, float y)
        {
            pending.Add(new Touch { fingerId = pending.Count, position = new Vector2(x, y), phase = TouchPhase.Began });
        }

        /// <summary>The host's key press, down in the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void NextFrame()
        {
            current = pending.ToArray();
            currentKeys = pendingKeys.ToArray();
            pending.Clear();
            pendingKeys.Clear();
        }

        public static int touchCount
        {
            get { return current.Length; }
        }

        public static Touch[] touches
        {
            get { return current.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return current[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return currentKeys.Contains(key);
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        private static string Get(string key, string kind)
        {
            if (values == null)
            {
                Reload();
            }
            string value;
            return values.TryGetValue(key, out value) && value.StartsWith(kind) ? value.Substring(kind.Length) : null;
        }

        private static void Set(string key, string kind, string value)
        {
            if (values == null)
            {
                Reload();
            }
            values[key] = kind + value;
            // The whole file is rewritten on every set, while Unity holds changes until
            // PlayerPrefs.Save or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            var value = Get(key, "i:");
            return value == null ? defaultValue : int.Parse(value);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:", value.ToString());
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            var value = Get(key, "f:");
            return value == null ? defaultValue : float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "f:", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:", value);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[error] " + message);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Loads a text file shipped in the game's Resources folder, by path without extension.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            var file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault()
                : null;
            if (file == null || typeof(T) != typeof(TextAsset))
            {
                // Null for any type but TextAsset, even when a file matches, unlike Unity, which
                // loads other asset types.
                return null;
            }
            return (T)(Object)new TextAsset { name = Path.GetFileName(full), text = File.ReadAllText(file) };
        }
    }

    public static class JsonUtility
    {
        /// <summary>Public fields by name, as Unity maps them; empty text gives null.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }
            try
            {
                // System.Text.Json also fills public properties, which Unity's JsonUtility
                // ignores.
                return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, whereas Unity keeps it in the attribute's header field;
        /// SpaceAttribute likewise drops its height.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}
