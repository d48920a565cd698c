// Stand-in for the Unity engine runtime (host side): Engine is not a Unity type. It is the host API that the
// console player and the tests drive: scene registry and loading, the frame loop, input feeding, output, prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Frames stepped since Reset.</summary>
        public static int Frame { get; private set; }

        /// <summary>The scene loaded last.</summary>
        public static string SceneName { get; private set; }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Receives "scene NAME", "pref KEY=VALUE", log lines, "quit" and "exception ..." lines. Null = discard.</summary>
        public static Action<string> Output;

        /// <summary>The data folder: PlayerPrefs live in DataPath/PlayerPrefs.txt.</summary>
        public static string DataPath = "PlayerData";

        /// <summary>Application.dataPath.</summary>
        public static string AssetsPath = "Assets";

        /// <summary>Exceptions thrown by game code called from the engine (logged and swallowed, as Unity does). Cleared by Reset.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal const double TimeEpsilon = 1e-5;

        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_pendingLoad;
        static int s_seed;
        internal static System.Random s_random = new System.Random(0);

        // Time.* values
        internal static double s_time;
        internal const float DeltaTime = 1f / 60f;

        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        public static void ClearScenes() { s_scenes.Clear(); }

        public static void Seed(int seed)
        {
            s_seed = seed;
            s_random = new System.Random(seed);
        }

        /// <summary>Names held from the next Step() on (kept until the next SetHeld): button names or KeyCode names.</summary>
        public static void SetHeld(IEnumerable<string> names) { Input.SetHeld(names); }

        /// <summary>Replaces the in-memory PlayerPrefs by DataPath/PlayerPrefs.txt (missing file = empty).</summary>
        public static void LoadPrefs() { PlayerPrefs.Load(); }

        /// <summary>All PlayerPrefs as KEY -> VALUE text, sorted by key.</summary>
        public static IDictionary<string, string> Prefs() { return PlayerPrefs.Snapshot(); }

        /// <summary>OnApplicationQuit to every behaviour, then PlayerPrefs.Save().</summary>
        public static void Shutdown()
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
                if (!b.m_destroyed && b.m_awoken && !b.m_gameObject.m_template)
                    Call(b, b.m_info.OnApplicationQuit, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>A fresh world: objects gone (no OnDestroy), time and input cleared, PlayerPrefs cleared in memory, Random re-seeded.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_colliders.Clear();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_deferred.Clear();
            s_pairs.Clear();
            s_building = false;
            s_pendingLoad = null;
            SceneName = null;
            QuitRequested = false;
            Frame = 0;
            s_time = 0;
            Input.Clear();
            PlayerPrefs.ClearMemory();
            Seed(s_seed);
            Errors.Clear();
            Steamworks.SteamUserStats.s_achievements.Clear();
            Steamworks.Callback<Steamworks.UserStatsStored_t>.s_handlers.Clear();
            SteamManager.ResetStandIn();
        }

        /// <summary>
        /// Loads a scene now: destroys every object not kept by DontDestroyOnLoad, writes "scene NAME", runs the
        /// builder with Awake deferred, then Awake and OnEnable for the active components it created, in creation order.
        /// </summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (name == null || !s_scenes.TryGetValue(name, out build))
                throw new InvalidOperationException("Unknown scene '" + name + "'");
            s_pendingLoad = null;
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && !go.m_template && !go.m_dontDestroy && ReferenceEquals(go.m_transform.m_parent, null))
                    DestroyNow(go);
            Purge();

            SceneName = name;
            Emit("scene " + name);
            s_deferred.Clear();
            s_building = true;
            try { build(); }
            finally { s_building = false; }

            MonoBehaviour[] created = s_deferred.ToArray();
            s_deferred.Clear();
            foreach (MonoBehaviour b in created)
                if (!b.m_destroyed && !b.m_awoken && b.m_gameObject.IsActiveInScene) AwakeAndEnable(b);
        }

        /// <summary>
        /// One frame: time and input advance, then Start (not yet started), Update, coroutines, LateUpdate,
        /// 2D triggers, destroys (OnDestroy), and a pending Application.LoadLevel.
        /// </summary>
        public static void Step()
        {
            Frame++;
            s_time += DeltaTime;
            Input.BeginFrame();

            RunStarts();
            RunUpdates(false);
            RunCoroutines();
            RunUpdates(true);
            RunStarts();        // as in Unity, a behaviour switched on this frame is started before its trigger callbacks
            RunTriggers();
            ProcessDestroys();

            if (s_pendingLoad != null)
            {
                string next = s_pendingLoad;
                s_pendingLoad = null;
                LoadScene(next);
            }
        }

        /// <summary>Live scene objects (not prefabs), active or not, in creation order.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            return s_objects.Where(o => !o.m_destroyed && !o.m_template).ToList();
        }

        /// <summary>
        /// A prefab template: not in the scene (no callbacks, not found by Find / FindObjectsOfType / tags, not in Objects()).
        /// Children parented under it (SetParent) become template parts too. Instantiate gives a normal scene object.
        /// </summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_template = true;
            return go;
        }

        /// <summary>Sets a field (any visibility, base classes searched) to a value of its type.</summary>
        public static void Set(object target, string field, object value) { FindField(target, field).SetValue(target, value); }

        public static object Get(object target, string field) { return FindField(target, field).GetValue(target); }

        internal static void Emit(string line)
        {
            Action<string> o = Output;
            if (o != null) o(line);
        }

        internal static void RequestLoad(string name) { s_pendingLoad = name; }

        internal const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static FieldInfo FindField(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, AllInstance);
                if (f != null) return f;
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }
    }
}
