// Stand-in for the Unity player's engine loop and its static services: the frame loop (Start, Update,
// coroutines, animation, triggers, level loads), Input, Application, Screen, Time, Resources,
// PlayerPrefs, Random and Debug. The host program drives it one frame at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static string pendingLevel;
        internal static int prefsWrites;
        internal static int frame { get; private set; }
        public static bool quit { get; internal set; }

        // What the engine has to tell: sounds played, ad and Java bridge calls, saves, quit.
        public static Action<string> Report = delegate { };

        // Called with a level's name when it loads; builds that level's objects.
        public static Action<string> BuildLevel = delegate { };

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static void LoadLevel(string name)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            pendingLevel = null;
            Application.loadedLevelName = name;
            Report("level: " + name);
            BuildLevel(name);
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());
        }

        static bool Running(MonoBehaviour m) { return m.enabled && m.gameObject.activeInHierarchy; }

        // One frame at Application.targetFrameRate (60 unless set), with the given touches and Back key.
        public static void Frame(Touch[] touches, bool back)
        {
            Input.Set(touches, back);
            foreach (MonoBehaviour m in Scripts())
            {
                if (Running(m) && !m.started) { m.started = true; m.Send("Start"); }
            }
            foreach (MonoBehaviour m in Scripts())
            {
                if (Running(m) && m.started) m.Send("Update");
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.gameObject.destroyed) { c.done = true; continue; }
                if (frame + 1 >= c.resumeFrame && Running(c.owner)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject o in objects.ToList())
            {
                if (o.activeInHierarchy) o.animation?.Advance();
            }
            Triggers();
            // Each Set has already written the whole prefs file by this point, so this line only
            // counts the writes; Unity keeps PlayerPrefs in memory until PlayerPrefs.Save or
            // quitting.
            if (prefsWrites > 0) Report("saved: " + prefsWrites + " values to " + PlayerPrefs.Path);
            prefsWrites = 0;
            frame++;
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        // Each character controller against each trigger collider: enter, stay and exit messages go
        // to the scripts on both objects.
        static void Triggers()
        {
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var ctr in live.OfType<CharacterController>())
            {
                foreach (var zone in live.Where(c => c.isTrigger))
                {
                    if (Physics.Overlap(ctr, zone)) now.Add((ctr, zone));
                }
            }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Message(pair, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message((Collider ctr, Collider zone) pair, string message)
        {
            foreach (var m in pair.zone.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, pair.ctr);
            foreach (var m in pair.ctr.gameObject.components.OfType<MonoBehaviour>().ToList()) m.Send(message, pair.zone);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static Vector3 mouse;
        static bool back, backBefore;

        internal static void Set(Touch[] touches, bool backKey)
        {
            current = touches ?? new Touch[0];
            backBefore = back;
            back = backKey;
            if (current.Length > 0) mouse = current[0].position;
        }

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int index) { return current[index]; }

        // As on Android, the first touch also drives the mouse.
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }
        public static bool GetMouseButton(int button) { return button == 0 && current.Length > 0; }
        public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && back; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && back && !backBefore; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// This is always Android here, whatever machine runs the program; Unity reports the
        /// platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// The default here is 60, while Unity's default is -1, which lets the platform choose the
        /// rate.
        /// </summary>
        public static int targetFrameRate = 60;

        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }

        public static void Quit()
        {
            if (!Engine.quit) Engine.Report("quit");
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here; Unity reports the real display or window
        /// size, which can change as the program runs.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures the real time the last frame took; here every frame lasts exactly
        /// 1/targetFrameRate seconds, for example 1/60 s at the default.
        /// </summary>
        public static float deltaTime { get { return 1f / Application.targetFrameRate; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // The folder the assets are read from: Resources beside the program.
        static readonly string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset)) return asset;
            string file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, path + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            switch (System.IO.Path.GetExtension(file))
            {
                case ".txt": asset = new TextAsset { text = File.ReadAllText(file) }; break;
                case ".wav": asset = new AudioClip { length = WaveLength(File.ReadAllBytes(file)) }; break;
                // Every extension other than .txt and .wav, sound formats such as .ogg or .mp3
                // included, becomes an empty Texture here; Unity loads each asset as the type it
                // was imported as.
                default: asset = new Texture(); break;
            }
            asset.name = path;
            loaded[path] = asset;
            return asset;
        }

        // Seconds of sound in a PCM wave file: the data chunk's size over the byte rate.
        static float WaveLength(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28);
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
            {
                if (System.Text.Encoding.ASCII.GetString(wav, i, 4) == "data") return (float)BitConverter.ToInt32(wav, i + 4) / byteRate;
            }
            return 0;
        }
    }

    public static class PlayerPrefs
    {
        // A plain text file, one "key value" a line; UNITY_PLAYERPREFS names it.
        internal static string Path { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> prefs;
        static string prefsPath;

        // The file is read once, when first asked for, and written whole on each Set.
        static Dictionary<string, string> Read()
        {
            if (prefs != null && prefsPath == Path) return prefs;
            prefs = new Dictionary<string, string>();
            prefsPath = Path;
            if (!File.Exists(Path)) return prefs;
            foreach (string line in File.ReadAllLines(Path))
            {
                int space = line.IndexOf(' ');
                if (space > 0) prefs[line.Substring(0, space)] = line.Substring(space + 1);
            }
            return prefs;
        }

        static void Set(string key, string value)
        {
            Read()[key] = value;
            File.WriteAllLines(Path, prefs.Select(p => p.Key + " " + p.Value));
            Engine.prefsWrites++;
        }

        static string Get(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : "0";
        }

        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return float.Parse(Get(key), CultureInfo.InvariantCulture); }
        public static int GetInt(string key) { return (int)float.Parse(Get(key), CultureInfo.InvariantCulture); }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : min + generator.Next(max - min); }
        /// <summary>
        /// max itself is never returned here because NextDouble stays below 1; Unity's float Range
        /// can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }
}
