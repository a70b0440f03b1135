// Stand-in for Unity's plain components and assets: audio, renderer/material/texture, particles, physics bodies, colliders, light, camera, GUITexture/GUIText, joints.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class AudioClip : Object
    {
        public float length;
        public int samples, frequency = 44100, channels = 2;
        /// <summary>
        /// Always true here, whereas Unity reports false while a streamed clip is still loading.
        /// </summary>
        public bool isReadyToPlay { get { return true; } }
    }
    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time, minDistance = 1f, maxDistance = 500f, panLevel = 1f;
        public bool loop, mute, playOnAwake = true, ignoreListenerVolume;
        bool playing;
        public bool isPlaying { get { return playing; } }
        internal override void OnWake() { if (playOnAwake && clip != null) Play(); }
        public void Play() { playing = true; time = 0; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; time = 0; }
        public void Pause() { playing = false; }
        /// <summary>
        /// One-shot and point playback do nothing here and leave isPlaying unchanged, while Unity
        /// plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
        /// <summary>
        /// No sound is produced: playback only advances time by the frame step, wrapping by the
        /// clip length when looping and stopping at it otherwise, so a non-looping clip of length
        /// zero stops on its first tick.
        /// </summary>
        internal override void Tick(float dt)
        {
            if (!playing) return;
            time += dt;
            float len = clip != null ? clip.length : 0;
            if (time >= len) { if (loop && len > 0) time -= len; else if (!loop) Stop(); }
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with that name and never null, whereas Unity returns null
        /// for a shader it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public bool isSupported { get { return true; } }
    }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture : Object
    {
        public int width = 64, height = 64, anisoLevel = 1;
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
    }
    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// SetPixel is ignored and GetPixel always gives opaque white, unlike Unity, which stores
        /// and reads back pixel data.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }
        public Color GetPixel(int x, int y) { return new Color(1, 1, 1, 1); }
        public void Apply() { }
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); }
        public Material(string contents) { }
        internal override Object ShallowCopy() { var m = new Material(this); return m; }
        T Get<T>(string n, T d) { return props.TryGetValue(n, out var v) && v is T t ? t : d; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        public Color GetColor(string n) { return Get(n, new Color(1, 1, 1, 1)); }
        public void SetColor(string n, Color c) { props[n] = c; }
        public float GetFloat(string n) { return Get(n, 0f); }
        public void SetFloat(string n, float v) { props[n] = v; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Vector2 GetTextureOffset(string n) { return Get(n + "_ST.offset", new Vector2(0, 0)); }
        public void SetTextureOffset(string n, Vector2 v) { props[n + "_ST.offset"] = v; }
        public Vector2 GetTextureScale(string n) { return Get(n + "_ST.scale", new Vector2(1, 1)); }
        public void SetTextureScale(string n, Vector2 v) { props[n + "_ST.scale"] = v; }
        public bool HasProperty(string n) { return props.ContainsKey(n); }
        public void CopyPropertiesFromMaterial(Material m) { props = new Dictionary<string, object>(m.props); }
    }

    public class Renderer : Component
    {
        Material[] shared = { new Material((Shader)null) };
        bool instanced;
        public bool enabled = true, castShadows = true, receiveShadows = true;
        public bool isVisible { get { return enabled; } }
        internal override void OnCloned() { shared = (Material[])shared.Clone(); instanced = false; }
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
        public Material[] sharedMaterials { get { return shared; } set { shared = value; instanced = false; } }
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } set { shared = new[] { value }; instanced = true; } }
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    shared = Array.ConvertAll(shared, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
                    instanced = true;
                }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public bool emit = true, enabled = true, useWorldSpace = true;
        public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3f, maxEnergy = 3f, minEmission = 50f, maxEmission = 50f, emitterVelocityScale = 0.05f, angularVelocity, rndAngularVelocity;
        public Vector3 worldVelocity, localVelocity, rndVelocity;
        public int particleCount { get { return 0; } }
        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }
    public class ParticleAnimator : Component { public bool autodestruct, doesAnimateColor = true; public Vector3 force, rndForce; public float damping = 1f; }
    public class ParticleRenderer : Renderer { }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
        public float mass = 1f, drag, angularDrag = 0.05f;
        /// <summary>
        /// Forces and torques are ignored and velocity is left unchanged, whereas Unity's physics
        /// applies them to the body.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddForce(float x, float y, float z) { }
        public void AddTorque(Vector3 torque) { }
        public void Sleep() { }
        public void WakeUp() { }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>
        /// Looks only on this collider's own object, whereas Unity also finds a Rigidbody on a
        /// parent.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }
    public class BoxCollider : Collider { public Vector3 center { get; set; } public Vector3 size { get; set; } = new Vector3(1, 1, 1); }
    public class SphereCollider : Collider { public Vector3 center { get; set; } public float radius = 0.5f; }
    public class CapsuleCollider : Collider { public Vector3 center { get; set; } public float radius = 0.5f, height = 2f; }
    public class MeshCollider : Collider { public bool convex; }
    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f, spotAngle = 30f;
        public Color color = new Color(1, 1, 1, 1);
        public LightType type = LightType.Point;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, orthographicSize = 100f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public static Camera main
        {
            get
            {
                // Falls back to an object named Main Camera when none is tagged MainCamera, which
                // Unity doesn't do, and doesn't check that the camera is enabled.
                var go = GameObject.FindWithTag("MainCamera") ?? GameObject.Find("Main Camera");
                return go != null ? go.camera : null;
            }
        }
        float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        public Ray ScreenPointToRay(Vector3 p)
        {
            float h = Screen.height / 2f, w = Screen.width / 2f;
            Vector3 d = new Vector3((p.x - w) / h * Tan, (p.y - h) / h * Tan, 1);
            return new Ray(transform.position, transform.TransformDirection(d).normalized);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Transform.Rot(Transform.Inv(transform.rotation), p - transform.position);
            float h = Screen.height / 2f, z = l.z == 0 ? 1e-6f : l.z;
            return new Vector3(Screen.width / 2f + l.x / (z * Tan) * h, h + l.y / (z * Tan) * h, l.z);
        }
    }

    public class GUIElement : Behaviour { public bool HitTest(Vector3 screenPosition) { return false; } }
    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material = new Material((Shader)null);
        public Vector2 pixelOffset;
    }

    public struct JointSpring { public float spring, damper, targetPosition; }
    public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
    public struct JointLimits { public float min, max, minBounce, maxBounce; }
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 axis = new Vector3(1, 0, 0), anchor;
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
    }
    public class HingeJoint : Joint
    {
        public JointSpring spring;
        public JointMotor motor;
        public JointLimits limits;
        public bool useSpring, useMotor, useLimits;
        public float angle, velocity;
    }
}
