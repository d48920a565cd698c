// Stand-in for UnityEngine (engine runtime): Transform (hierarchy, local/world position, rotation and scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_localPosition;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = ReferenceEquals(m_parent, null) ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(m_parent, null) ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = ReferenceEquals(m_parent, null) ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        /// <summary>Product of the scales up the hierarchy (rotation ignored).</summary>
        internal Vector3 lossyScale
        {
            get { return ReferenceEquals(m_parent, null) ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 eulerAngles
        {
            // This property is read-only in this stub, while Unity's eulerAngles also has a
            // setter.
            get { return rotation.eulerAngles; }
        }

        public Transform parent
        {
            // This property is read-only here, while in Unity assigning parent reparents like
            // SetParent with worldPositionStays true.
            get { return m_parent; }
        }

        /// <summary>Local position, rotation and scale are kept: the callers pass worldPositionStays false.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool wasActive = m_gameObject.activeInHierarchy;
            if (!ReferenceEquals(m_parent, null)) m_parent.m_children.Remove(this);
            m_parent = parent;
            // A null parent throws here, unlike Unity, where it moves the transform to the scene
            // root.
            parent.m_children.Add(this);
            Engine.SetTemplate(m_gameObject, parent.m_gameObject.m_template);
            if (wasActive != m_gameObject.activeInHierarchy) Engine.HierarchyActiveChanged(m_gameObject, !wasActive);
        }

        /// <summary>Direct child with exactly this name, active or not.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform c in m_children)
                if (c.m_gameObject.m_name == name) return c;
            return null;
        }

        /// <summary>Moves in this transform's own space (its rotation applied, not its scale).</summary>
        public void Translate(Vector3 translation) { position = position + rotation * translation; }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return ReferenceEquals(m_parent, null) ? local : m_parent.TransformPoint(local);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            if (!ReferenceEquals(m_parent, null)) p = m_parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
