// Stand-in for Unity's GUILayout: controls laid out in the current area, top to bottom (or left to right), a fixed line height each.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUILayoutOption
    {
        internal bool height;
        internal float value;
    }

    public class GUILayout
    {
        const float Line = 22, Gap = 4;

        class Scope { public Rect r; public bool horizontal, area; public float x, y, extent; }
        static readonly List<Scope> scopes = new List<Scope>();

        internal static void Reset() => scopes.Clear();

        static Scope Top
        {
            get
            {
                if (scopes.Count == 0) scopes.Add(new Scope { r = new Rect(0, 0, Screen.width, Screen.height) });
                return scopes[scopes.Count - 1];
            }
        }

        static Rect Place(float w, float h)
        {
            Scope s = Top;
            Rect r;
            if (s.horizontal) { r = new Rect(s.r.x + s.x, s.r.y, w, h); s.x += w + Gap; s.extent = Mathf.Max(s.extent, h); }
            else { r = new Rect(s.r.x, s.r.y + s.y, w, h); s.y += h + Gap; s.extent = Mathf.Max(s.extent, w); }
            return r;
        }

        static Rect Next(GUIContent c, GUIStyle style, GUILayoutOption[] options, float lines = 1)
        {
            float w = Top.horizontal ? (style ?? GUI.skin.label).CalcSize(c).x : Top.r.width, h = Line * lines;
            if (options != null)
                foreach (var o in options) { if (o.height) h = o.value; else w = o.value; }
            return Place(w, h);
        }

        public static GUILayoutOption Width(float w) => new GUILayoutOption { value = w };
        public static GUILayoutOption Height(float h) => new GUILayoutOption { height = true, value = h };

        public static void Label(GUIContent c, params GUILayoutOption[] o) => GUI.Label(Next(c, null, o), c);
        public static void Label(GUIContent c, GUIStyle style, params GUILayoutOption[] o) => GUI.Label(Next(c, style, o), c, style);
        public static void Box(GUIContent c, params GUILayoutOption[] o) => GUI.Box(Next(c, null, o), c);
        public static void Box(GUIContent c, GUIStyle style, params GUILayoutOption[] o) => GUI.Box(Next(c, style, o), c, style);
        public static bool Button(GUIContent c, params GUILayoutOption[] o) => GUI.Button(Next(c, null, o), c);
        public static bool Button(GUIContent c, GUIStyle style, params GUILayoutOption[] o) => GUI.Button(Next(c, style, o), c, style);
        public static bool Toggle(bool value, GUIContent c, params GUILayoutOption[] o) => GUI.Toggle(Next(c, null, o), value, c);
        public static bool Toggle(bool value, GUIContent c, GUIStyle style, params GUILayoutOption[] o) =>
            GUI.Toggle(Next(c, style, o), value, c, style);
        public static string TextField(string text, params GUILayoutOption[] o) =>
            GUI.Text("TextField", Next(text, null, o), text, -1, null, "textfield");
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] o) =>
            GUI.Text("TextField", Next(text, style, o), text, -1, style, "textfield");
        /// <summary>
        /// A text area is always three lines high here unless Height is given; Unity sizes it to
        /// its content.
        /// </summary>
        public static string TextArea(string text, params GUILayoutOption[] o) =>
            GUI.Text("TextArea", Next(text, null, o, 3), text, -1, null, "textarea");
        public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] o) =>
            GUI.Text("TextArea", Next(text, style, o, 3), text, -1, style, "textarea");

        public static void Space(float pixels) { if (Top.horizontal) Top.x += pixels; else Top.y += pixels; }
        /// <summary>
        /// Unlike Unity, which stretches this to fill the space left in the group, this stub always
        /// adds a fixed gap of 4 pixels.
        /// </summary>
        public static void FlexibleSpace() => Space(Gap);

        public static void BeginArea(Rect r)
        {
            GUI.BeginGroup(r);
            scopes.Add(new Scope { r = new Rect(0, 0, r.width, r.height), area = true });
        }

        public static void EndArea()
        {
            while (scopes.Count > 0 && !scopes[scopes.Count - 1].area) scopes.RemoveAt(scopes.Count - 1);
            if (scopes.Count > 0) scopes.RemoveAt(scopes.Count - 1);
            GUI.EndGroup();
        }

        /// <summary>
        /// The layout options are ignored in this stub, while Unity applies them to the group.
        /// </summary>
        public static void BeginVertical(params GUILayoutOption[] o) => Begin(false);
        public static void BeginHorizontal(params GUILayoutOption[] o) => Begin(true);
        public static void EndVertical() => End();
        public static void EndHorizontal() => End();

        static void Begin(bool horizontal)
        {
            Scope p = Top;
            var r = p.horizontal ? new Rect(p.r.x + p.x, p.r.y, 0, p.r.height) : new Rect(p.r.x, p.r.y + p.y, p.r.width, 0);
            scopes.Add(new Scope { r = r, horizontal = horizontal });
        }

        static void End()
        {
            if (scopes.Count == 0 || Top.area) return;
            Scope s = Top;
            scopes.RemoveAt(scopes.Count - 1);
            if (s.horizontal) Place(s.x, s.extent); else Place(s.extent, s.y);
        }
    }
}
