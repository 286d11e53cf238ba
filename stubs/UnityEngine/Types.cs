// A stand-in for the Unity engine, which is a whole engine and is not rebuilt: values, time, input, files and components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>Only turns about z, as in this 2D game.</summary>
    public struct Quaternion
    {
        internal float z;
        public static Quaternion Euler(Vector3 angles) => new Quaternion { z = angles.z };
        internal static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * random.Next(0, (1 << 24) + 1) / (1 << 24);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1024;
    }

    public static class Input
    {
        public static bool GetKey(string name) => Engine.held.Contains(name);
        public static bool GetKeyUp(string name) => Engine.up.Contains(name);
        public static bool anyKey => Engine.held.Count > 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void Assert(bool condition) { if (!condition) Console.Error.WriteLine("Assertion failed"); }
    }

    public enum SystemLanguage { English, Turkish, Spanish }
    public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android }

    public static class Application
    {
        /// <summary>
        /// The language comes only from the LANG environment variable: a value starting with tr
        /// gives Turkish, es gives Spanish, and anything else, unset included, gives English,
        /// whereas Unity reads the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("tr") ? SystemLanguage.Turkish :
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("es") ? SystemLanguage.Spanish : SystemLanguage.English;
        /// <summary>
        /// This is a settable field here, unlike Unity's read-only property, so tests can pose as
        /// another platform; persistentDataPath below is settable in the same way.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = Directory.CreateDirectory(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "decodex")).FullName;
        public static string dataPath = AppContext.BaseDirectory;
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    /// <summary>Strings kept in a file in persistentDataPath, so they outlast the program.</summary>
    public static class PlayerPrefs
    {
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> all =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key) => all.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            var prefs = all;
            prefs[key] = value;
            // The file is written on every call, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>
        /// This only finds a .json file under Resources beside the program and always wraps it as a
        /// TextAsset named by the path, while Unity loads assets of any type.
        /// </summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException(e.Message, e); }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        /// <summary>Records the clip played, so the host can show sounds.</summary>
        public void Play() => Engine.sounds.Add(clip?.name);
    }

    public class Animator : Behaviour { }
    public class Rigidbody2D : Component { }
    public class Renderer : Component { public bool enabled = true; }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Canvas : Behaviour { }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners) call(); }
        }
    }
}
