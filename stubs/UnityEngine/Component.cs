// Stand-in for UnityEngine (engine runtime): Component, Behaviour, MonoBehaviour with coroutines, WaitForSeconds, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Adding a component with this attribute first adds the required component if the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }

        internal override string GetName() { return m_gameObject.m_name; }
        internal override void SetName(string value) { m_gameObject.name = value; }

        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }

        public void SendMessage(string methodName, object value) { Engine.SendMessage(m_gameObject, methodName, value, true, SendMessageOptions.RequireReceiver, false); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }

        /// <summary>Called on a fresh clone after its fields were copied from the source (Instantiate).</summary>
        internal virtual void AfterClone(Component source) { }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal ScriptInfo m_info;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield; null (and a log line) when the object is inactive.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!m_gameObject.activeInHierarchy || m_destroyed)
            {
                Engine.Emit("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            m_coroutines.Add(co);
            Engine.s_coroutines.Add(co);
            co.Run();
            return co;
        }

        /// <summary>
        /// As in Unity 5, stops only the coroutine started with this very enumerator. The callers pass a fresh
        /// one (StopCoroutine(Routine())), which matches none, so nothing is stopped.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in m_coroutines.ToArray())
                if (co.m_routine == routine) co.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in m_coroutines.ToArray()) co.Stop();
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    /// <summary>
    /// A running coroutine. It resumes in a later frame than the one it yielded in: null = next frame,
    /// WaitForSeconds = game time reached, a yielded Coroutine = that one finished.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;
        object m_wait;
        double m_resumeTime;
        int m_yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        internal void Stop()
        {
            m_done = true;
            m_owner.m_coroutines.Remove(this);
        }

        internal bool Ready
        {
            get
            {
                if (Engine.Frame <= m_yieldFrame) return false;
                Coroutine c = m_wait as Coroutine;
                if (c != null) return c.m_done;
                if (m_wait is WaitForSeconds) return Engine.s_time + Engine.TimeEpsilon >= m_resumeTime;
                return true;
            }
        }

        internal void Run()
        {
            bool moved;
            try
            {
                moved = m_routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e, m_owner, "coroutine");
                Stop();
                return;
            }
            if (m_done) return;
            if (!moved) { Stop(); return; }
            m_wait = m_routine.Current;
            m_yieldFrame = Engine.Frame;
            WaitForSeconds w = m_wait as WaitForSeconds;
            if (w != null) m_resumeTime = Engine.s_time + w.m_seconds;
        }
    }
}
