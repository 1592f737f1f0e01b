// Stand-in for UnityEngine (not Unity): Application, Screen, SystemInfo, Input, PlayerPrefs, Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    [Flags] public enum UserAuthorization { WebCam = 1, Microphone = 2 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        private static string _dataPath, _persistentDataPath, _madePersistent;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;

        [ThreadStatic] private static bool _inLog;

        internal static void RaiseLog(string condition, string stack, LogType type)
        {
            if (_inLog) return;
            _inLog = true;
            try
            {
                var h = logMessageReceived; if (h != null && Host.OnMainThread) h(condition, stack, type);
                var t = logMessageReceivedThreaded; if (t != null) t(condition, stack, type);
            }
            catch (Exception e) { Console.Error.WriteLine("[log callback] " + e.Message); }
            finally { _inLog = false; }
        }

        /// <summary>Assets folder: env GAME_DATA_PATH, else Game/Assets of the repo holding Game.sln; settable.</summary>
        public static string dataPath
        {
            get
            {
                if (_dataPath == null)
                {
                    var env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                    if (!string.IsNullOrEmpty(env)) _dataPath = env;
                    else
                    {
                        var dir = new DirectoryInfo(AppContext.BaseDirectory);
                        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.sln"))) dir = dir.Parent;
                        _dataPath = Path.Combine(dir != null ? dir.FullName : Directory.GetCurrentDirectory(), "Game", "Assets");
                    }
                    _dataPath = _dataPath.Replace('\\', '/').TrimEnd('/');
                }
                return _dataPath;
            }
            set { _dataPath = value == null ? null : value.Replace('\\', '/').TrimEnd('/'); }
        }

        /// <summary>Writable folder: env GAME_PERSISTENT_PATH, else a folder under the system temp dir; settable.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    var env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
                    _persistentDataPath = !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "game-persistent");
                    _persistentDataPath = _persistentDataPath.Replace('\\', '/').TrimEnd('/');
                }
                if (_madePersistent != _persistentDataPath) { Directory.CreateDirectory(_persistentDataPath); _madePersistent = _persistentDataPath; }
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = value == null ? null : value.Replace('\\', '/').TrimEnd('/');
                PlayerPrefs.Reload();
            }
        }

        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// isEditor and isPlaying always answer true, as inside Unity's editor in play mode, so
        /// code guarded by isEditor takes its editor branch.
        /// </summary>
        public static bool isEditor { get { return true; } }
        /// <summary>
        /// platform and version have setters here, unlike Unity, where both are read-only and
        /// report the running platform and the built version.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get; set; } = "com.game.headless";
        public static string identifier { get { return bundleIdentifier; } }

        /// <summary>Set by Quit(); the player ends its loop when it sees it.</summary>
        public static bool QuitRequested { get; private set; }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            if (!QuitRequested) { QuitRequested = true; Host.SendApplicationQuit(); }
        }

        /// <summary>
        /// OpenURL only prints the address, whereas Unity hands it to the system browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
        /// <summary>No renderer: the shot is a blank screen-sized PNG, written where the device's player writes it
        /// (a relative name goes to persistentDataPath).</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = System.IO.Path.IsPathRooted(filename) ? filename : System.IO.Path.Combine(persistentDataPath, filename);
            var shot = new Texture2D(Screen.width, Screen.height);
            shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            System.IO.File.WriteAllBytes(path, shot.EncodeToPNG());
            Console.WriteLine("[Application] CaptureScreenshot " + path);
        }
        /// <summary>
        /// superSize is ignored, so the shot stays at Screen size, whereas Unity multiplies the
        /// capture resolution by it.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize) { CaptureScreenshot(filename); }

        /// <summary>
        /// The returned operation is already done and HasUserAuthorization always answers true, so
        /// no prompt appears. Unity asks the user on platforms that require it.
        /// </summary>
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 with no public setter, whereas Unity reports the
        /// actual window or display size.
        /// </summary>
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// processorType gives the process architecture name, such as X64 or Arm64, where Unity
        /// gives the processor's model name.
        /// </summary>
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
        public static string deviceName { get { return Environment.MachineName; } }

        /// <summary>Stable per machine and user: a hash of both.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                using (var sha = System.Security.Cryptography.SHA1.Create())
                {
                    var h = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    return BitConverter.ToString(h).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }

    // ---------------- input ----------------
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRate { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
        private static readonly List<KeyCode> _pendingDown = new List<KeyCode>();
        private static string _pendingText = "";
        private static readonly Gyroscope _gyro = new Gyroscope();
        private static readonly List<Touch> _touches = new List<Touch>();

        public static string inputString { get; private set; } = "";
        public static string compositionString { get { return ""; } }
        public static Gyroscope gyro { get { return _gyro; } }
        public static int touchCount { get { return _touches.Count; } }
        public static Touch[] touches { get { return _touches.ToArray(); } }

        public static Touch GetTouch(int index) { return _touches[index]; }
        public static bool GetKey(KeyCode key) { return _held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Parse(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        private static KeyCode Parse(string name)
        {
            KeyCode k;
            if (name != null && name.Length == 1 && char.IsLetter(name[0])) name = name.ToUpperInvariant();
            // An unknown name gives KeyCode.None, so the query answers false, where Unity throws
            // ArgumentException. Unity's spaced names such as "left shift" also fall to None here,
            // because only KeyCode member names parse.
            return Enum.TryParse(name, true, out k) ? k : KeyCode.None;
        }

        /// <summary>Host side: the key goes down during the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) { lock (_pendingDown) _pendingDown.Add(key); }

        /// <summary>Host side: text typed during the next frame (inputString).</summary>
        public static void TypeText(string text) { lock (_pendingDown) _pendingText += text; }

        internal static void BeginFrame()
        {
            lock (_pendingDown)
            {
                _up = new HashSet<KeyCode>(_down.Where(k => !_pendingDown.Contains(k)));
                foreach (var k in _up) _held.Remove(k);
                _down = new HashSet<KeyCode>(_pendingDown);
                foreach (var k in _down) _held.Add(k);
                _pendingDown.Clear();
                inputString = _pendingText;
                _pendingText = "";
            }
        }

        internal static void Clear()
        {
            lock (_pendingDown) { _pendingDown.Clear(); _pendingText = ""; }
            _held.Clear(); _down.Clear(); _up.Clear(); _touches.Clear();
            inputString = "";
        }
    }

    public static class PlayerPrefs
    {
        private static readonly object _lock = new object();
        private static Dictionary<string, object> _values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { lock (_lock) _values = null; }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, object>();
                try
                {
                    if (File.Exists(FilePath))
                    {
                        var o = JObject.Parse(File.ReadAllText(FilePath));
                        foreach (var p in o.Properties())
                        {
                            switch (p.Value.Type)
                            {
                                case JTokenType.Integer: _values[p.Name] = (int)(long)p.Value; break;
                                case JTokenType.Float: _values[p.Name] = (float)(double)p.Value; break;
                                default: _values[p.Name] = (string)p.Value; break;
                            }
                        }
                    }
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: unreadable file, starting empty: " + e.Message); }
                return _values;
            }
        }

        /// <summary>
        /// Every Set rewrites PlayerPrefs.json at once through a temporary file. Unity keeps
        /// changes in memory until Save or quit and stores them in the platform's own preferences
        /// store, not a JSON file.
        /// </summary>
        private static void Set(string key, object value) { lock (_lock) { Values[key] = value; Write(); } }

        private static void Write()
        {
            var o = new JObject();
            foreach (var kv in _values)
            {
                if (kv.Value is int) o[kv.Key] = (int)kv.Value;
                else if (kv.Value is float) o[kv.Key] = new JValue((double)(float)kv.Value);
                else o[kv.Key] = (string)kv.Value;
            }
            var tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, o.ToString(Formatting.Indented));
            File.Move(tmp, FilePath, true);
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            lock (_lock) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            lock (_lock) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            lock (_lock) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        }

        public static bool HasKey(string key) { lock (_lock) return Values.ContainsKey(key); }
        public static void Save() { lock (_lock) { if (_values != null) Write(); } }
    }

    // ---------------- Caching: the download cache is a folder under persistentDataPath ----------------
    public static class Caching
    {
        private static string Dir { get { var p = Path.Combine(Application.persistentDataPath, "UnityCache"); Directory.CreateDirectory(p); return p; } }

        public static bool enabled { get; set; } = true;
        public static bool ready { get { return true; } }
        public static int expirationDelay { get; set; } = 150 * 24 * 3600;
        public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;

        public static long spaceOccupied
        {
            get { return new DirectoryInfo(Dir).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length); }
        }

        public static long spaceFree { get { return Math.Max(0, maximumAvailableDiskSpace - spaceOccupied); } }

        public static bool CleanCache()
        {
            try { Directory.Delete(Dir, true); return true; }
            catch (IOException) { return false; }
        }

        internal static string PathFor(string url, int version)
        {
            using (var sha = System.Security.Cryptography.SHA1.Create())
            {
                var h = BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(url))).Replace("-", "");
                return Path.Combine(Dir, h + "_" + version);
            }
        }
    }
}
