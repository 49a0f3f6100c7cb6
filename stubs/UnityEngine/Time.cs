// Stand-in for Unity's engine: Time, Debug, Application, Input, Screen, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float s_DeltaTime, s_FrameDelta, s_TimeScale = 1f;
        static bool s_InFixed;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime => s_DeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        // kept in double so that many short frames add up without drift
        static double s_Time, s_FixedTime, s_UnscaledTime;
        public static float time => (float)s_Time;
        public static float fixedTime => (float)s_FixedTime;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static float realtimeSinceStartup => (float)s_UnscaledTime;
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        public static int frameCount => EngineLoop.FrameCount;
        public static bool inFixedTimeStep => s_InFixed;
        public static int captureFramerate { get; set; }
        public static float timeScale
        {
            get => s_TimeScale;
            set { if (value < 0) { Debug.LogError("Time.timeScale can't be negative"); return; } s_TimeScale = value; }
        }
        static float s_LevelLoadTime;

        internal static void BeginFrame(float seconds)
        {
            unscaledDeltaTime = seconds;
            s_DeltaTime = seconds * s_TimeScale;
            s_Time += (double)seconds * s_TimeScale;
            s_UnscaledTime += seconds;
        }
        internal static void BeginFixed() { s_InFixed = true; s_FixedTime += fixedDeltaTime; }
        internal static void EndFixed() { s_InFixed = false; }
        internal static void LevelLoaded() { s_LevelLoadTime = time; }
        internal static void ResetClock()
        {
            s_DeltaTime = 0; unscaledDeltaTime = 0; s_Time = 0; s_FixedTime = 0; s_UnscaledTime = 0; s_LevelLoadTime = 0;
            s_TimeScale = 1f; fixedDeltaTime = 0.02f; s_InFixed = false;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, context);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), null);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), null);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), null);
        public static void LogException(Exception exception) => LogException(exception, null);
        public static void LogException(Exception exception, Object context) => Application.Emit(exception.ToString(), exception.StackTrace ?? "", LogType.Exception);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
        public static void Break() { }
        static void Write(LogType type, object message, Object context) =>
            Application.Emit(message == null ? "Null" : message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString(), "", type);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        /// <summary>Every log line (Unity's hook). The stand-in also prints them to the console unless <see cref="logToConsole"/> is false.</summary>
        public static event LogCallback logMessageReceived;
        /// <summary>Stand-in only: print log lines to standard output (errors prefixed).</summary>
        public static bool logToConsole = true;
        /// <summary>Stand-in only: set once Application.Quit has been called.</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>Stand-in only: every URL passed to OpenURL, in order.</summary>
        public static readonly List<string> openedUrls = new List<string>();
        public static event Action quitting;

        internal static void Emit(string text, string stack, LogType type)
        {
            if (logToConsole)
            {
                string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
                Console.WriteLine(prefix + text);
            }
            logMessageReceived?.Invoke(text, stack, type);
        }
        internal static void ResetState() { quitRequested = false; openedUrls.Clear(); targetFrameRate = -1; runInBackground = false; }

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                return string.IsNullOrEmpty(p) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cargame-data") : p;
            }
        }
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();
        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => false;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused => true;
        public static string version => "1.0";
        public static string identifier => "com.game.car";
        public static string productName => "Car Game";
        public static string companyName => "";
        public static string unityVersion => "2018.4.0f1";
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL: " + url); }
        public static void Quit() => Quit(0);
        public static void Quit(int exitCode)
        {
            if (quitRequested) return;
            quitRequested = true;
            Debug.Log("Application.Quit");
            foreach (var go in EngineLoop.LiveObjects())
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) mb.Send("OnApplicationQuit");
            quitting?.Invoke();
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282,
        RightShift = 303, LeftShift, RightControl, LeftControl, Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>No device here: no touches, no keys; axes and buttons are what the host sets.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static readonly HashSet<string> s_Buttons = new HashSet<string>();
        /// <summary>Stand-in only: sets the value Input.GetAxis returns for an axis (until reset).</summary>
        public static void SetAxis(string axisName, float value) => s_Axes[axisName] = value;
        /// <summary>Stand-in only: holds or releases a virtual button (GetButton).</summary>
        public static void SetButton(string buttonName, bool down) { if (down) s_Buttons.Add(buttonName); else s_Buttons.Remove(buttonName); }
        internal static void ResetAxes() { s_Axes.Clear(); s_Buttons.Clear(); acceleration = Vector3.zero; }

        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0 ? 1 : v < 0 ? -1 : 0; }
        public static bool GetButton(string buttonName) => s_Buttons.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetButtonUp(string buttonName) => false;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKey(string name) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyDown(string name) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKeyUp(string name) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static bool anyKey => false;
        public static bool anyKeyDown => false;
        public static int touchCount => 0;
        public static bool touchSupported => false;
        public static bool multiTouchEnabled { get; set; }
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        /// <summary>Device tilt; zero unless the host sets it (stand-in setter).</summary>
        public static Vector3 acceleration { get; set; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>Key/value store kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static void SetFloat(string key, float value) => s_Values[key] = value;
        public static void SetString(string key, string value) => s_Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => s_Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void DeleteKey(string key) => s_Values.Remove(key);
        public static void DeleteAll() => s_Values.Clear();
        public static void Save() { }
    }
}
