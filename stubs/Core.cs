// Stand-in for Unity's value types and static services: Vector3, Ray, Mathf, Random, Time, Input,
// Debug, Application, GUILayout, RequireComponent. Input's Press, Move and Release and the gyro's
// settable rate are the host side, for the example and the tests.
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any index other than 0 or 1 gives z here, while Unity throws for indices outside 0 to 2.
        /// </summary>
        public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0f, Math.Min(1f, t)); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The int overload leaves out max.
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// NextDouble never reaches 1, while Unity's value can be exactly 1.
        /// </summary>
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class Gyroscope
    {
        public bool enabled;
        public Vector3 rotationRate;
    }

    public static class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition { get; private set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        /// <summary>
        /// The button number is ignored here, so every button reports the one touch state, unlike
        /// Unity, which tracks each button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonUp(int button) { return up; }

        public static void Press(float x, float y)
        {
            Move(x, y);
            held = down = true;
        }

        public static void Move(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
        }

        public static void Release()
        {
            held = false;
            up = true;
        }

        internal static void EndFrame()
        {
            down = up = false;
        }

        internal static void Reset()
        {
            held = down = up = false;
            mousePosition = new Vector3();
            gyro = new Gyroscope();
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(message, new System.Diagnostics.StackTrace(1).ToString(), LogType.Log); }
        public static void LogError(object message) { Write(message, new System.Diagnostics.StackTrace(1).ToString(), LogType.Error); }

        internal static void Write(object message, string stackTrace, LogType type)
        {
            Console.WriteLine(message);
            Application.logCallback?.Invoke(message?.ToString(), stackTrace, type);
        }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs the code, unlike Unity, which reports the
        /// real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        // Folders the host sets.
        public static string dataPath { get; set; }
        public static string persistentDataPath { get; set; }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }
    }

    // Only Label draws here: it records its text in Engine.Labels; the layout calls place nothing.
    public static class GUILayout
    {
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static void Label(string text) { Engine.Labels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, whereas Unity adds the required component when the script is
        /// added.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
