// Stand-in for Unity's Input and KeyCode: keys, buttons and the mouse as the host gives them for one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>(), nextDown = new HashSet<string>(), nextUp = new HashSet<string>();
        static bool mouseDown, mouseUp, nextMouseDown, nextMouseUp;
        static float mx, my;
        static Vector2? nextClick;
        static string nextTyped;
        internal static Vector2? guiClick;
        internal static string typed { get; private set; }

        internal static void Reset()
        {
            down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear();
            mouseDown = mouseUp = nextMouseDown = nextMouseUp = false;
            mx = my = 0; nextClick = guiClick = null; nextTyped = typed = null;
        }
        internal static void Press(string name) { nextDown.Add(name.ToLowerInvariant()); }
        internal static void PressMouse() { nextMouseDown = true; }
        internal static void Click(float x, float y) { mx = x; my = y; nextClick = new Vector2(x, y); nextMouseDown = true; }
        internal static void Type(string text) { nextTyped = text; }
        internal static void BeginFrame()
        {
            var t = down; down = nextDown; nextDown = t; nextDown.Clear();
            t = up; up = nextUp; nextUp = t; nextUp.Clear();
            mouseDown = nextMouseDown; mouseUp = nextMouseUp; nextMouseDown = nextMouseUp = false;
            guiClick = nextClick; nextClick = null;
            typed = nextTyped; nextTyped = null;
        }
        internal static void EndFrame()
        {
            foreach (var k in down) nextUp.Add(k);
            nextMouseUp = mouseDown;
            guiClick = null; typed = null;
        }

        public static Vector3 mousePosition { get { return new Vector3(mx, Screen.height - my, 0); } }
        public static string inputString { get { return typed ?? ""; } }
        public static bool anyKey { get { return down.Count > 0 || mouseDown; } }
        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }
        /// <summary>
        /// A press lasts one frame, so GetKey and GetKeyDown agree and no key reads as held over
        /// frames. In Unity, GetKey stays true while the key is down.
        /// </summary>
        public static bool GetKey(string name) { return down.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        static string Button(string name)
        {
            switch (name) { case "Jump": return "space"; case "Submit": return "return"; case "Cancel": return "escape"; case "Fire2": return "left alt"; case "Fire3": return "left shift"; default: return null; }
        }
        /// <summary>
        /// Fire1 reads only the mouse, and an unknown name gives false. Unity's default Fire1 also
        /// answers left ctrl, and Unity throws for a button name that is not set up.
        /// </summary>
        public static bool GetButton(string name) { return name == "Fire1" ? mouseDown : Button(name) != null && GetKey(Button(name)); }
        public static bool GetButtonDown(string name) { return name == "Fire1" ? mouseDown : Button(name) != null && GetKeyDown(Button(name)); }
        public static bool GetButtonUp(string name) { return name == "Fire1" ? mouseUp : Button(name) != null && GetKeyUp(Button(name)); }
        /// <summary>
        /// Axes jump straight to -1, 0 or 1 with no easing, and any other name gives 0. Unity eases
        /// its default axes and throws for an undefined axis.
        /// </summary>
        public static float GetAxis(string name)
        {
            switch (name)
            {
                case "Horizontal": return (GetKey("right") || GetKey("d") ? 1 : 0) - (GetKey("left") || GetKey("a") ? 1 : 0);
                case "Vertical": return (GetKey("up") || GetKey("w") ? 1 : 0) - (GetKey("down") || GetKey("s") ? 1 : 0);
                default: return 0;
            }
        }
        public static float GetAxisRaw(string name) { return GetAxis(name); }
        /// <summary>
        /// Empty body, where Unity zeroes all axes for the frame.
        /// </summary>
        public static void ResetInputAxes() { }

        static string Name(KeyCode k)
        {
            if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((int)(k - KeyCode.Alpha0)).ToString();
            if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9) return "[" + (int)(k - KeyCode.Keypad0) + "]";
            if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) return "mouse " + (int)(k - KeyCode.Mouse0);
            switch (k)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.KeypadEnter: return "enter";
                case KeyCode.PageUp: return "page up";
                case KeyCode.PageDown: return "page down";
                case KeyCode.LeftBracket: return "[";
                case KeyCode.RightBracket: return "]";
                case KeyCode.LeftParen: return "(";
                case KeyCode.RightParen: return ")";
            }
            string s = k.ToString();
            foreach (var side in new[] { "Left", "Right" })
                if (s.StartsWith(side) && s.Length > side.Length) return side.ToLowerInvariant() + " " + s.Substring(side.Length).ToLowerInvariant().Replace("control", "ctrl");
            return s.ToLowerInvariant();
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, RightApple = 309, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
