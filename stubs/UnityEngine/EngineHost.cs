// Stand-in for the Unity player's host side: what the example program and the tests use to register levels/prefabs and drive frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string PrefsPath = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt";
        public static bool Quit;
        public static int LevelIndex { get { return Application.loadedLevel; } }
        public static List<GuiRecord> DisplayList { get { return GuiSystem.LastFrame; } }

        public static void Reset()
        {
            Engine.Reset();
            Resources.Clear();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            GuiSystem.LastFrame?.Clear();
            AnimationClip.shared.Clear();
            QualitySettings.currentLevel = QualityLevel.Good;
            RenderSettings.fog = false; RenderSettings.fogDensity = 0.01f;
            RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1f); RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            Quit = false;
        }
        public static void RegisterLevel(string name, Action build) { Engine.levels.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.prefabs[path] = build; }
        public static void RegisterAsset(string path, Object asset) { Resources.assets[path] = asset; }
        // As in a Unity player's start, the first scene gets no OnLevelWasLoaded.
        public static void LoadFirstLevel() { Engine.LoadLevelNow(0, false); }
        public static void Frame() { Engine.Frame(); }
        public static void Run(float seconds)
        {
            float elapsed = 0;
            while (elapsed < seconds - 1e-4f && !Quit)
            {
                Engine.Frame();
                elapsed += Time.timeScale > 0 ? Time.deltaTime : 0.02f;
            }
        }
        public static bool Click(string textOrStyle, int n = 1)
        {
            foreach (var r in GuiSystem.LastFrame ?? new List<GuiRecord>())
                if ((r.Caption == textOrStyle || r.Style == textOrStyle) && --n == 0)
                {
                    ClickAt(r.Rect.x + r.Rect.width / 2, r.Rect.y + r.Rect.height / 2);
                    return true;
                }
            return false;
        }
        public static void ClickAt(float x, float y) { Input.Click(x, y); Engine.Frame(); }
        public static void Key(string name) { Input.Press(name); Engine.Frame(); }
        public static void Type(string text) { Input.Type(text); Engine.Frame(); }
        public static void Mouse(string path) { Engine.mouseTarget = Target(path); Input.PressMouse(); Engine.Frame(); }
        public static void Hover(string path)
        {
            var go = Target(path);
            if (Engine.hoverTarget != null && Engine.hoverTarget != go) Engine.leaveTarget = Engine.hoverTarget;
            if (go != null && Engine.hoverTarget != go) Engine.hoverEnter = go;
            Engine.hoverTarget = go;
            Engine.Frame();
        }
        public static void Leave(string path)
        {
            var go = Target(path) ?? Engine.hoverTarget;
            if (go != null) Engine.leaveTarget = go;
            if (go == Engine.hoverTarget) Engine.hoverTarget = null;
            Engine.Frame();
        }
        static GameObject Target(string path)
        {
            var go = GameObject.Find(path);
            if (go == null) Debug.LogWarning("No active object " + path);
            return go;
        }
    }
}
