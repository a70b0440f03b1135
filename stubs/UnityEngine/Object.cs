// Stand-in for Unity's Object base class, its static helpers (Instantiate, Destroy, DontDestroyOnLoad, Find...) and small enums/attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get { return _name ?? ""; } set { _name = value; } }
        public HideFlags hideFlags;
        /// <summary>
        /// Unlike Unity, whose instance IDs differ for every live object, this returns the runtime
        /// identity hash, which two live objects can share.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        internal virtual Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.destroyed = false; return o; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
        public override int GetHashCode() { return GetInstanceID(); }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        /// <summary>
        /// allowAssets is ignored here, so assets are destroyed as well; Unity refuses to destroy
        /// an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowAssets) { DestroyImmediate(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true; // assets survive anyway
        }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.active) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum Space { World = 0, Self = 1 }
    [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type a, Type b) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
