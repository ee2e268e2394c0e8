// Engine stand-in (plain): time, input, screen, application, saved prefs, logging, web requests, the
// Android device calls, scene loading and the inspector attributes that src/ uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime => Engine.FrameTime * timeScale;
        /// <summary>
        /// This is the frame count times Engine.FrameTime, so it moves only with frames and ignores
        /// timeScale, while Unity's reads the real clock.
        /// </summary>
        public static float realtimeSinceStartup => frameCount * Engine.FrameTime;
        internal static void Advance() { time += deltaTime; frameCount++; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 and writable here, while Unity reports the device's
        /// screen and its width and height are read-only.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    /// <summary>The host sets the mouse position, taps and holds the finger; GetMouseButtonDown(0) is true for
    /// the one frame after a tap or a finger going down, GetMouseButton(0) while the finger is held.</summary>
    public static class Input
    {
        static bool tapQueued, down, held;
        public static Vector3 mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
        public static void Tap(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            tapQueued = true;
        }
        /// <summary>Puts the finger down at (x, y), or moves it there while it is held; Lift raises it.</summary>
        public static void Hold(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            tapQueued |= !held;
            held = true;
        }
        public static void Lift() => held = false;
        internal static void BeginFrame() { down = tapQueued; tapQueued = false; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && (down || held);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = 30;
        public static string dataPath => Path.Combine(Resources.ProjectRoot, "Assets");
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") is string p && p != "" ? p
                : Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
        /// <summary>
        /// This always answers local network, unlike Unity, which reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        [Obsolete] public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    /// <summary>Kept in memory; written to PlayerPrefs.json in Application.persistentDataPath on Save() and when the host quits.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (var p in JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
                        values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
                            : p.Value.TryGetInt32(out int i) && !p.Value.GetRawText().Contains('.') ? (object)i : p.Value.GetSingle();
                return values;
            }
        }
        public static IReadOnlyDictionary<string, object> All => Values;

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var body = Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => JsonSerializer.Serialize(p.Key) + ": " +
                (p.Value is float f ? f.ToString("0.0######", System.Globalization.CultureInfo.InvariantCulture) : JsonSerializer.Serialize(p.Value)));
            System.IO.File.WriteAllText(File, "{\n  " + string.Join(",\n  ", body) + "\n}\n");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log.WriteLine(message);
        /// <summary>
        /// Unity tags warnings and errors with a log type, while this stub only puts a prefix on
        /// the text.
        /// </summary>
        public static void LogWarning(object message) => Engine.Log.WriteLine("Warning: " + message);
        public static void LogError(object message) => Engine.Log.WriteLine("Error: " + message);
    }

    /// <summary>No device here: the call is written to the log and nothing else happens.</summary>
    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[Handheld] Vibrate");
    }

    /// <summary>No Android here: a call on a Java class is written to the log and answers nothing.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string method, params object[] args) =>
            Debug.Log("[Android] " + className + "." + method + "(" + string.Join(", ", args) + ")");
    }

    /// <summary>Fetches its URL with HttpClient when made. UNITY_WWW_HOSTS ("host=127.0.0.1:port", comma
    /// separated) points a host that the code names at this machine.</summary>
    public class WWW
    {
        public string text { get; } = "";
        public string error { get; }
        /// <summary>
        /// This is always true, because the constructor blocks until the fetch ends, while Unity's
        /// WWW downloads in the background and starts not done.
        /// </summary>
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                var uri = new UriBuilder(url);
                foreach (var map in (Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    var kv = map.Split('=');
                    if (kv.Length == 2 && string.Equals(kv[0].Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
                    {
                        var to = kv[1].Trim().Split(':');
                        uri.Host = to[0];
                        if (to.Length > 1) uri.Port = int.Parse(to[1]);
                    }
                }
                using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                var resp = http.GetAsync(uri.Uri).GetAwaiter().GetResult();
                text = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception ex) { error = ex.GetBaseException().Message; }
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads at the end of the current frame, as Unity does.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.RequestScene(name, null);
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(name, op);
            return op;
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
    }
}

namespace UnityEngine
{
    public class Display
    {
        public static Display main { get; } = new Display();
        /// <summary>
        /// This follows Screen.height here, while Unity gives the display's native height.
        /// </summary>
        public int systemHeight => Screen.height;
    }
}
