// Stands in for UnityEngine.Transform: position, rotation, scale and hierarchy of a GameObject.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Position, rotation and scale of a GameObject and its place in the hierarchy (translation, rotation
    // and non-skewing scale).
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_lstChildren = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Multiplies scales axis by axis and ignores rotation. Unity's lossyScale also takes
            // in the parents' rotations, so the two differ under a rotated, unevenly scaled
            // parent.
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return m_parent == null ? v : m_parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
            v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        // moves in local space (Space.Self), as Unity's default
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Rotate(Vector3 eulerAngles) { m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_parent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.m_lstChildren.Remove(this);
            m_parent = p;
            if (p != null) p.m_lstChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                if (p != null)
                {
                    Vector3 ps = p.lossyScale;
                    m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                }
                else
                {
                    m_localScale = scale;
                }
            }
            UnityHost.OnParentChanged(gameObject);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_parent != null) t = t.m_parent;
                return t;
            }
        }

        public int childCount { get { return m_lstChildren.Count; } }

        public void SetAsLastSibling()
        {
            // A root transform keeps its place here. In Unity it moves to the end of the scene's
            // root objects.
            if (m_parent == null) return;
            m_parent.m_lstChildren.Remove(this);
            m_parent.m_lstChildren.Add(this);
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here. Unity throws a
        /// UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return m_lstChildren[index]; }

        // by name or path "a/b" below this transform (inactive children too)
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform found = null;
                foreach (Transform c in t.m_lstChildren)
                {
                    if (c.name == part) { found = c; break; }
                }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void DetachChildren()
        {
            foreach (Transform c in m_lstChildren.ToArray()) c.parent = null;
        }

        public IEnumerator GetEnumerator() { return m_lstChildren.ToArray().GetEnumerator(); }
    }
}
