// Stand-in for Unity's Application, Time, Debug, Gizmos, Physics (no ray cast), QualitySettings and RenderSettings.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7 }

    public static class Application
    {
        public static int loadedLevel = -1;
        public static string loadedLevelName = "";
        /// <summary>
        /// Always false here, whereas Unity's isEditor is true when the game runs inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool runInBackground;
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static int levelCount { get { return Engine.levels.Count; } }
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name)
        {
            int i = Engine.LevelIndex(name);
            if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else Engine.pendingLevel = i;
        }
        public static void Quit() { EngineHost.Quit = true; }
        /// <summary>
        /// Only prints the URL to standard output, while Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    public static class Time
    {
        static double t, real;
        public static float timeScale = 1f;
        public static int frameCount;
        /// <summary>
        /// A fixed 0.02 seconds times timeScale for every frame, while Unity measures the real
        /// length of the last frame; smoothDeltaTime gives this same value.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return (float)t; } }
        /// <summary>
        /// Grows by 0.02 per frame in Advance rather than by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)real; } }
        internal static void Advance() { frameCount++; t += deltaTime; real += 0.02; }
        internal static void Reset() { t = real = 0; frameCount = 0; timeScale = 1f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Engine.LogException(exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
    }
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        /// <summary>
        /// Every ray cast misses here, returning false with an empty hit, and RaycastAll gives an
        /// empty array, whereas Unity tests the scene's colliders.
        /// </summary>
        public static bool Raycast(Ray ray) { return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
    }

    public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }
    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
        public static string[] names { get { return Enum.GetNames(typeof(QualityLevel)); } }
        public static int GetQualityLevel() { return (int)currentLevel; }
        public static void SetQualityLevel(int index) { currentLevel = (QualityLevel)index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = (QualityLevel)index; }
        public static void IncreaseLevel() { if (currentLevel < QualityLevel.Fantastic) currentLevel++; }
        public static void DecreaseLevel() { if (currentLevel > QualityLevel.Fastest) currentLevel--; }
        public static int pixelLightCount = 2;
        public static int antiAliasing;
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f, haloStrength = 0.5f, flareStrength = 1f;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox;
    }
}
