// Stand-in for the engine's services (UnityEngine): Debug, Input, PlayerPrefs, JsonUtility, Resources, Application, SystemInfo, QualitySettings, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        /// <summary>
        /// Warnings and errors are written to the console as plain lines with a text prefix. Unity
        /// records them under their own log types.
        /// </summary>
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => Console.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }

    public enum KeyCode
    {
        K = 107
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static bool tapPending, mouseDown;
        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        public static void Tap() => tapPending = true;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Only button 0 can report a press, and only in the one frame after Tap. Unity reports
        /// every mouse button from the real device.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        internal static void BeginFrame() { mouseDown = tapPending; tapPending = false; }
        internal static void Clear() { held.Clear(); tapPending = mouseDown = false; }
    }

    public class PlayerPrefs
    {
        class Store { public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>(); }
        static Store store;
        static string FilePath => Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json");
        static Store S => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        public static int GetInt(string key, int defaultValue = 0) => S.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { S.Strings.Remove(key); S.Ints[key] = value; }
        public static string GetString(string key, string defaultValue = "") => S.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetString(string key, string value) { S.Ints.Remove(key); S.Strings[key] = value; }
        /// <summary>
        /// Prefs reach disk only through Save, as a JSON file in the working directory. Unity keeps
        /// them in platform storage and also writes them when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S, new JsonSerializerOptions { WriteIndented = true }));
        internal static void Clear() => store = new Store();
    }

    public static class JsonUtility
    {
        static bool Skip(Type t) => typeof(Object).IsAssignableFrom(t) || (t.IsArray && Skip(t.GetElementType())) || (Serialization.IsList(t) && Skip(t.GetGenericArguments()[0]));
        static IEnumerable<FieldInfo> Fields(Type t) => Serialization.Fields(t, false).Where(f => !Skip(f.FieldType));
        static void UseFields(JsonTypeInfo ti)
        {
            if (ti.Kind != JsonTypeInfoKind.Object) return;
            ti.Properties.Clear();
            if (ti.Type.IsClass) ti.CreateObject = () => Serialization.New(ti.Type);
            ti.OnDeserialized = o => Serialization.ApplyDefaults(o);
            foreach (FieldInfo f in Fields(ti.Type))
            {
                JsonPropertyInfo p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = f.GetValue;
                p.Set = f.SetValue;
                ti.Properties.Add(p);
            }
        }
        static readonly JsonSerializerOptions plain = Make(false), pretty = Make(true);
        static JsonSerializerOptions Make(bool indent) => new JsonSerializerOptions { WriteIndented = indent, TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseFields } } };
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            return JsonSerializer.Deserialize(json, type, plain);
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                foreach (FieldInfo f in Fields(target.GetType()))
                    if (doc.RootElement.TryGetProperty(f.Name, out JsonElement e)) f.SetValue(target, e.Deserialize(f.FieldType, plain));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Resources() { Engine.OnReset += loaded.Clear; }
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string key = type.FullName + ":" + path;
                if (loaded.TryGetValue(key, out Object o) && o != null) return o;
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                so.name = Path.GetFileName(path);
                return loaded[key] = so;
            }
            // Only ScriptableObjects from JSON files and GameObjects under an inactive scene root
            // named Resources can load here, and any other type gives null. Unity loads assets of
            // any type from Resources folders.
            if (type != typeof(GameObject)) return null;
            Transform root = Engine.Roots.FirstOrDefault(r => r.name == "Resources" && !r.gameObject.activeSelf);
            return root?.Find(path)?.gameObject;
        }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        public static bool isPlaying => true;
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public T GetStatic<T>(string fieldName) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        /// <summary>
        /// No Java code runs here; the call is only logged. Unity invokes the static Java method.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => Debug.Log("Android call: " + methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
