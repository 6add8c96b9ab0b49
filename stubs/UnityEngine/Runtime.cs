// Stand-in for the Unity engine's static services the game scripts call (Time, Input, Debug,
// Application, Screen, Cursor, PlayerPrefs, Resources, TextAsset, UnityEvent): own code, written from
// the scripts' calls. Values are kept in memory; the host program sets input and time through
// UnityStandIn.EngineHost.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, realtimeD;
        internal static bool inFixed;
        static float dt;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : dt * timeScale; } }
        /// <summary>
        /// Returns the raw scaled frame time, the same value as deltaTime outside fixed steps;
        /// Unity's smoothDeltaTime is smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return dt * timeScale; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float frame)
        {
            dt = frame;
            frameCount++;
            timeD += frame * timeScale;
            realtimeD += frame;
        }
        internal static void Reset() { timeD = realtimeD = 0; dt = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly bool[] mouse = new bool[3];
        static HashSet<KeyCode> prevKeys = new HashSet<KeyCode>(), downKeys = new HashSet<KeyCode>();
        static HashSet<string> prevButtons = new HashSet<string>(), downButtons = new HashSet<string>();
        static bool[] prevMouse = new bool[3], downMouse = new bool[3];
        internal static readonly List<Action> afterFrame = new List<Action>();

        internal static void BeginFrame()
        {
            downKeys = new HashSet<KeyCode>(keys.Except(prevKeys));
            prevKeys = new HashSet<KeyCode>(keys);
            downButtons = new HashSet<string>(buttons.Except(prevButtons));
            prevButtons = new HashSet<string>(buttons);
            for (int i = 0; i < 3; i++) { downMouse[i] = mouse[i] && !prevMouse[i]; prevMouse[i] = mouse[i]; }
        }
        internal static void EndFrame()
        {
            Action[] list = afterFrame.ToArray();
            afterFrame.Clear();
            foreach (Action a in list) a();
        }
        internal static void Reset()
        {
            keys.Clear(); buttons.Clear(); axes.Clear(); afterFrame.Clear();
            prevKeys.Clear(); downKeys.Clear(); prevButtons.Clear(); downButtons.Clear();
            for (int i = 0; i < 3; i++) mouse[i] = prevMouse[i] = downMouse[i] = false;
        }

        internal static KeyCode Parse(string name)
        {
            KeyCode k;
            // Only enum names, case-insensitive and with spaces removed, parse here, so "left
            // shift" works but Unity key names such as "1", "up" or "[1]" throw.
            if (Enum.TryParse(name.Replace(" ", ""), true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return downKeys.Contains(k); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
        /// <summary>
        /// An unknown name gives false here, and any nonzero axis of that name counts as held;
        /// Unity throws for a button or axis not set up in its Input Manager.
        /// </summary>
        public static bool GetButton(string name) { return buttons.Contains(name) || GetAxis(name) != 0; }
        public static bool GetButtonDown(string name) { return downButtons.Contains(name); }
        /// <summary>
        /// An axis name that is not set gives 0 here; Unity throws for an axis not set up in its
        /// Input Manager.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static bool GetMouseButtonDown(int b) { return downMouse[b]; }
        public static bool anyKeyDown { get { return downKeys.Count > 0 || downButtons.Count > 0 || downMouse.Any(m => m); } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt, Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19,
        Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
        Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11,
        Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17,
        Joystick1Button18, Joystick1Button19
    }

    public static class Debug
    {
        internal static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
        public static void LogWarning(object message) { if (!quiet) Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.errors.Add(Convert.ToString(message)); if (!quiet) Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static readonly List<string> openedUrls = new List<string>();
        internal static bool quitRequested;
        public static bool isEditor { get { return false; } }
        public static string productName = "Game";
        public static string dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
        public static void LoadLevel(int index) { Engine.pendingLoad = index; }
        public static void OpenURL(string url) { openedUrls.Add(url); }
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        public static int width = 1366, height = 768;
        public static bool fullScreen;
        /// <summary>
        /// The new size applies at once here; Unity switches resolution only at the end of the
        /// current frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public enum CursorMode { Auto, ForceSoftware }
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
        public static Texture2D texture { get; private set; }
        /// <summary>
        /// The hotspot and mode are ignored; only the texture is kept.
        /// </summary>
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the program exits, unlike Unity, which
        /// saves them to disk.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float def) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : def; }
        public static void SetInt(string key, int v) { values[key] = v; }
        public static void SetFloat(string key, float v) { values[key] = v; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    /// <summary>Reads the project's Resources folder (copied beside the program): a text file is a TextAsset,
    /// any other file a blank asset of the type asked for.</summary>
    public static class Resources
    {
        static readonly string[] textExt = { ".txt", ".bytes", ".json", ".xml", ".csv", ".html", ".htm", ".yaml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static string root;

        static string Root()
        {
            if (root != null) return root;
            for (string d = AppDomain.CurrentDomain.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
            {
                if (Directory.Exists(Path.Combine(d, "Resources"))) return root = Path.Combine(d, "Resources");
                if (Directory.Exists(Path.Combine(d, "src", "Resources"))) return root = Path.Combine(d, "src", "Resources");
            }
            return root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
        }

        static Object Asset(string file, Type type)
        {
            bool isText = textExt.Contains(Path.GetExtension(file).ToLowerInvariant());
            string key = file + "|" + (isText ? "text" : type.FullName);
            Object o;
            if (cache.TryGetValue(key, out o)) return o;
            if (isText)
            {
                if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
                byte[] b = File.ReadAllBytes(file);
                o = new TextAsset { text = new UTF8Encoding(false).GetString(b).TrimStart('\uFEFF') };
            }
            else
            {
                Type t = type == typeof(Object) ? typeof(Object) : type;
                if (t.IsAbstract || typeof(Component).IsAssignableFrom(t)) return null;
                o = (Object)Activator.CreateInstance(t, true);
            }
            o.name = Path.GetFileNameWithoutExtension(file);
            return cache[key] = o;
        }

        static IEnumerable<string> Files(string dir)
        {
            string d = Path.Combine(Root(), dir.Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(d)) return new string[0];
            return Directory.GetFiles(d, "*", SearchOption.AllDirectories).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root(), path));
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            foreach (string f in Directory.GetFiles(dir).OrderBy(x => x, StringComparer.Ordinal))
                if (Path.GetFileNameWithoutExtension(f) == name) { Object o = Asset(f, type); if (o != null) return o; }
            return null;
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> list = Files(path).Select(f => Asset(f, type)).Where(o => o != null).ToList();
            Array a = Array.CreateInstance(type, list.Count);
            for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
            return (Object[])a;
        }
        // Counted for the host (EngineHost.UnloadUnusedAssetsCalls); nothing is unloaded.
        internal static int unloadCalls;
        public static AsyncOperation UnloadUnusedAssets() { unloadCalls++; return new AsyncOperation(); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
                try { a(); } catch (Exception e) { Engine.LogException(e); }
        }
    }
}
