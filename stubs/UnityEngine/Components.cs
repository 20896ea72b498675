// Stand-in for UnityEngine's built-in components: Camera, renderers, Animator, Animation, ParticleSystem, AudioSource, AudioListener, 3D colliders, RenderSettings, LayerMask (the engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (var c in FindObjectsOfType<Camera>()) { if (c.enabled && c.CompareTag("MainCamera")) return c; if (c.enabled && any == null) any = c; }
                return any;
            }
        }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)Screen.width / Screen.height;
        float UnitsPerPixel => 2f * orthographicSize / Screen.height;
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = transform.InverseTransformPoint(p);
            return new Vector3(l.x / UnitsPerPixel + Screen.width / 2f, l.y / UnitsPerPixel + Screen.height / 2f, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
            => transform.TransformPoint(new Vector3((s.x - Screen.width / 2f) * UnitsPerPixel, (s.y - Screen.height / 2f) * UnitsPerPixel, s.z));
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public Material sharedMaterial { get; set; }
        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get => mat ??= sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null) { name = "Default" };
            set { mat = value; sharedMaterial = value; }
        }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => new[] { sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int i, Vector3 p) => points[i] = p;
        public Vector3 GetPosition(int i) => points[i];
        public void SetPositions(Vector3[] p) { points = (Vector3[])p.Clone(); }
        public float startWidth { get; set; } = 1; public float endWidth { get; set; } = 1;
        public Color startColor { get; set; } = Color.white; public Color endColor { get; set; } = Color.white;
    }

    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        internal string stateName;
        public int nameHash => Animator.StringToHash(stateName ?? "");
        public int fullPathHash => nameHash;
        public int shortNameHash => nameHash;
        public float normalizedTime { get; internal set; }
        public float length => 1f;
        public float speed => 1f;
        public bool IsName(string name) => stateName == name;
    }
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly HashSet<int> triggers = new HashSet<int>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        string state = "";
        int stateHash;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        public static int StringToHash(string name) { unchecked { int h = 17; foreach (var ch in name) h = h * 31 + ch; return h; } }
        int Key(string n) { var h = StringToHash(n); names[h] = n; return h; }

        public void SetTrigger(string n) => triggers.Add(Key(n));
        public void SetTrigger(int id) => triggers.Add(id);
        public void ResetTrigger(string n) => triggers.Remove(Key(n));
        public bool GetTrigger(string n) => triggers.Contains(Key(n));
        public void SetBool(string n, bool v) => parameters[Key(n)] = v;
        public void SetBool(int id, bool v) => parameters[id] = v;
        public bool GetBool(string n) => parameters.TryGetValue(Key(n), out var v) && (bool)v;
        public void SetFloat(string n, float v) => parameters[Key(n)] = v;
        public void SetFloat(int id, float v) => parameters[id] = v;
        public float GetFloat(string n) => parameters.TryGetValue(Key(n), out var v) ? (float)v : 0f;
        public void SetInteger(string n, int v) => parameters[Key(n)] = v;
        public void SetInteger(int id, int v) => parameters[id] = v;
        public int GetInteger(string n) => parameters.TryGetValue(Key(n), out var v) ? (int)v : 0;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; stateHash = Key(stateName); }
        public void Play(int hash, int layer = -1, float normalizedTime = 0f) { stateHash = hash; state = names.TryGetValue(hash, out var n) ? n : ""; }
        public void CrossFade(string stateName, float duration, int layer = -1) => Play(stateName, layer);
        public void Rebind() { parameters.Clear(); triggers.Clear(); state = ""; stateHash = 0; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { stateName = state };
        public bool IsInTransition(int layer) => false;
    }
    public class Animation : Behaviour
    {
        public string current { get; private set; }
        public bool isPlaying => current != null;
        public bool Play() { current = "default"; return true; }
        public bool Play(string name) { current = name; return true; }
        public void Stop() => current = null;
        public bool IsPlaying(string name) => current == name;
    }

    public class ParticleSystem : Component
    {
        float rate = 10f;
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public bool isPaused { get; private set; }
        public int particleCount { get; private set; }
        public float time { get; set; }
        public void Play(bool withChildren = true) { isPlaying = true; isPaused = false; }
        public void Stop(bool withChildren = true) { isPlaying = false; }
        public void Pause(bool withChildren = true) { isPaused = true; }
        public void Clear(bool withChildren = true) { particleCount = 0; }
        public void Emit(int count) { particleCount += count; }
        public bool IsAlive(bool withChildren = true) => isPlaying || particleCount > 0;
        public struct MinMaxCurve
        {
            public float constant, constantMin, constantMax;
            public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
            public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionOn; set => ps.emissionOn = value; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value.constant; }
            public float rateOverTimeMultiplier { get => ps.rate; set => ps.rate = value; }
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
            public float duration => ps.duration;
            public MinMaxCurve startLifetime { get => ps.lifetime; set => ps.lifetime = value.constant; }
            public float simulationSpeed { get => ps.simSpeed; set => ps.simSpeed = value; }
        }
        internal bool emissionOn = true, loop = true;
        internal float duration = 5f, lifetime = 5f, simSpeed = 1f;
        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);
    }

    public class AudioSource : Behaviour
    {
        float started = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public float spatialBlend { get; set; }
        public bool isPaused { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public bool isPlaying
            => started >= 0 && !isPaused && (loop || clip == null || clip.length <= 0 || Time.unscaledTime - started < clip.length / Math.Max(Math.Abs(pitch), 0.01f));
        public void Play() { started = Time.unscaledTime; isPaused = false; }
        public void PlayDelayed(float delay) => Play();
        public void Stop() { started = -1; isPaused = false; }
        public void Pause() => isPaused = true;
        public void UnPause() => isPaused = false;
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) => lastOneShot = c;
        public static void PlayClipAtPoint(AudioClip c, Vector3 p, float volume = 1f) { }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
        public static Color ambientLight { get; set; } = Color.gray;
        public static bool fog { get; set; }
    }

    [Serializable]
    public struct LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        [SerializeField] int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
        public static int NameToLayer(string name) { var i = layers.IndexOf(name); return string.IsNullOrEmpty(name) ? -1 : i; }
        public static string LayerToName(int layer) => layer >= 0 && layer < layers.Count ? layers[layer] : "";
        public static int GetMask(params string[] names) { int m = 0; foreach (var n in names) { var l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
    }
}
