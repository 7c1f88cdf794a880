// Stand-in for UnityEngine's static services (not Unity's code): Time, Debug, Application, Screen, PlayerPrefs (a file in the
// persistent folder), Resources (registered assets, TextAssets from the build output's Resources folder, blank art),
// Input (fed by StandIn), SceneManager (scenes built by StandIn.SceneBuilder), and the enums they use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return StandIn.s_Time; } }
        public static float deltaTime { get { return StandIn.s_DeltaTime; } }
        public static float realtimeSinceStartup { get { return StandIn.s_UnscaledTime; } }

        public static float timeScale
        {
            get { return StandIn.s_TimeScale; }
            set { StandIn.s_TimeScale = value < 0f ? 0f : value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum RuntimePlatform
    {
        Android = 11
    }

    public static class Application
    {
        /// <summary>$PERSISTENT_DATA_PATH, else "persistent" under the current directory; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (StandIn.s_PersistentPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                    path = Path.GetFullPath(path).TrimEnd('/');
                    Directory.CreateDirectory(path);
                    StandIn.s_PersistentPath = path;
                }
                return StandIn.s_PersistentPath;
            }
        }

        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Both values are fixed here, whatever the machine; Unity reports the device's actual
        /// network state and platform.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>
        /// Only sets StandIn's flag; Unity's Quit ends the running player.
        /// </summary>
        public static void Quit() { StandIn.QuitRequested = true; }

        /// <summary>
        /// Prints the link; Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("[url] " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return StandIn.s_ScreenWidth; } }
        public static int height { get { return StandIn.s_ScreenHeight; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// The fullscreen flag is ignored and only the reported size changes; Unity also switches
        /// the display mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            StandIn.s_ScreenWidth = width;
            StandIn.s_ScreenHeight = height;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the persistent folder (one "kind TAB key TAB value" line each), written on each change.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_Values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
                    if (parts[0] == "i") s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                    else if (parts[0] == "f") s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                    else s_Values[key] = value;
                }
                return s_Values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t')
                  .Append(Uri.EscapeDataString(value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public static class Resources
    {
        static readonly string[] s_TextExtensions = { ".xml", ".txt", ".bytes", ".json" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A registered asset (a prefab's component when a component type is asked); else a TextAsset from
        /// Resources/&lt;path&gt;.xml|.txt|.bytes|.json beside the build output; else, for art and sound types (Sprite,
        /// AudioClip, ...), a blank one named after the path's last segment; else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            Object asset;
            if (StandIn.s_Resources.TryGetValue(path, out asset) && asset)
            {
                if (type.IsInstanceOfType(asset)) return asset;
                GameObject go = asset as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in s_TextExtensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (!File.Exists(file)) continue;
                    TextAsset text = new TextAsset();
                    text.m_Path = file;
                    text.name = LastSegment(path);
                    return text;
                }
            }
            if (type == typeof(Object) || type.IsAbstract || typeof(GameObject).IsAssignableFrom(type) ||
                typeof(Component).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type) ||
                typeof(TextAsset).IsAssignableFrom(type))
                return null;
            // Unity returns null when no asset is found at the path; here art and sound types get
            // a blank instead, cached so that each type and path gives the same instance.
            string key = type.FullName + "|" + path;
            Object blank;
            if (!StandIn.s_Blanks.TryGetValue(key, out blank))
            {
                blank = (Object)Activator.CreateInstance(type, true);
                blank.name = LastSegment(path);
                StandIn.s_Blanks[key] = blank;
            }
            return blank;
        }

        static string LastSegment(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            // Nothing is unloaded and the operation is done at once; Unity finishes it on a later
            // frame.
            op.m_Done = true;
            return op;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static Touch[] touches { get { return (Touch[])StandIn.s_Touches.Clone(); } }
        public static int touchCount { get { return StandIn.s_Touches.Length; } }
        public static Touch GetTouch(int index) { return StandIn.s_Touches[index]; }

        /// <summary>The last touch position.</summary>
        public static Vector3 mousePosition { get { return StandIn.s_MousePosition; } }

        /// <summary>
        /// All three answer from the same key set, so a held key counts as pressed and released at
        /// once; Unity separates the frame a key goes down, the frames it is held and the frame it
        /// comes up.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return StandIn.s_Keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return StandIn.s_Keys.Contains(key); }
        public static bool GetKey(KeyCode key) { return StandIn.s_Keys.Contains(key); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame (by StandIn.SceneBuilder).</summary>
        public static void LoadScene(int sceneBuildIndex) { StandIn.RequestScene(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return StandIn.RequestScene(sceneBuildIndex); }
    }
}
