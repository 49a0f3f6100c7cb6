// Stand-in for Unity's engine: Time, Debug, Application, Touch, Input, Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float s_DeltaTime, s_TimeScale = 1f;
        static bool s_InFixed;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        // kept in double so that many short frames add up without drift
        static double s_Time, s_UnscaledTime;
        public static float time => (float)s_Time;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static int frameCount => EngineLoop.FrameCount;
        public static float timeScale
        {
            get => s_TimeScale;
            set { if (value < 0) { Debug.LogError("Time.timeScale can't be negative"); return; } s_TimeScale = value; }
        }

        internal static void BeginFrame(float seconds)
        {
            unscaledDeltaTime = seconds;
            s_DeltaTime = seconds * s_TimeScale;
            s_Time += (double)seconds * s_TimeScale;
            s_UnscaledTime += seconds;
        }
        internal static void BeginFixed() { s_InFixed = true; }
        internal static void EndFixed() { s_InFixed = false; }
        internal static void ResetClock()
        {
            s_DeltaTime = 0; unscaledDeltaTime = 0; s_Time = 0; s_UnscaledTime = 0;
            s_TimeScale = 1f; fixedDeltaTime = 0.02f; s_InFixed = false;
        }
    }

    /// <summary>
    /// Assert (1) is left out in this stub, while the other members keep Unity's numbers: Error 0,
    /// Warning 2, Log 3, Exception 4.
    /// </summary>
    public enum LogType { Error, Warning = 2, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogException(Exception exception) => LogException(exception, null);
        /// <summary>
        /// The context object is ignored in this stub, while Unity uses it to select that object
        /// from the Console entry.
        /// </summary>
        public static void LogException(Exception exception, Object context) => Application.Emit(exception.ToString(), exception.StackTrace ?? "", LogType.Exception);
        static void Write(LogType type, object message, Object context) =>
            Application.Emit(message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString(), "", type);
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        /// <summary>Every log line (Unity's hook). The stand-in also prints them to standard output (errors prefixed).</summary>
        public static event LogCallback logMessageReceived;
        /// <summary>Stand-in only: set once Application.Quit has been called.</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>Stand-in only: every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();

        internal static void Emit(string text, string stack, LogType type)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
            Console.WriteLine(prefix + text);
            logMessageReceived?.Invoke(text, stack, type);
        }
        internal static void ResetState() { quitRequested = false; openedUrls.Clear(); }

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                // This stub reads an environment variable or a folder under the user profile,
                // while Unity builds the path from the platform and the project's company and
                // product names.
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cargame-data") : p;
            }
        }

        /// <summary>
        /// The URL is only recorded and logged in this stub, while Unity hands it to the system to
        /// open.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL: " + url); }
        public static void Quit()
        {
            // Nothing stops in this stub, while in a Unity player Quit ends the application.
            if (quitRequested) return;
            quitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    public enum TouchPhase { Moved = 1 }
    public struct Touch
    {
        public TouchPhase phase { get; }
    }

    /// <summary>No device here: no touches, every axis at rest, no tilt.</summary>
    public static class Input
    {
        public static float GetAxis(string axisName) => 0f;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static Vector3 acceleration => Vector3.zero;
    }
    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 in this stub, while Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width { get; } = 1280;
        public static int height { get; } = 720;
    }
}
