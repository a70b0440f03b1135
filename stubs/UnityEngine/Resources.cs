// Stand-in for Unity's Resources, TextAsset and PlayerPrefs: registered assets/prefabs, text files, placeholders; prefs kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text = "";
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>(), cache = new Dictionary<string, Object>();
        internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
        internal static void Clear() { assets.Clear(); cache.Clear(); prefabs.Clear(); built.Clear(); }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        /// <summary>
        /// A path with no registered asset or prefab never gives null here, unlike Unity: it falls
        /// back to a .txt file under Resources beside the program, or else to a placeholder object,
        /// and caches that result under the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            Func<Object, bool> fits = o => type == null || type.IsInstanceOfType(o);
            if (assets.TryGetValue(path, out var a) && fits(a)) return a;
            var prefab = Prefab(path);
            if (prefab != null && fits(prefab)) return prefab;
            if (cache.TryGetValue(path, out var c) && fits(c)) return c;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            Object o;
            if ((type == null || type.IsAssignableFrom(typeof(TextAsset))) && File.Exists(file))
                o = new TextAsset { text = File.ReadAllText(file) };
            else o = Placeholder(path, type);
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return cache[path] = o;
        }
        static GameObject Prefab(string path)
        {
            if (built.TryGetValue(path, out var go)) return go;
            if (!prefabs.TryGetValue(path, out var build)) return null;
            Engine.assetMode++;
            try { go = build(); } finally { Engine.assetMode--; }
            return built[path] = go;
        }
        static Object Placeholder(string path, Type type)
        {
            if (type == null || type == typeof(Object))
            {
                if (path.StartsWith("Sound/")) return new AudioClip();
                if (path.Contains("Skin")) return (Object)Activator.CreateInstance(typeof(GUISkin), true);
                if (path.Contains("/Materials/")) return new Material((Shader)null);
                return new Texture2D(64, 64);
            }
            if (type == typeof(Texture)) return new Texture2D(64, 64);
            if (type == typeof(GameObject))
            {
                Engine.assetMode++;
                try { return new GameObject(path); } finally { Engine.assetMode--; }
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            return (Object)Activator.CreateInstance(type, true);
        }
        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        /// <summary>
        /// Only registered prefab builders under the folder are found, in ordinal key order; Unity
        /// loads every asset stored in the folder.
        /// </summary>
        public static Object[] LoadAll(string path, Type type)
        {
            string prefix = path.TrimEnd('/') + "/";
            return prefabs.Keys.Where(k => k.StartsWith(prefix)).OrderBy(k => k, StringComparer.Ordinal)
                .Select(k => (Object)Prefab(k)).Where(o => type.IsInstanceOfType(o)).ToArray();
        }
        /// <summary>
        /// Does nothing and returns no AsyncOperation, unlike Unity, which unloads unreferenced
        /// assets.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        internal static void Unload() { prefs = null; }
        static Dictionary<string, object> P
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(EngineHost.PrefsPath))
                    foreach (var line in File.ReadAllLines(EngineHost.PrefsPath))
                    {
                        var f = line.Split('\t');
                        if (f.Length < 3) continue;
                        string k = Unescape(f[0]), v = Unescape(f[2]);
                        prefs[k] = f[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : f[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return prefs;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
            }
            return sb.ToString();
        }
        public static void Save()
        {
            var lines = P.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
            File.WriteAllLines(EngineHost.PrefsPath, lines);
        }
        /// <summary>
        /// Rewrites the whole prefs file on every set, whereas Unity defers writing to disk until
        /// Save or quit.
        /// </summary>
        static void Set(string key, object value) { P[key] = value; Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return P.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return P.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return P.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return P.ContainsKey(key); }
        public static void DeleteKey(string key) { if (P.Remove(key)) Save(); }
        public static void DeleteAll() { P.Clear(); Save(); }
    }
}
