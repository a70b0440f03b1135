// Stand-in for Unity's Component, Behaviour and MonoBehaviour (Invoke, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool awoken;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject?.transform; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
        public override string name { get { return _gameObject?.name ?? base.name; } set { if (_gameObject != null) _gameObject.name = value; else base.name = value; } }
        public bool CompareTag(string t) { return _gameObject.tag == t; }
        internal virtual void Tick(float dt) { }
        internal virtual void OnCloned() { }
        internal virtual void OnWake() { }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
        public T[] GetComponents<T>() where T : Component { return _gameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() where T : Component { return _gameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type) { return _gameObject.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() where T : Component { return _gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public AudioSource audio { get { return _gameObject.audio; } }
        public Animation animation { get { return _gameObject.animation; } }
        public Renderer renderer { get { return _gameObject.renderer; } }
        public Collider collider { get { return _gameObject.collider; } }
        public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }
        public Camera camera { get { return _gameObject.camera; } }
        public Light light { get { return _gameObject.light; } }
        public ParticleEmitter particleEmitter { get { return _gameObject.particleEmitter; } }
        public GUITexture guiTexture { get { return _gameObject.guiTexture; } }
        public GUIText guiText { get { return _gameObject.guiText; } }
        public HingeJoint hingeJoint { get { return _gameObject.hingeJoint; } }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object value) { _gameObject.BroadcastMessage(methodName, value); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { _gameObject.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { _gameObject.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled != value) { _enabled = value; Engine.EnabledChanged(this, value); } }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal readonly List<Engine.Timer> invokes = new List<Engine.Timer>();
        public bool useGUILayout = true;

        public void Invoke(string methodName, float time) { invokes.Add(new Engine.Timer { name = methodName, at = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Timer { name = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(t => t.name == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return invokes.Exists(t => t.name == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object r = Engine.CallMethod(this, methodName, value, value != null, false);
            return r is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal float resumeAt;
        internal int stepFrame;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    /// <summary>
    /// The engine's Ready check treats these like null, so the coroutine resumes in the next
    /// frame's pass after Update, not after the physics step or at the end of the current frame as
    /// in Unity.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
