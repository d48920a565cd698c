// Stand-in for UnityEngine (engine runtime): Object (null semantics of destroyed objects, Instantiate, Destroy) and GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal readonly int m_id;
        internal string m_name = "";
        internal bool m_destroyed;

        public Object() { m_id = ++s_nextId; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        // A destroyed object compares equal to null and converts to false, as in Unity.
        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return m_id; }

        public override string ToString()
        {
            return m_destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original, false, default(Vector3), Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Instantiate(original, true, position, rotation);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// <summary>Destroys at the end of the frame in which t seconds of game time have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Only SteamManager calls it, with its GameObject.</summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).m_dontDestroy = true; }

        /// <summary>Components (enabled or not) on active scene objects, or active GameObjects; the array's element type is the given type.</summary>
        public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjectsOfType(type); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_template;      // part of a prefab made by Engine.NewPrefab: not in the scene
        internal bool m_dontDestroy;

        public GameObject(string name)
        {
            m_name = name ?? "";
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.s_objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }

        /// <summary>
        /// Any string can be assigned as a tag in this stub, unlike Unity, which throws when the
        /// tag is not defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is kept here, while Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                GameObject g = this;
                while (true)
                {
                    if (!g.m_activeSelf) return false;
                    Transform p = g.m_transform.m_parent;
                    if (ReferenceEquals(p, null)) return true;
                    g = p.m_gameObject;
                }
            }
        }

        /// <summary>Unity 4 property: get = activeInHierarchy, set = SetActive.</summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        internal bool IsActiveInScene { get { return !m_destroyed && !m_template && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy) Engine.HierarchyActiveChanged(this, !was);
        }

        /// <summary>
        /// This stub only compares the strings, while Unity also logs an error when the tag is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
        public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }

        public T GetComponent<T>()
        {
            for (int i = 0; i < m_components.Count; i++)
            {
                Component c = m_components[i];
                if (c is T && !c.m_destroyed) return (T)(object)c;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (c is T && !c.m_destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options, false); }

        public void BroadcastMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options, true); }

        /// <summary>First active scene object with exactly this name.</summary>
        public static GameObject Find(string name) { return Engine.FindByName(name); }

        /// <summary>Active scene objects with this tag, in creation order.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.FindByTag(tag); }
    }
}
