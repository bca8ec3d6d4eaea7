// Stand-in for the Unity engine's runtime services: Application, Time, Input, Screen, PlayerPrefs
// (kept in a JSON file in persistentDataPath), JsonUtility, Debug, GUIUtility, Random, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
    }

    public enum FontStyle { Normal = 0, Bold = 1 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string streamingAssetsPath { get; set; }
        public static string persistentDataPath { get; set; }
        /// <summary>
        /// This stub only stores the value, while Unity also caps the frame rate with it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Input
    {
        public static bool GetMouseButton(int button) => Engine.MouseButtons[button];
    }

    /// <summary>No window here: a resolution has nothing to change.</summary>
    public static class Screen
    {
        public static void SetResolution(int w, int h, bool fullscreen) { }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public static class GUIUtility
    {
        /// <summary>The clipboard, kept in this process.</summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class PlayerPrefs
    {
        private static JsonObject prefs;
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static JsonObject Prefs
        {
            get
            {
                if (prefs == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)).AsObject() : new JsonObject();
                }
                return prefs;
            }
        }

        /// <summary>
        /// In this stub every SetString, SetInt and DeleteAll writes the file at once, while Unity
        /// keeps changes in memory until PlayerPrefs.Save or application quit.
        /// </summary>
        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, Prefs.ToJsonString());
        }

        public static string GetString(string key, string defaultValue = "") =>
            Prefs[key] is JsonValue v && v.TryGetValue(out string s) ? s : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs[key] is JsonValue v && v.TryGetValue(out int i) ? i : defaultValue;

        public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }

    /// <summary>JSON over public and [SerializeField] fields; null strings are written as "".</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var o = new JsonObject();
            foreach (var f in Fields(obj.GetType()))
            {
                object v = f.GetValue(obj);
                // Nested objects go through the System.Text.Json defaults here, which write public
                // properties and skip fields, unlike Unity, which writes the serializable fields
                // of nested classes.
                o[f.Name] = v == null && f.FieldType == typeof(string) ? "" : JsonSerializer.SerializeToNode(v, f.FieldType);
            }
            return o.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            var obj = Activator.CreateInstance<T>();
            var o = JsonNode.Parse(json).AsObject();
            foreach (var f in Fields(typeof(T)))
                if (o[f.Name] != null) f.SetValue(obj, o[f.Name].Deserialize(f.FieldType));
            return obj;
        }

        private static IEnumerable<FieldInfo> Fields(Type t)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
        }
    }
}
