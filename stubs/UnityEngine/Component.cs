// Stands in for UnityEngine.Component: something attached to a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Members forward to the owning GameObject, which holds the tag, the shortcut components and
    /// the component lookups; name falls back to the component's own name when there is no
    /// GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set { if (m_gameObject == null) base.name = value; else m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        /// <summary>
        /// This is plain string equality, so a tag that is not defined just gives false here, where
        /// Unity reports an error.
        /// </summary>
        public bool CompareTag(string t) { return m_gameObject.tag == t; }

        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Animation animation { get { return m_gameObject.animation; } }
        public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }
        public Camera camera { get { return m_gameObject.camera; } }
        public Collider collider { get { return m_gameObject.collider; } }
        public AudioSource audio { get { return m_gameObject.audio; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return m_gameObject.GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
    }
}
