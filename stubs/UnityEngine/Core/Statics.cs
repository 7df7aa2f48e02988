// Stand-in for the Unity engine (Time, Debug, Application, Resources), not the Unity engine itself.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public class Time
    {
        static float _timeScale = 1f;
        internal static float _deltaTime, _unscaledDeltaTime, _time, _unscaledTime, _realtime, _fixedTime;
        internal static int _frameCount;
        internal static bool _inFixed;

        public static float deltaTime => _inFixed ? fixedDeltaTime : _deltaTime;
        public static float unscaledDeltaTime => _unscaledDeltaTime;
        public static float time => _inFixed ? _fixedTime : _time;
        public static float unscaledTime => _unscaledTime;
        public static float realtimeSinceStartup => _realtime;
        public static int frameCount => _frameCount;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => _timeScale; set => _timeScale = Math.Max(0f, value); }

        internal static void Reset()
        {
            _timeScale = 1f; fixedDeltaTime = 0.02f; _inFixed = false;
            _deltaTime = _unscaledDeltaTime = _time = _unscaledTime = _realtime = _fixedTime = 0f;
            _frameCount = 0;
        }
    }

    public class Debug
    {
        public static void Log(object message) => Host.Write(Text(message));
        public static void LogWarning(object message) => Host.Write("[warning] " + Text(message));
        public static void LogError(object message) => Host.Write("[error] " + Text(message));
        public static void LogException(Exception exception)
        {
            var lines = exception.ToString().Split('\n');
            Host.Write("[exception] " + string.Join("\n", Array.FindAll(lines, l => !l.Contains(" System.Reflection.") && !l.Contains(" UnityEngine.Host."))).TrimEnd());
        }
        static string Text(object m) => m == null ? "Null" : m.ToString();
    }

    public class Application
    {
        internal static string _persistentDataPath;

        public static string persistentDataPath
        {
            get
            {
                // This is a fixed folder under the system temp path, the same on every run; Unity
                // uses a platform folder named after the company and product.
                if (_persistentDataPath == null) _persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
        }
        public static string dataPath => Path.Combine(Path.GetTempPath(), "unity-standin", "Data");
        /// <summary>
        /// These are fixed values here; Unity reports whether the player is actually running and
        /// whether it runs inside the editor.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        public static void Quit() => Host.QuitNow();
    }

    public class Resources
    {
        internal static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (path == null || !_assets.TryGetValue(path, out var a) || !a) return null;
            if (a is T t) return t;
            return a is GameObject g && typeof(Component).IsAssignableFrom(typeof(T)) ? g.GetComponent<T>() : null;
        }
    }
}
