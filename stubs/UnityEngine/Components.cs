// Stand-in for UnityEngine's built-in components: Camera, renderers, Animator, Animation, ParticleSystem, AudioSource, AudioListener, 3D colliders, RenderSettings, LayerMask (the engine is not here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera any = null;
                // With no enabled camera tagged MainCamera, this stub falls back to the first
                // enabled camera found, while Unity's Camera.main gives null.
                foreach (var c in FindObjectsOfType<Camera>()) { if (c.enabled && c.CompareTag("MainCamera")) return c; if (c.enabled && any == null) any = c; }
                return any;
            }
        }
        public int cullingMask { get; set; } = -1;
    }

    public class Renderer : Component
    {
        Material mat;
        public Material sharedMaterial { get; set; }
        // Reading material gives this renderer its own copy, as the engine does.
        public Material material
        {
            get => mat ??= sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null) { name = "Default" };
            set { mat = value; sharedMaterial = value; }
        }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public int nameHash => Animator.StringToHash(stateName ?? "");
    }
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();
        string state = "";
        public static int StringToHash(string name) { unchecked { int h = 17; foreach (var ch in name) h = h * 31 + ch; return h; } }
        int Key(string n) { var h = StringToHash(n); names[h] = n; return h; }

        public void SetBool(string n, bool v) => parameters[Key(n)] = v;
        public void SetFloat(string n, float v) => parameters[Key(n)] = v;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; Key(stateName); }
        public void Play(int hash, int layer = -1, float normalizedTime = 0f) { state = names.TryGetValue(hash, out var n) ? n : ""; }
        public void Rebind() { parameters.Clear(); state = ""; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { stateName = state };
    }

    public class ParticleSystem : Component
    {
        float rate = 10f;
        /// <summary>
        /// Does nothing in this stub, while Unity starts emitting particles.
        /// </summary>
        public void Play(bool withChildren = true) { }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float c) { constant = c; }
            public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emissionOn; set => ps.emissionOn = value; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value.constant; }
        }
        internal bool emissionOn = true;
        public EmissionModule emission => new EmissionModule(this);
    }

    public class AudioSource : Behaviour
    {
        float started = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying
            => started >= 0 && (clip == null || clip.length <= 0 || Time.unscaledTime - started < clip.length / Math.Max(Math.Abs(pitch), 0.01f));
        public void Play() { started = Time.unscaledTime; }
        public void Stop() { started = -1; }
        /// <summary>
        /// Does nothing in this stub and leaves isPlaying unchanged, while Unity plays the clip
        /// once at the scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
    }

    public class Collider : Component
    {
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
    }

    [Serializable]
    public struct LayerMask
    {
        [SerializeField] int m_Mask;
        public static implicit operator int(LayerMask m) => m.m_Mask;
    }
}
