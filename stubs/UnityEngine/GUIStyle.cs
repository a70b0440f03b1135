// Stand-in for Unity's GUIStyle, GUIStyleState, GUISkin and GUIContent: any style name resolves in any skin.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; normal = other.normal; hover = other.hover; active = other.active;
            fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap;
        }

        public static GUIStyle none => new GUIStyle();

        // A style name stands for that style of the current skin.
        public static implicit operator GUIStyle(string name) => GUI.skin.GetStyle(name);

        // Plain estimates: characters of the longest line times a character width; image size if wider.
        float Size => fontSize > 0 ? fontSize : 14;

        /// <summary>
        /// Size here is a fixed estimate rather than a measurement with the style's font as in
        /// Unity: 0.55 of the font size per character of the longest line plus 8 wide, and 1.25 of
        /// it per line plus 4 high. Ten characters at the default 14 give 85 by 21.5.
        /// </summary>
        public Vector2 CalcSize(GUIContent c)
        {
            string[] lines = (c?.text ?? "").Split('\n');
            int longest = 0;
            foreach (var l in lines) longest = Math.Max(longest, l.Length);
            float w = longest * Size * 0.55f + 8, h = lines.Length * Size * 1.25f + 4;
            if (c?.image != null) { w = Math.Max(w, c.image.width); h = Math.Max(h, c.image.height); }
            return new Vector2(w, h);
        }

        public float CalcHeight(GUIContent c, float width)
        {
            Vector2 s = CalcSize(c);
            float lines = wordWrap && width > 0 ? Mathf.Ceil(s.x / width) : 1;
            return s.y * Math.Max(lines, 1);
        }

        public override string ToString() => name;
    }

    public class GUISkin : Object
    {
        internal static GUISkin Default => s_default ??= new GUISkin { name = "default" };
        static GUISkin s_default;

        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);
        GUIStyle[] custom = new GUIStyle[0];

        public GUIStyle GetStyle(string name)
        {
            name = name ?? "";
            if (!styles.TryGetValue(name, out var s)) styles[name] = s = new GUIStyle { name = name };
            return s;
        }

        /// <summary>
        /// Unlike Unity, whose FindStyle gives null for a name the skin lacks, this adds and
        /// returns an empty style of that name, so it never gives null.
        /// </summary>
        public GUIStyle FindStyle(string name) => GetStyle(name);

        public GUIStyle[] customStyles
        {
            get => custom;
            set { custom = value ?? new GUIStyle[0]; foreach (var s in custom) if (s != null) styles[s.name ?? ""] = s; }
        }

        public GUIStyle box { get => GetStyle("box"); set => Set("box", value); }
        public GUIStyle label { get => GetStyle("label"); set => Set("label", value); }
        public GUIStyle button { get => GetStyle("button"); set => Set("button", value); }
        public GUIStyle toggle { get => GetStyle("toggle"); set => Set("toggle", value); }
        public GUIStyle window { get => GetStyle("window"); set => Set("window", value); }
        public GUIStyle textField { get => GetStyle("textfield"); set => Set("textfield", value); }
        public GUIStyle textArea { get => GetStyle("textarea"); set => Set("textarea", value); }
        public GUIStyle horizontalSlider { get => GetStyle("horizontalslider"); set => Set("horizontalslider", value); }
        public GUIStyle horizontalSliderThumb { get => GetStyle("horizontalsliderthumb"); set => Set("horizontalsliderthumb", value); }

        void Set(string name, GUIStyle s) { if (s != null) styles[name] = s; }
    }

    public class GUIContent
    {
        public string text = "", tooltip = "";
        public Texture image;

        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? ""; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }

        public static GUIContent none => new GUIContent();

        // Unity's GUI takes a string, a Texture or a GUIContent wherever content goes.
        public static implicit operator GUIContent(string text) => new GUIContent(text);
        public static implicit operator GUIContent(Texture image) => new GUIContent(image);
    }
}
