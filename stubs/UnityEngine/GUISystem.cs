// Stand-in for Unity's immediate-mode GUI machinery: the frame's display list and the host's clicks and typed text.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GuiRecord
    {
        public string Kind;
        public Rect Rect;      // absolute GUI coordinates (top-left origin)
        public string Caption;
        public string Style;
        public bool Enabled;
        internal int Depth;    // lower is on top (GUI.depth; window contents above all)
        internal string Key;   // kind, rect, style and occurrence: the same control in the next frame
        internal bool Active;  // takes clicks (buttons, toggles, sliders, text fields)

        public override string ToString() =>
            $"{Kind} \"{Caption}\" [{Style}] {Rect.x:0},{Rect.y:0} {Rect.width:0}x{Rect.height:0}{(Enabled ? "" : " (disabled)")}";
    }

    internal static class GuiSystem
    {
        internal static List<GuiRecord> LastFrame = new List<GuiRecord>();
        internal static List<GuiRecord> Current = new List<GuiRecord>();
        internal static Vector2? PendingClick;   // set by the frame loop for one frame
        internal static string PendingText;      // typed into the last clicked text field this frame
        // Where the mouse rests, in GUI coordinates: Input's mouse (the last click).
        internal static Vector2 Mouse => PendingClick ?? new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        static string target, focus;             // key of the control this frame's click goes to; focused text field
        static bool clickUsed, textUsed, live;
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();
        static readonly List<Vector2> groups = new List<Vector2>();
        internal static int windows;
        static object behaviour;
        static readonly Dictionary<object, int> depths = new Dictionary<object, int>();
        static int looseDepth;

        internal static void BeginFrame()
        {
            Current = new List<GuiRecord>();
            seen.Clear();
            clickUsed = textUsed = live = Event.current.used = false;
            target = null;
            behaviour = null;
            looseDepth = 0;
            if (LastFrame.Count == 0) focus = null; // after EngineHost.Reset
            ResetState();
            if (PendingClick is Vector2 p)
            {
                GuiRecord best = null;
                foreach (var r in LastFrame) // topmost: lowest depth, then the last drawn
                    if (r.Active && r.Enabled && r.Rect.Contains(p) && (best == null || r.Depth <= best.Depth)) best = r;
                if (best != null) { target = best.Key; if (best.Kind.StartsWith("Text")) focus = best.Key; }
                else live = true; // nothing there last frame: the first control drawn under the point takes it
            }
        }

        internal static void EndFrame()
        {
            LastFrame = Current;
            PendingClick = null;
            PendingText = null;
            target = null;
        }

        // Optional: the frame loop may call this before each behaviour's OnGUI, as Unity resets the GUI state per behaviour.
        internal static void BeginOnGUI(object b)
        {
            behaviour = b;
            ResetState();
        }

        static void ResetState()
        {
            GUI.skin = null;
            GUI.color = GUI.backgroundColor = GUI.contentColor = Color.white;
            GUI.enabled = true;
            GUI.changed = false;
            GUI.matrix = Matrix4x4.identity;
            groups.Clear();
            windows = 0;
            GUILayout.Reset();
        }

        internal static int Depth
        {
            get => behaviour == null ? looseDepth : depths.TryGetValue(behaviour, out int d) ? d : 0;
            set { if (behaviour == null) looseDepth = value; else depths[behaviour] = value; }
        }

        internal static Vector2 Offset => groups.Count > 0 ? groups[groups.Count - 1] : Vector2.zero;
        internal static void PushGroup(Rect r) => groups.Add(Offset + new Vector2(r.x, r.y));
        internal static void PopGroup() { if (groups.Count > 0) groups.RemoveAt(groups.Count - 1); }

        // A point of the current group to absolute GUI coordinates (group offset, then GUI.matrix).
        internal static Vector2 ToAbs(Vector2 p) => GUI.matrix.MultiplyPoint3x4(p + Offset);

        internal static Rect ToAbs(Rect r)
        {
            Vector2 a = ToAbs(new Vector2(r.xMin, r.yMin)), b = ToAbs(new Vector2(r.xMax, r.yMin)),
                    c = ToAbs(new Vector2(r.xMin, r.yMax)), d = ToAbs(new Vector2(r.xMax, r.yMax));
            float x0 = Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x)), y0 = Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y));
            float x1 = Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x)), y1 = Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y));
            return new Rect(x0, y0, x1 - x0, y1 - y0);
        }

        // The mouse in the current group's coordinates (GUI.matrix undone for its 2D part).
        internal static Vector2 LocalMouse()
        {
            Matrix4x4 m = GUI.matrix;
            float det = m.m00 * m.m11 - m.m01 * m.m10;
            Vector2 q = new Vector2(Mouse.x - m.m03, Mouse.y - m.m13), p = q;
            if (det != 0) p = new Vector2((m.m11 * q.x - m.m01 * q.y) / det, (-m.m10 * q.x + m.m00 * q.y) / det);
            return p - Offset;
        }

        internal static string Caption(GUIContent c) =>
            c == null ? "" : !string.IsNullOrEmpty(c.text) ? c.text : c.image != null ? c.image.name ?? "" : "";

        internal static GuiRecord Add(string kind, Rect local, string caption, GUIStyle style, string defaultStyle, bool active = false)
        {
            Rect abs = ToAbs(local);
            string st = style != null ? style.name ?? "" : defaultStyle;
            string k = kind + "|" + abs + "|" + st;
            seen.TryGetValue(k, out int n);
            seen[k] = n + 1;
            var r = new GuiRecord
            {
                Kind = kind, Rect = abs, Caption = caption ?? "", Style = st, Enabled = GUI.enabled,
                Depth = Depth - (windows > 0 ? 100000 : 0), Key = k + "#" + n, Active = active
            };
            Current.Add(r);
            return r;
        }

        // Whether this control takes this frame's click (once a frame).
        internal static bool Hit(GuiRecord r)
        {
            if (PendingClick == null || clickUsed || !r.Enabled) return false;
            bool hit = live ? r.Rect.Contains(PendingClick.Value) : r.Key == target;
            if (hit)
            {
                clickUsed = true;
                if (r.Kind.StartsWith("Text")) focus = r.Key;
            }
            return hit;
        }

        // The click's position along the control (0..1), horizontally or vertically.
        internal static float Along(Rect abs, bool vertical)
        {
            Vector2 p = Mouse;
            return vertical ? Mathf.Clamp01((p.y - abs.y) / abs.height) : Mathf.Clamp01((p.x - abs.x) / abs.width);
        }

        // Text typed this frame, if this is the focused field.
        internal static string Typed(GuiRecord r)
        {
            if (textUsed || PendingText == null || r.Key != focus) return null;
            textUsed = true;
            return PendingText;
        }
    }
}
