// Stand-in for UnityEngine (engine runtime): Time, Application, Debug, PlayerPrefs (a file in the data folder),
// Input (fed by the host through Engine.SetHeld) and KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>60 fixed frames a second.</summary>
    public static class Time
    {
        public static float deltaTime { get { return Engine.DeltaTime; } }
        /// <summary>
        /// This stub returns the plain frame step, while Unity smooths deltaTime over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime { get { return Engine.DeltaTime; } }
        public static float time { get { return (float)Engine.s_time; } }
        public static int frameCount { get { return Engine.Frame; } }
    }

    public static class Application
    {
        /// <summary>
        /// In this stub the value is only stored and never changes the fixed frame step, unlike
        /// Unity, where it caps the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        public static string dataPath { get { return Engine.AssetsPath; } }

        /// <summary>The scene is switched at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static void Quit()
        {
            // In a built player Unity shuts the application down, but this stub only raises
            // Engine.QuitRequested and writes "quit" to the output.
            Engine.QuitRequested = true;
            Engine.Emit("quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Emit(message == null ? "Null" : message.ToString()); }
    }

    /// <summary>Typed int/float/string store; every Set writes "pref KEY=VALUE" to the output.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_store = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key)
        {
            object v;
            return s_store.TryGetValue(key, out v) && v is string ? (string)v : "";
        }

        public static void SetInt(string key, int value) { Store(key, value); }
        public static void SetString(string key, string value) { Store(key, value ?? ""); }

        /// <summary>Writes Engine.DataPath/PlayerPrefs.txt: one KEY TAB TYPE(i/f/s) TAB VALUE line each.</summary>
        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            StringBuilder sb = new StringBuilder();
            foreach (string key in s_store.Keys.OrderBy(k => k, StringComparer.Ordinal))
            {
                object v = s_store[key];
                string type = v is int ? "i" : v is float ? "f" : "s";
                sb.Append(Escape(key)).Append('\t').Append(type).Append('\t').Append(Escape(Text(v))).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.txt"); } }

        static void Store(string key, object value)
        {
            s_store[key] = value;
            Engine.Emit("pref " + key + "=" + Text(value));
        }

        static string Text(object v)
        {
            if (v is float) return ((float)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is int) return ((int)v).ToString(CultureInfo.InvariantCulture);
            return (string)v;
        }

        internal static void ClearMemory() { s_store.Clear(); }

        internal static void Load()
        {
            s_store.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]), value = Unescape(parts[2]);
                int i;
                float f;
                if (parts[1] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_store[key] = i;
                else if (parts[1] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_store[key] = f;
                else if (parts[1] == "s") s_store[key] = value;
            }
        }

        internal static IDictionary<string, string> Snapshot()
        {
            SortedDictionary<string, string> d = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, object> kv in s_store) d[kv.Key] = Text(kv.Value);
            return d;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    /// <summary>Held names come from the host (Engine.SetHeld); Down/Up are the change against the last frame.</summary>
    public static class Input
    {
        static HashSet<string> s_next = new HashSet<string>();
        static HashSet<string> s_now = new HashSet<string>();
        static HashSet<string> s_last = new HashSet<string>();

        internal static void SetHeld(IEnumerable<string> names)
        {
            s_next = new HashSet<string>(names ?? Enumerable.Empty<string>());
        }

        internal static void BeginFrame()
        {
            s_last = s_now;
            s_now = new HashSet<string>(s_next);
        }

        internal static void Clear()
        {
            s_next = new HashSet<string>();
            s_now = new HashSet<string>();
            s_last = new HashSet<string>();
        }

        /// <summary>
        /// Any name is accepted here and gives false when it is not held, unlike Unity, which
        /// throws for a button that is not set up in the Input Manager.
        /// </summary>
        public static bool GetButton(string buttonName) { return s_now.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return s_now.Contains(buttonName) && !s_last.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return !s_now.Contains(buttonName) && s_last.Contains(buttonName); }

        // A key is held by its KeyCode name (e.g. "Return").
        public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return GetButtonUp(key.ToString()); }

        public static bool anyKeyDown { get { return s_now.Any(n => !s_last.Contains(n)); } }
    }

    /// <summary>The key codes the code reads (values as in Unity).</summary>
    public enum KeyCode
    {
        Return = 13,
        Escape = 27
    }
}
