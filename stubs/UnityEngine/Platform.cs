// Stand-in for UnityEngine's Debug, Application, Screen, Input, SystemInfo, PlayerPrefs and JsonUtility (the engine is not here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Always true here, whereas Unity returns true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        static void Write(LogType type, object message)
        {
            var text = message?.ToString() ?? "Null";
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
        }
        public static void Log(object message) => Write(LogType.Log, message);
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogException(Exception e) => Write(LogType.Exception, e);
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20 }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath
        {
            // Taken from the TRUCKERS_DATA variable or a .truckers_data folder under the working
            // directory, and created on read, whereas Unity picks a fixed folder per platform.
            get { var p = Path.GetFullPath(Environment.GetEnvironmentVariable("TRUCKERS_DATA") ?? ".truckers_data"); Directory.CreateDirectory(p); return p; }
        }
        /// <summary>
        /// These values are fixed here, whereas Unity reports the running build, platform and
        /// editor state.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.standin.truckers";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it in the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.ApplicationQuit(); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum TouchPhase { Moved = 1, Stationary = 2 }
    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Both mouse queries always return false here, unlike Unity, which reports the pressed
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int b) => false;
        public static bool GetMouseButtonDown(int b) => false;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed name here, unlike Unity, which reports the device's model.
        /// </summary>
        public static string deviceModel => "StandIn";
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string loadedPath;
        static string FilePath => Environment.GetEnvironmentVariable("TRUCKERS_PREFS") ?? Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Dictionary<string, object> Data
        {
            get
            {
                var p = FilePath;
                if (data != null && p == loadedPath) return data;
                data = new Dictionary<string, object>();
                loadedPath = p;
                if (File.Exists(p))
                    try
                    {
                        foreach (var kv in JObject.Parse(File.ReadAllText(p)))
                            data[kv.Key] = kv.Value.Type == JTokenType.Integer ? (int)kv.Value : kv.Value.Type == JTokenType.Float ? (float)kv.Value : (object)(string)kv.Value;
                    }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
                return data;
            }
        }
        // A restart of the host: the next read loads the file again.
        internal static void Forget() => data = null;
        /// <summary>
        /// Each change writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { Data[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save()
        {
            var p = FilePath;
            var dir = Path.GetDirectoryName(Path.GetFullPath(p));
            Directory.CreateDirectory(dir);
            var o = new JObject();
            foreach (var kv in Data) o[kv.Key] = kv.Value is int i ? new JValue(i) : kv.Value is float f ? new JValue((double)f) : new JValue((string)kv.Value);
            File.WriteAllText(p + ".tmp", o.ToString());
            File.Move(p + ".tmp", p, true);
        }
    }

    public static class JsonUtility
    {
        class UnityFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                var r = new List<MemberInfo>();
                for (var b = t; b != null && b != typeof(object); b = b.BaseType)
                    foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.Name.Contains("<") && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) r.Add(f);
                return r;
            }
            protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
            {
                var p = base.CreateProperty(m, ms); p.Readable = p.Writable = true; return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFields(), ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore, FloatFormatHandling = FloatFormatHandling.DefaultValue
        };
        public static string ToJson(object obj, bool prettyPrint)
            => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
            => string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, settings);
        public static void FromJsonOverwrite(string json, object target) { if (!string.IsNullOrEmpty(json)) JsonConvert.PopulateObject(json, target, settings); }
    }
}
