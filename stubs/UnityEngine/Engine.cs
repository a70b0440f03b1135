// Stand-in for Unity's player loop: the scene's objects, Awake/OnEnable/Start, Update, Invoke, coroutines, OnGUI, destroys, levels, messages, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Timer { public string name; public float at, rate; }
        internal static int assetMode, deferDepth;
        internal static List<GameObject> objects = new List<GameObject>(), assetObjects = new List<GameObject>();
        internal static List<Component> comps = new List<Component>(), pendingAwake = new List<Component>();
        internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
        internal static int pendingLevel = -1;
        internal static GameObject mouseTarget, hoverTarget, hoverEnter, leaveTarget;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) Silent(go);
            objects.Clear(); assetObjects.Clear(); comps.Clear(); pendingAwake.Clear(); pendingDestroys.Clear(); coroutines.Clear();
            levels.Clear(); pendingLevel = -1; assetMode = deferDepth = 0;
            mouseTarget = hoverTarget = hoverEnter = leaveTarget = null;
        }
        static void Silent(GameObject go) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; foreach (var t in go.transform.children) Silent(t.gameObject); }

        internal static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
            }
            throw new ArgumentException("AddComponent: no script class named " + name);
        }

        internal static void Walk(GameObject go, Action<GameObject> f)
        {
            f(go);
            foreach (var c in go.transform.children.ToArray()) Walk(c.gameObject, f);
        }

        // ---- lifecycle ----
        internal static void Added(Component c)
        {
            if (c._gameObject.isAsset) return;
            comps.Add(c);
            if (deferDepth > 0) pendingAwake.Add(c);
            else if (c._gameObject._active) Wake(c);
        }
        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            if (!(c is MonoBehaviour b)) { c.OnWake(); return; }
            Call(b, "Awake");
            if (!b.destroyed && b._enabled && b._gameObject._active) Call(b, "OnEnable");
        }
        internal static void FlushAwake()
        {
            while (pendingAwake.Count > 0)
            {
                var c = pendingAwake[0];
                pendingAwake.RemoveAt(0);
                if (!c.destroyed && c._gameObject._active) Wake(c);
            }
        }
        internal static void ActiveChanged(GameObject go, bool value)
        {
            if (go.isAsset || go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                if (!c.awoken) { if (value && deferDepth == 0) Wake(c); continue; }
                if (c is MonoBehaviour b && b._enabled) Call(b, value ? "OnEnable" : "OnDisable");
            }
            if (!value) foreach (var co in coroutines) if (co.owner._gameObject == go) co.done = true;
        }
        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (b._gameObject == null || b._gameObject.isAsset || !b.awoken || !b._gameObject._active || !(b is MonoBehaviour m)) return;
            Call(m, value ? "OnEnable" : "OnDisable");
        }
        static bool Live(MonoBehaviour b) { return !b.destroyed && b.awoken && b._enabled && b._gameObject._active; }

        // ---- frame ----
        internal static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            // A pending click sends OnMouseDown, OnMouseUp and OnMouseUpAsButton together in one
            // frame, while Unity sends down and up on the frames of press and release.
            if (mouseTarget != null) { Mouse(mouseTarget, "OnMouseDown", "OnMouseUp", "OnMouseUpAsButton"); mouseTarget = null; }
            if (leaveTarget != null) { Mouse(leaveTarget, "OnMouseExit"); leaveTarget = null; }
            if (hoverEnter != null) { Mouse(hoverEnter, "OnMouseEnter"); hoverEnter = null; }
            if (hoverTarget != null && hoverTarget.destroyed) hoverTarget = null;
            if (hoverTarget != null) Mouse(hoverTarget, "OnMouseOver");
            // FixedUpdate is never called by this loop, though Unity calls it on each physics
            // step.
            Each("Update");
            foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && !b.destroyed && b.invokes.Count > 0) RunInvokes(b);
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner._gameObject._active) { co.done = true; continue; }
                if (co.stepFrame != Time.frameCount && Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var c in comps.ToArray()) if (!c.destroyed && c._gameObject._active && !(c is MonoBehaviour)) c.Tick(Time.deltaTime);
            Each("LateUpdate");
            Starts();
            GuiSystem.PendingClick = Input.guiClick;
            GuiSystem.PendingText = Input.typed;
            GuiSystem.BeginFrame();
            // OnGUI runs once per frame for each started, live behaviour that declares it, whereas
            // Unity calls it several times per frame, once per GUI event.
            try { foreach (var c in comps.ToArray()) if (c is MonoBehaviour b && b.started && Live(b) && Method(b.GetType(), "OnGUI", false) != null) { GuiSystem.BeginOnGUI(b); Call(b, "OnGUI"); } }
            finally { GuiSystem.EndFrame(); }
            EndOfFrame();
            Input.EndFrame();
        }
        static void Mouse(GameObject go, params string[] names) { foreach (var n in names) Send(go, n, null, false, SendMessageOptions.DontRequireReceiver); }
        static void Starts()
        {
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour b && !b.started && Live(b)) { b.started = true; Call(b, "Start"); }
        }
        static void Each(string name)
        {
            Starts();
            // As Unity: a behaviour enabled during this pass is updated from the next frame on.
            foreach (var b in comps.OfType<MonoBehaviour>().Where(b => b.started && Live(b)).ToArray()) if (Live(b)) Call(b, name);
        }
        static void RunInvokes(MonoBehaviour b)
        {
            foreach (var t in b.invokes.ToArray())
            {
                if (t.at > Time.time + 1e-4f || !b.invokes.Contains(t)) continue;
                if (t.rate < 0) b.invokes.Remove(t); else t.at += Math.Max(t.rate, 0.001f);
                CallMethod(b, t.name, null, false, true);
                if (b.destroyed) return;
            }
        }
        internal static void EndOfFrame()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time + 1e-4f).ToList();
            pendingDestroys.RemoveAll(p => p.Value <= Time.time + 1e-4f);
            foreach (var p in due) DestroyNow(p.Key);
            comps.RemoveAll(c => c.destroyed);
            if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadLevelNow(l); }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e, string name)
        {
            var co = new Coroutine { owner = b, routine = e, methodName = name };
            if (e == null) { co.done = true; return co; }
            if (b.destroyed || b._gameObject.isAsset || !b._gameObject._active)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                co.done = true; return co;
            }
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            bool more;
            try { more = co.routine.MoveNext(); } catch (Exception ex) { LogException(ex); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.wait = co.routine.Current;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator ie) co.wait = StartCoroutine(co.owner, ie, null);
        }
        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time + 1e-4f >= co.resumeAt;
                case Coroutine c: return c.done;
                case WWW w: return w.isDone;
                default: return true;
            }
        }
        internal static void StopCoroutines(MonoBehaviour b, string name)
        {
            foreach (var co in coroutines) if (co.owner == b && (name == null || co.methodName == name)) co.done = true;
        }

        // ---- calls and messages ----
        static MethodInfo Method(Type type, string name, bool hasArg)
        {
            var key = (type, name, hasArg);
            if (methods.TryGetValue(key, out var found)) return found;
            MethodInfo zero = null, one = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null) zero = m;
                    if (n == 1 && one == null) one = m;
                }
            return methods[key] = hasArg ? one ?? zero : zero ?? one;
        }
        static void Call(MonoBehaviour b, string name)
        {
            var m = Method(b.GetType(), name, false);
            if (m == null) return;
            object r = Invoke(b, m, null);
            if (r is IEnumerator e) StartCoroutine(b, e, name);
        }
        internal static object CallMethod(MonoBehaviour b, string name, object value, bool hasArg, bool startCoroutine)
        {
            var m = Method(b.GetType(), name, hasArg);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called."); return null; }
            object r = Invoke(b, m, value);
            if (startCoroutine && r is IEnumerator e) StartCoroutine(b, e, name);
            return r;
        }
        static object Invoke(MonoBehaviour b, MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            object[] args = ps.Length == 1 ? new[] { Convert(arg, ps[0].ParameterType) } : null;
            try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception ex) { LogException(ex); return null; }
        }
        static object Convert(object v, Type t)
        {
            if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(v)) return v;
            try
            {
                if (t.IsEnum) return Enum.ToObject(t, v);
                if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception) { }
            return v;
        }
        internal static void LogException(Exception ex)
        {
            if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            var frames = (ex.StackTrace ?? "").Split('\n').Where(l => !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains("UnityEngine.Engine."));
            Console.Out.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + string.Join("\n", frames).TrimEnd());
        }
        static bool SendTo(GameObject go, string name, object value, bool hasArg)
        {
            bool found = false;
            if (go == null || go.destroyed || !go._active) return false;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                var m = Method(b.GetType(), name, hasArg);
                if (m == null) continue;
                found = true;
                if (Invoke(b, m, value) is IEnumerator e) StartCoroutine(b, e, null);
            }
            return found;
        }
        static void NoReceiver(bool found, string name, SendMessageOptions o)
        {
            if (!found && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }
        internal static void Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions o)
        {
            NoReceiver(SendTo(go, name, value, hasArg), name, o);
        }
        internal static void Broadcast(GameObject go, string name, object value, bool hasArg, SendMessageOptions o)
        {
            bool found = false;
            Walk(go, g => found |= SendTo(g, name, value, hasArg));
            NoReceiver(found, name, o);
        }
        internal static void Upwards(GameObject go, string name, object value, bool hasArg, SendMessageOptions o)
        {
            bool found = false;
            for (var t = go.transform; t != null; t = t.parent) found |= SendTo(t.gameObject, name, value, hasArg);
            NoReceiver(found, name, o);
        }

        // ---- destroy ----
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyComponent(c);
                go.transform._parent?.children.Remove(go.transform);
                go.transform._parent = null;
                go.transform.destroyed = go.destroyed = true;
                objects.Remove(go); assetObjects.Remove(go);
            }
            else if (o is Transform tr) DestroyNow(tr.gameObject);
            else if (o is Component c) DestroyComponent(c);
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && !b._gameObject.isAsset)
            {
                if (b._enabled && b._gameObject._active) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            c.destroyed = true;
            c._gameObject.components.Remove(c);
        }

        // ---- levels ----
        internal static void LoadLevelNow(int index, bool notify = true)
        {
            if (index < 0 || index >= levels.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            comps.RemoveAll(c => c.destroyed);
            pendingDestroys.RemoveAll(p => p.Key.destroyed);
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].Key;
            deferDepth++;
            try { levels[index].Value(); }
            catch (Exception ex) { LogException(ex); }
            finally { deferDepth--; }
            FlushAwake();
            if (notify) foreach (var go in objects.ToArray()) Send(go, "OnLevelWasLoaded", index, true, SendMessageOptions.DontRequireReceiver);
        }
        internal static int LevelIndex(string name) { return levels.FindIndex(l => l.Key == name); }

        // ---- instantiate ----
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?._gameObject;
            if (src == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            deferDepth++;
            GameObject root;
            try
            {
                root = CopyTree(src, null, map);
                root.name = src.name + "(Clone)";
                foreach (var p in map.ToArray()) if (p.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)p.Value, map);
                root.transform.position = pos ?? src.transform.position;
                root.transform.rotation = rot ?? src.transform.rotation;
                root.transform.localScale = src.transform.localScale;
            }
            finally { deferDepth--; }
            if (deferDepth == 0) FlushAwake();
            return original is GameObject ? root : map[original];
        }
        static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go._active = src._active;
            map[src] = go; map[src.transform] = go.transform;
            var t = go.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (parent != null) { t._parent = parent.transform; parent.transform.children.Add(t); }
            foreach (var c in src.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var n = go.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
                map[c] = n;
            }
            foreach (var ch in src.transform.children.ToArray()) CopyTree(ch.gameObject, go, map);
            return go;
        }
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool script = src is MonoBehaviour;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    if (script ? !(((f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType)) : f.IsInitOnly) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            dst.OnCloned();
        }
        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(object)) return true;
            // Nested arrays and lists pass this check, so a clone copies them, whereas Unity's
            // serializer skips jagged arrays and lists of lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            string ns = t.Namespace ?? "";
            if (t.IsValueType) return ns == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsDefined(typeof(SerializableAttribute), false) && !ns.StartsWith("System") && !ns.StartsWith("Boo") && !ns.StartsWith("UnityScript");
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : v;
            if (v is Array a && a.Rank == 1)
            {
                var b = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(Remap(e, map));
                return n;
            }
            return v;
        }
    }
}
