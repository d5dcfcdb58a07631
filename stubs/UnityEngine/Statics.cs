// Stand-in for the Unity engine (UnityEngine): time, input, the application, stored prefs,
// resources, random numbers, the log and immediate-mode GUI buttons.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape, Space, Return }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseDown;

        public static bool GetKey(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) { pressed.Add(key); }
        /// <summary>The host holds an axis at a value until it sets another.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame() { pressed.Clear(); mouseDown = false; }
        internal static void Reset() { EndFrame(); axes.Clear(); }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = 60;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit()
        {
            Engine.Out.WriteLine("Application.Quit");
            Engine.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, string> prefs = new SortedDictionary<string, string>(System.StringComparer.Ordinal);

        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void SetInt(string key, int value) { prefs[key] = value.ToString(); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int number;
            return prefs.TryGetValue(key, out value) && int.TryParse(value, out number) ? number : defaultValue;
        }

        public static void DeleteAll() { prefs.Clear(); }

        /// <summary>Every stored key and value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All() { return prefs.ToArray(); }
    }

    /// <summary>
    /// Assets are files under Resources/ beside the program: .png is a Sprite, .wav an AudioClip,
    /// .controller an animator controller. A path with no such file loads null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string full = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(folder)) return null;
            foreach (string found in Directory.GetFiles(folder, file + ".*"))
            {
                switch (Path.GetExtension(found))
                {
                    case ".png": return new Sprite { name = file };
                    case ".wav": return new AudioClip { name = file };
                    case ".controller": return new RuntimeAnimatorController { name = file };
                }
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
    }

    /// <summary>
    /// A button is clicked when the host's click names its label; the labels drawn in the last
    /// frame are what the screen shows.
    /// </summary>
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();
        internal static string clicked;

        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            if (clicked != text) return false;
            clicked = null;
            return true;
        }

        public static void Click(string text) { clicked = text; }
        public static IEnumerable<string> Buttons() { return drawn.ToArray(); }
    }
}
