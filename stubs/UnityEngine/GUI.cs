// Stand-in for Unity's GUI, GUIUtility, Event, Screen and Graphics.DrawTexture: controls go to GuiSystem's display list and take its clicks.
namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum EventType { MouseDown, MouseUp, KeyDown, KeyUp, Repaint, Layout, Used }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin s_skin;
        public static GUISkin skin { get => s_skin ?? GUISkin.Default; set => s_skin = value; }
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true, changed;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth { get => GuiSystem.Depth; set => GuiSystem.Depth = value; }

        public static void Label(Rect r, GUIContent c, GUIStyle style = null) =>
            GuiSystem.Add("Label", r, GuiSystem.Caption(c), style, "label");

        public static void Box(Rect r, GUIContent c, GUIStyle style = null) =>
            GuiSystem.Add("Box", r, GuiSystem.Caption(c), style, "box");

        public static bool Button(Rect r, GUIContent c, GUIStyle style = null) => Press("Button", r, c, style);
        /// <summary>
        /// Unlike Unity, whose RepeatButton is true on every frame while the button is held, this
        /// one is true once per click, like Button.
        /// </summary>
        public static bool RepeatButton(Rect r, GUIContent c, GUIStyle style = null) => Press("RepeatButton", r, c, style);

        static bool Press(string kind, Rect r, GUIContent c, GUIStyle style)
        {
            bool hit = GuiSystem.Hit(GuiSystem.Add(kind, r, GuiSystem.Caption(c), style, "button", true));
            if (hit) changed = true;
            return hit;
        }

        public static bool Toggle(Rect r, bool value, GUIContent c, GUIStyle style = null)
        {
            if (!GuiSystem.Hit(GuiSystem.Add("Toggle", r, GuiSystem.Caption(c), style, "toggle", true))) return value;
            changed = true;
            return !value;
        }

        public static float HorizontalSlider(Rect r, float value, float left, float right) =>
            Slider(r, value, left, right, null, false);
        /// <summary>
        /// The thumb style is ignored in this stub; Unity draws the thumb with it.
        /// </summary>
        public static float HorizontalSlider(Rect r, float value, float left, float right, GUIStyle slider, GUIStyle thumb) =>
            Slider(r, value, left, right, slider, false);
        public static float VerticalSlider(Rect r, float value, float top, float bottom) =>
            Slider(r, value, top, bottom, null, true);
        public static float VerticalSlider(Rect r, float value, float top, float bottom, GUIStyle slider, GUIStyle thumb) =>
            Slider(r, value, top, bottom, slider, true);

        static float Slider(Rect r, float value, float a, float b, GUIStyle style, bool vertical)
        {
            var rec = GuiSystem.Add(vertical ? "VerticalSlider" : "HorizontalSlider", r, value.ToString("0.###"), style,
                vertical ? "verticalslider" : "horizontalslider", true);
            if (!GuiSystem.Hit(rec)) return value;
            float v = a + (b - a) * GuiSystem.Along(rec.Rect, vertical);
            if (v != value) changed = true;
            rec.Caption = v.ToString("0.###");
            return v;
        }

        public static string TextField(Rect r, string text, GUIStyle style = null) => Text("TextField", r, text, -1, style, "textfield");
        public static string TextField(Rect r, string text, int maxLength, GUIStyle style = null) =>
            Text("TextField", r, text, maxLength, style, "textfield");
        public static string TextArea(Rect r, string text, GUIStyle style = null) => Text("TextArea", r, text, -1, style, "textarea");
        public static string TextArea(Rect r, string text, int maxLength, GUIStyle style = null) =>
            Text("TextArea", r, text, maxLength, style, "textarea");

        internal static string Text(string kind, Rect r, string text, int maxLength, GUIStyle style, string defaultStyle)
        {
            text = text ?? "";
            var rec = GuiSystem.Add(kind, r, text, style, defaultStyle, true);
            GuiSystem.Hit(rec);
            string typed = GuiSystem.Typed(rec);
            if (typed == null) return text;
            text += typed;
            if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            rec.Caption = text;
            changed = true;
            return text;
        }

        /// <summary>
        /// Only the texture's name is recorded; the scale mode, alpha blending and aspect that
        /// Unity honors have no effect here.
        /// </summary>
        public static void DrawTexture(Rect r, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill,
            bool alphaBlend = true, float imageAspect = 0)
        {
            if (image != null) GuiSystem.Add("DrawTexture", r, image.name, null, "");
        }

        /// <summary>
        /// The style is ignored here, while Unity draws it as the group's background.
        /// </summary>
        public static void BeginGroup(Rect r, GUIStyle style = null) => GuiSystem.PushGroup(r);
        public static void EndGroup() => GuiSystem.PopGroup();

        // The window's function runs at once, inside the window's rect; its controls are above all others.
        public static Rect Window(int id, Rect r, WindowFunction func, GUIContent title, GUIStyle style = null)
        {
            GuiSystem.Add("Window", r, GuiSystem.Caption(title), style, "window");
            GuiSystem.PushGroup(r);
            GuiSystem.windows++;
            try { func?.Invoke(id); }
            finally { GuiSystem.windows--; GuiSystem.PopGroup(); }
            return r;
        }

        /// <summary>
        /// Unlike Unity, where this lets the user drag the window, this stub does nothing, and
        /// Window always returns the rect it was given.
        /// </summary>
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void BringWindowToFront(int id) { }
    }

    public class GUIUtility
    {
        // As Unity: the pivot is taken in the current group, the new transform applied before the old matrix.
        public static void RotateAroundPivot(float angle, Vector2 pivot) =>
            AroundPivot(pivot, Quaternion.Euler(0, 0, angle), Vector3.one);

        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) =>
            AroundPivot(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1));

        static void AroundPivot(Vector2 pivot, Quaternion q, Vector3 s)
        {
            Vector3 p = pivot + GuiSystem.Offset;
            GUI.matrix = Matrix4x4.TRS(p, q, s) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public class Event
    {
        public static Event current { get; } = new Event();
        internal bool used;
        public Vector2 mousePosition => GuiSystem.LocalMouse();
        /// <summary>
        /// Only Used, MouseDown and Repaint come from this stub; Unity also sends Layout, MouseUp
        /// and key events to OnGUI.
        /// </summary>
        public EventType type =>
            used ? EventType.Used : GuiSystem.PendingClick != null ? EventType.MouseDown : EventType.Repaint;
        /// <summary>
        /// Always 0 in this stub; Unity reports which mouse button the event came from.
        /// </summary>
        public int button => 0;
        public void Use() => used = GuiSystem.PendingClick != null;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 1024 unless the host sets them; in Unity these follow the real window
        /// or screen size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 1024;
        public static bool showCursor = true, lockCursor;
    }

    public static partial class Graphics
    {
        // In OnGUI it draws like GUI.DrawTexture: recorded in the display list.
        public static void DrawTexture(Rect r, Texture texture) => GUI.DrawTexture(r, texture);
    }
}
