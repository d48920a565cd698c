// Stand-in for the Unity engine runtime: the world behind Engine (object registry, Awake/OnEnable/Start/Update
// dispatch, coroutines, destroys, SendMessage by reflection, lookups by name/tag/type).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The engine messages one script type declares, found by reflection once per type.</summary>
    internal sealed class ScriptInfo
    {
        public Action<MonoBehaviour> Awake, Start, Update, LateUpdate, OnEnable, OnDisable, OnDestroy, OnApplicationQuit;
        public Action<MonoBehaviour, Collider2D> TriggerEnter, TriggerStay, TriggerExit;
        public bool HasTrigger;
    }

    internal struct PendingDestroy
    {
        public Object Target;
        public double Due;
    }

    public static partial class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> s_colliders = new List<Collider2D>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static List<PendingDestroy> s_destroyQueue = new List<PendingDestroy>();
        static readonly List<MonoBehaviour> s_deferred = new List<MonoBehaviour>();
        internal static bool s_building;

        // ---------------------------------------------------------------- registry and lookups

        internal static GameObject FindByName(string name)
        {
            // This lookup matches whole names only, while Unity's GameObject.Find also reads a
            // name containing '/' as a path down the hierarchy.
            return s_objects.FirstOrDefault(go => go.m_name == name && go.IsActiveInScene);
        }

        internal static GameObject[] FindByTag(string tag)
        {
            // An undefined tag just gives an empty array here, unlike Unity, which throws for a
            // tag that is not defined in the tag manager.
            return s_objects.Where(go => go.tag == tag && go.IsActiveInScene).ToArray();
        }

        internal static Camera MainCamera()
        {
            foreach (GameObject go in FindByTag("MainCamera"))
            {
                Camera cam = go.GetComponent<Camera>();
                if (!ReferenceEquals(cam, null) && cam.m_enabled) return cam;
            }
            return null;
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in s_objects)
            {
                if (!go.IsActiveInScene) continue;
                if (type.IsInstanceOfType(go)) { found.Add(go); continue; }
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }

        internal static void SetTemplate(GameObject go, bool template)
        {
            go.m_template = template;
            foreach (Transform child in go.m_transform.m_children) SetTemplate(child.m_gameObject, template);
        }

        // ---------------------------------------------------------------- components

        /// <summary>Creates and attaches a component without any callback (field initialisers run).</summary>
        internal static Component CreateComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform) || type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
                throw new ArgumentException("Cannot add a component of type " + type.Name);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = go;
            go.m_components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                b.m_info = GetInfo(type);
                s_behaviours.Add(b);
            }
            Collider2D col = c as Collider2D;
            if (col != null) s_colliders.Add(col);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is added here, while Unity also
                // adds the second and third types the attribute can name.
                Type needed = req.m_Type0;
                if (needed != null && !go.m_components.Any(x => needed.IsInstanceOfType(x))) AddComponent(go, needed);
            }
            Component c = CreateComponent(go, type);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !go.m_template)
            {
                if (s_building) s_deferred.Add(b);
                else if (go.activeInHierarchy) AwakeAndEnable(b);
            }
            return c;
        }

        /// <summary>Called by Instantiate once the clone is complete.</summary>
        internal static void Instantiated(GameObject root)
        {
            if (root.activeInHierarchy) ActiveVisit(root, true);
        }

        static void AwakeAndEnable(MonoBehaviour b)
        {
            if (!b.m_awoken)
            {
                b.m_awoken = true;
                Call(b, b.m_info.Awake, "Awake");
            }
            if (b.m_enabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
                Call(b, b.m_info.OnEnable, "OnEnable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (go.m_template || go.m_destroyed || s_building) return;
            ActiveVisit(go, active);
        }

        static void ActiveVisit(GameObject go, bool active)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed) continue;
                if (active)
                {
                    if (!go.activeInHierarchy) return;
                    AwakeAndEnable(b);
                }
                else
                {
                    if (b.m_awoken && b.m_enabled) Call(b, b.m_info.OnDisable, "OnDisable");
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf) ActiveVisit(child.m_gameObject, active);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            MonoBehaviour b = behaviour as MonoBehaviour;
            if (b == null || !b.m_awoken || s_building || !b.m_gameObject.IsActiveInScene) return;
            Call(b, b.m_enabled ? b.m_info.OnEnable : b.m_info.OnDisable, b.m_enabled ? "OnEnable" : "OnDisable");
        }

        // ---------------------------------------------------------------- frame phases

        static void RunStarts()
        {
            // Index loop: behaviours created by a Start are started in the same pass.
            for (int i = 0; i < s_behaviours.Count; i++)
            {
                MonoBehaviour b = s_behaviours[i];
                if (b.m_started || !b.m_awoken || b.m_destroyed || !b.m_enabled || !b.m_gameObject.IsActiveInScene) continue;
                b.m_started = true;
                Call(b, b.m_info.Start, "Start");
            }
        }

        static void RunUpdates(bool late)
        {
            int n = s_behaviours.Count;   // behaviours created during the pass wait for the next frame
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = s_behaviours[i];
                Action<MonoBehaviour> m = late ? b.m_info.LateUpdate : b.m_info.Update;
                if (m == null || !b.m_started || b.m_destroyed || !b.m_enabled || !b.m_gameObject.IsActiveInScene) continue;
                Call(b, m, late ? "LateUpdate" : "Update");
            }
        }

        static void RunCoroutines()
        {
            int n = s_coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = s_coroutines[i];
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.IsActiveInScene) { co.Stop(); continue; }
                if (co.Ready) co.Run();
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_destroyQueue.Add(new PendingDestroy { Target = obj, Due = s_time + t });
        }

        static void ProcessDestroys()
        {
            for (int round = 0; round < 16 && s_destroyQueue.Count > 0; round++)
            {
                List<PendingDestroy> queue = s_destroyQueue;
                s_destroyQueue = new List<PendingDestroy>();
                bool any = false;
                foreach (PendingDestroy p in queue)
                {
                    if (p.Target.m_destroyed) continue;
                    if (p.Due <= s_time + TimeEpsilon) { DestroyNow(p.Target); any = true; }
                    else s_destroyQueue.Add(p);
                }
                if (!any) break;
            }
            Purge();
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyCallbacks(go);
                MarkDestroyed(go);
                Transform parent = go.m_transform.m_parent;
                if (!ReferenceEquals(parent, null)) parent.m_children.Remove(go.m_transform);
                return;
            }
            Component c = (Component)obj;   // the callers destroy objects and components other than Transform
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.m_awoken)
            {
                if (b.m_enabled && b.m_gameObject.IsActiveInScene) Call(b, b.m_info.OnDisable, "OnDisable");
                Call(b, b.m_info.OnDestroy, "OnDestroy");
            }
            c.m_destroyed = true;
            c.m_gameObject.m_components.Remove(c);
            if (b != null) b.StopAllCoroutines();
        }

        static void DestroyCallbacks(GameObject go)
        {
            bool active = go.IsActiveInScene;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed || !b.m_awoken) continue;
                if (active && b.m_enabled) Call(b, b.m_info.OnDisable, "OnDisable");
                Call(b, b.m_info.OnDestroy, "OnDestroy");
            }
            foreach (Transform child in go.m_transform.m_children.ToArray()) DestroyCallbacks(child.m_gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components)
            {
                c.m_destroyed = true;
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null) b.StopAllCoroutines();
            }
            foreach (Transform child in go.m_transform.m_children) MarkDestroyed(child.m_gameObject);
        }

        /// <summary>Drops destroyed objects and finished work from the world lists.</summary>
        static void Purge()
        {
            s_objects.RemoveAll(o => o.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_colliders.RemoveAll(c => c.m_destroyed);
            s_coroutines.RemoveAll(c => c.m_done);
        }

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<Type, ScriptInfo> s_infos = new Dictionary<Type, ScriptInfo>();
        static readonly Dictionary<ValueTuple<Type, string, bool>, MethodInfo> s_messageCache = new Dictionary<ValueTuple<Type, string, bool>, MethodInfo>();

        internal static ScriptInfo GetInfo(Type t)
        {
            ScriptInfo info;
            if (s_infos.TryGetValue(t, out info)) return info;
            info = new ScriptInfo
            {
                Awake = Action0(FindMessage(t, "Awake", false)),
                Start = Action0(FindMessage(t, "Start", false)),
                Update = Action0(FindMessage(t, "Update", false)),
                LateUpdate = Action0(FindMessage(t, "LateUpdate", false)),
                OnEnable = Action0(FindMessage(t, "OnEnable", false)),
                OnDisable = Action0(FindMessage(t, "OnDisable", false)),
                OnDestroy = Action0(FindMessage(t, "OnDestroy", false)),
                OnApplicationQuit = Action0(FindMessage(t, "OnApplicationQuit", false)),
                TriggerEnter = Action1(FindMessage(t, "OnTriggerEnter2D", true)),
                TriggerStay = Action1(FindMessage(t, "OnTriggerStay2D", true)),
                TriggerExit = Action1(FindMessage(t, "OnTriggerExit2D", true)),
            };
            info.HasTrigger = info.TriggerEnter != null || info.TriggerStay != null || info.TriggerExit != null;
            s_infos[t] = info;
            return info;
        }

        /// <summary>The types a script's or component's own members stop at, going up its base types.</summary>
        internal static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        /// <summary>
        /// The method a message of this name reaches on a script type: any visibility, most derived first, stopping
        /// at MonoBehaviour; with one parameter (withArg) or none. The scripts' messages are void methods.
        /// </summary>
        static MethodInfo FindMessage(Type type, string name, bool withArg)
        {
            ValueTuple<Type, string, bool> key = ValueTuple.Create(type, name, withArg);
            MethodInfo found;
            if (s_messageCache.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && !IsEngineBase(t); t = t.BaseType)
                found = t.GetMethods(AllInstance).FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == (withArg ? 1 : 0));
            s_messageCache[key] = found;
            return found;
        }

        static Action<MonoBehaviour> Action0(MethodInfo mi)
        {
            if (mi == null) return null;
            MethodInfo make = typeof(Engine).GetMethod("MakeAction0", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(mi.DeclaringType);
            return (Action<MonoBehaviour>)make.Invoke(null, new object[] { mi });
        }

        static Action<MonoBehaviour> MakeAction0<T>(MethodInfo mi) where T : class
        {
            // Unity also accepts a Start that returns IEnumerator and runs it as a coroutine, but
            // here CreateDelegate to Action<T> throws for such a method.
            Action<T> d = (Action<T>)Delegate.CreateDelegate(typeof(Action<T>), mi);
            return b => d((T)(object)b);
        }

        static Action<MonoBehaviour, Collider2D> Action1(MethodInfo mi)
        {
            if (mi == null) return null;
            return (b, other) => InvokeUnwrapped(mi, b, new object[] { other });
        }

        static object InvokeUnwrapped(MethodInfo mi, object target, object[] args)
        {
            try { return mi.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
        }

        internal static void Call(MonoBehaviour b, Action<MonoBehaviour> m, string what)
        {
            if (m == null) return;
            try { m(b); }
            catch (Exception e) { Report(e, b, what); }
        }

        internal static void Report(Exception e, object context, string what)
        {
            if (Errors.Count < 1000) Errors.Add(e);
            string where = context == null ? what : context.GetType().Name + "." + what;
            string top = "";
            if (e.StackTrace != null)
            {
                string first = e.StackTrace.Split('\n')[0].Trim();
                if (first.Length > 0) top = " " + first;
            }
            Emit("exception " + e.GetType().Name + ": " + e.Message + " (" + where + ")" + top);
        }

        /// <summary>SendMessage / BroadcastMessage: every MonoBehaviour (enabled or not) of an active object.</summary>
        internal static void SendMessage(GameObject go, string method, object arg, bool hasArg, SendMessageOptions options, bool broadcast)
        {
            bool received = Deliver(go, method, arg, hasArg, broadcast);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Emit("SendMessage " + method + " has no receiver!");
        }

        static bool Deliver(GameObject go, string method, object arg, bool hasArg, bool broadcast)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_destroyed) continue;
                MethodInfo mi = FindMessage(b.GetType(), method, hasArg);
                if (mi == null) continue;
                received = true;
                try { InvokeUnwrapped(mi, b, hasArg ? new object[] { arg } : null); }
                catch (Exception e) { Report(e, b, method); }
            }
            if (broadcast)
                foreach (Transform child in go.m_transform.m_children.ToArray())
                    received |= Deliver(child.m_gameObject, method, arg, hasArg, true);
            return received;
        }
    }
}
