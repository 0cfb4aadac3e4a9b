// Engine stand-in: not Unity. Plain value types, the clock and the console log.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);

        public static implicit operator Color32(Color c) => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

        private static byte ToByte(float value) => (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    /// <summary>
    /// Both times come from the real clock.
    /// </summary>
    public static class Time
    {
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static double _lastFrame;

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Here fixedTime is the real time since the clock started, read fresh at each call, unlike
        /// Unity, where it moves forward only in fixed-timestep steps.
        /// </summary>
        public static float fixedTime => (float)Clock.Elapsed.TotalSeconds;

        internal static void NextFrame()
        {
            var now = Clock.Elapsed.TotalSeconds;
            unscaledDeltaTime = (float)(now - _lastFrame);
            _lastFrame = now;
        }
    }

    public static class Debug
    {
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);

        public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine("Warning: " + format, args);

        public static void LogErrorFormat(string format, params object[] args) => Console.Error.WriteLine("Error: " + format, args);

        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }
}
