// Stand-in for UnityEngine's asset types (ScriptableObject, Sprite, Texture2D, Material, AudioClip, Font, TextAsset) and Resources (the engine is not here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            foreach (var n in new[] { "Awake", "OnEnable" })
                try { EngineLoop.FindMethod(type, n)?.Invoke(so, null); }
                catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return so;
        }
    }

    public class Texture : Object
    {
    }
    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored in this stub, while Unity's Texture2D keeps them and
        /// allocates that many pixels.
        /// </summary>
        public Texture2D(int width, int height) { }
    }
    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { name = texture?.name ?? "" };
    }
    public class Shader : Object
    {
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Material(Shader shader) { }
        public Material(Material source) { name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
        public Color GetColor(string n) => props.TryGetValue(n, out var v) ? (Color)v : Color.white;
        public void SetColor(string n, Color c) => props[n] = c;
    }
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
    public class Font : Object { }
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] textExt = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".md" };

        static Object FromFile(string file, Type type)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            Object o;
            // Only text files give their content: images come back as blank 1 by 1 textures or
            // sprites, and audio clips and fonts as empty objects, while Unity loads the asset's
            // data.
            if (type.IsAssignableFrom(typeof(TextAsset)) && textExt.Contains(Path.GetExtension(file).ToLowerInvariant())) o = new TextAsset(File.ReadAllBytes(file));
            else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Texture2D) || type == typeof(Texture)) o = new Texture2D(1, 1);
            else if (type == typeof(AudioClip) || type == typeof(Font)) o = (Object)Activator.CreateInstance(type);
            else return null;
            o.name = name;
            return o;
        }
        static IEnumerable<string> Files(string path)
        {
            var dir = Path.GetDirectoryName(Path.Combine(Root, path)) ?? Root;
            var stem = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return Enumerable.Empty<string>();
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")).OrderBy(f => f);
        }
        // Prefabs that the start built in code, held at their path as the project's Resources folder holds them.
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static void AddPrefab(string path, GameObject prefab) => prefabs[path] = prefab;
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type) => prefabs.TryGetValue(path, out var p) && type.IsInstanceOfType(p) ? p
            : Files(path).Select(f => FromFile(f, type)).FirstOrDefault(o => o != null);
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.FindAll(typeof(T), true).Cast<T>().ToArray();
    }
}
