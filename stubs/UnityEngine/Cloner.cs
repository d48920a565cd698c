// Stand-in for UnityEngine's Object.Instantiate: clones a GameObject hierarchy with all components, copying
// fields the way Unity's serializer would carry them, with references into the clone remapped to the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        sealed class RefEq : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;

        public static T Instantiate<T>(T original, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (ReferenceEquals(source, null) && original is Component) source = ((Component)(Object)original).m_gameObject;
            if (ReferenceEquals(source, null))
            {
                if (original is Material) return (T)(Object)new Material((Material)(Object)original);
                throw new ArgumentException("Cannot instantiate a " + original.GetType().Name);
            }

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

        static bool IsEngineBase(Type t)
        {
            return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Behaviour sb = src as Behaviour;
            if (!ReferenceEquals(sb, null)) ((Behaviour)dst).m_enabled = sb.m_enabled;
            for (Type t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
                CopyFields(t, src, dst, map, 0);
        }

        static void CopyFields(Type t, object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
            {
                if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                object value;
                if (TryCopy(f.GetValue(src), map, depth, out value)) f.SetValue(dst, value);
            }
        }

        /// <summary>
        /// Value types and strings as they are; UnityEngine.Object references remapped into the clone; arrays and
        /// List&lt;T&gt; copied element by element; [Serializable] project classes deep-copied. Anything else: false,
        /// and the clone keeps what its own field initialiser gave it.
        /// </summary>
        static bool TryCopy(object value, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = value;
            if (value == null || value is string) return true;
            Type vt = value.GetType();
            if (vt.IsValueType) return true;
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) copy = mapped;
                return true;
            }
            if (depth >= MaxDepth) return false;
            Array arr = value as Array;
            if (arr != null)
            {
                if (arr.Rank != 1) return false;
                Array a = Array.CreateInstance(vt.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e;
                    if (!TryCopy(arr.GetValue(i), map, depth + 1, out e)) return false;
                    a.SetValue(e, i);
                }
                copy = a;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    object e;
                    if (!TryCopy(item, map, depth + 1, out e)) return false;
                    list.Add(e);
                }
                copy = list;
                return true;
            }
            if (vt.IsSerializable && !typeof(Delegate).IsAssignableFrom(vt) && vt.Assembly != typeof(object).Assembly
                && (vt.Namespace == null || !vt.Namespace.StartsWith("System", StringComparison.Ordinal)))
            {
                object obj;
                try { obj = Activator.CreateInstance(vt, true); }
                catch (MissingMethodException) { obj = FormatterServices.GetUninitializedObject(vt); }
                for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
                    CopyFields(t, value, obj, map, depth + 1);
                copy = obj;
                return true;
            }
            return false;
        }
    }
}
