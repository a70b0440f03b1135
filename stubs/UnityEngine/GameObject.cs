// Stand-in for Unity 3's GameObject: name, tag, own active flag, components, Find, messages and component shortcuts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keep, _active = true;
        Transform _transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Engine.assetMode > 0;
            if (!isAsset) Engine.objects.Add(this);
            else Engine.assetObjects.Add(this);
            _transform = (Transform)AddComponent(typeof(Transform));
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return _transform; } }
        public bool active
        {
            get { return _active; }
            set { if (_active != value) { _active = value; Engine.ActiveChanged(this, value); } }
        }
        public bool activeSelf { get { return _active; } }
        /// <summary>
        /// Gives the object's own flag, so a child of an inactive parent still reads true. In
        /// Unity, activeInHierarchy is false under any inactive parent.
        /// </summary>
        public bool activeInHierarchy { get { return _active; } }
        public void SetActive(bool value) { active = value; }
        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (var c in _transform.children.ToArray()) c.gameObject.SetActiveRecursively(state);
        }
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) && _transform != null) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }
        public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>();
            Engine.Walk(this, g => { if (includeInactive || g.active) r.AddRange(g.GetComponents(type)); });
            return r.ToArray();
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        /// <summary>
        /// The shortcut properties below add the component when the object has none, so they never
        /// give null: renderer adds a MeshRenderer and collider a BoxCollider. In Unity these
        /// properties give null for a missing component.
        /// </summary>
        internal T Shortcut<T>() where T : Component { return GetComponent<T>() ?? AddComponent<T>(); }
        public AudioSource audio { get { return Shortcut<AudioSource>(); } }
        public Animation animation { get { return Shortcut<Animation>(); } }
        public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)) ?? AddComponent<MeshRenderer>(); } }
        public Collider collider { get { return (Collider)GetComponent(typeof(Collider)) ?? AddComponent<BoxCollider>(); } }
        public Rigidbody rigidbody { get { return Shortcut<Rigidbody>(); } }
        public Camera camera { get { return Shortcut<Camera>(); } }
        public Light light { get { return Shortcut<Light>(); } }
        public ParticleEmitter particleEmitter { get { return Shortcut<ParticleEmitter>(); } }
        public GUITexture guiTexture { get { return Shortcut<GUITexture>(); } }
        public GUIText guiText { get { return Shortcut<GUIText>(); } }
        public HingeJoint hingeJoint { get { return Shortcut<HingeJoint>(); } }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.Broadcast(this, methodName, null, false, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Engine.Broadcast(this, methodName, value, true, options); }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { Engine.Upwards(this, methodName, null, false, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Engine.Upwards(this, methodName, value, true, options); }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            var segs = parts.Where(p => p.Length > 0).ToArray();
            if (segs.Length == 0) return null;
            foreach (var go in Engine.objects)
            {
                if (go.destroyed || !go._active || go.name != segs[segs.Length - 1]) continue;
                Transform t = go.transform;
                int i = segs.Length - 2;
                for (; i >= 0; i--) { t = t.parent; if (t == null || t.name != segs[i]) break; }
                if (i < 0 && (!rooted || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        /// <summary>
        /// Tags are not checked against any defined list: a tag no object carries gives an empty
        /// array, where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(g => !g.destroyed && g._active && g.tag == tag).ToArray();
        }
    }
}
