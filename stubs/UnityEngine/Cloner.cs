// Stand-in for UnityEngine's Object.Instantiate: clones a GameObject hierarchy with all components, copying
// fields the way Unity's serializer would carry them, with references into the clone remapped to the clone.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefEq : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        public static T Instantiate<T>(T original, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null) && original is Component) source = ((Component)(Object)original).m_gameObject;
            // Unity can instantiate any Object, such as a Material, but this stub throws for
            // anything that is neither a GameObject nor a Component.
            if (ReferenceEquals(source, null)) throw new ArgumentException("Cannot instantiate a " + original.GetType().Name);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefEq());
            List<Component> sources = new List<Component>();
            GameObject clone = CloneTree(source, null, map, sources);
            clone.name = source.m_name + "(Clone)";

            Transform st = source.m_transform, ct = clone.m_transform;
            ct.m_localPosition = placed ? position : st.position;
            ct.m_localRotation = placed ? rotation : st.rotation;
            ct.m_localScale = st.m_localScale;

            foreach (Component src in sources) CopyComponent(src, (Component)map[src], map);
            foreach (Component src in sources) ((Component)map[src]).AfterClone(src);

            Engine.Instantiated(clone);
            return original is GameObject ? (T)(Object)clone : (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.m_name);
            go.m_activeSelf = src.m_activeSelf;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            Transform t = go.m_transform;
            if (!ReferenceEquals(parent, null))
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
                t.m_localPosition = src.m_transform.m_localPosition;
                t.m_localRotation = src.m_transform.m_localRotation;
                t.m_localScale = src.m_transform.m_localScale;
            }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                map[c] = Engine.CreateComponent(go, c.GetType());
                sources.Add(c);
            }
            foreach (Transform child in src.m_transform.m_children)
                if (!child.m_gameObject.m_destroyed) CloneTree(child.m_gameObject, t, map, sources);
            return go;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (!ReferenceEquals(sb, null)) ((Behaviour)dst).m_enabled = sb.m_enabled;
            for (Type t = src.GetType(); !Engine.IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.AllInstance))
                {
                    // Every instance field that is not readonly, const or [NonSerialized] is
                    // copied, private ones included, whereas Unity's Instantiate carries only
                    // serialized fields (public or [SerializeField]).
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    object value;
                    if (TryCopy(f.GetValue(src), map, out value)) f.SetValue(dst, value);
                }
        }

        /// <summary>
        /// Value types and strings as they are; UnityEngine.Object references remapped into the clone; one-dimensional
        /// arrays copied element by element (the scripts' fields hold no lists or [Serializable] classes). Anything
        /// else: false, and the clone keeps what its own field initialiser gave it.
        /// </summary>
        static bool TryCopy(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) copy = mapped;
                return true;
            }
            Array arr = value as Array;
            if (arr == null || arr.Rank != 1) return false;
            Array a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
            for (int i = 0; i < arr.Length; i++)
            {
                object e;
                if (!TryCopy(arr.GetValue(i), map, out e)) return false;
                a.SetValue(e, i);
            }
            copy = a;
            return true;
        }
    }
}
