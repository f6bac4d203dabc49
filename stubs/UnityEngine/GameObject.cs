// Stands in for UnityEngine.GameObject: a named, tagged node of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_lstComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        internal bool m_bAsset;          // a template (prefab) outside the scene: gets no messages
        internal bool m_bInScene;
        internal bool m_bKeepOnLoad;
        readonly Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, UnityHost.CreatingAssets) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_bAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_lstComponents.Add(m_transform);
            if (!asset) UnityHost.Register(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_bActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_bDestroyed || !m_bActiveSelf) return false;
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        // old Unity 3 name, still used
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            m_bActiveSelf = value;
            UnityHost.RefreshTree(this);
        }

        public bool CompareTag(string t) { return tag == t; }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>()
        {
            foreach (Component c in m_lstComponents)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_lstComponents)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // by class name (simple or full)
        public Component GetComponent(string type)
        {
            foreach (Component c in m_lstComponents)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type || t.FullName == type) return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> lst = new List<T>();
            foreach (Component c in m_lstComponents)
            {
                if (c is T) lst.Add((T)(object)c);
            }
            return lst.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type, false);
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> lst = new List<T>();
            Collect(this, includeInactive, c => { if (c is T) lst.Add((T)(object)c); });
            return lst.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> lst = new List<Component>();
            Collect(this, includeInactive, c => { if (type.IsInstanceOfType(c)) lst.Add(c); });
            return lst.ToArray();
        }

        static void Collect(GameObject go, bool includeInactive, Action<Component> add)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_lstComponents.ToArray()) add(c);
            foreach (Transform child in go.m_transform.m_lstChildren.ToArray()) Collect(child.gameObject, includeInactive, add);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_lstComponents.Add(c);
            UnityHost.OnComponentAdded(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in m_lstComponents.ToArray())
            {
                if (c is MonoBehaviour) UnityHost.CallMessage(c, methodName, value);
            }
        }

        // by name, or by path "a/b" ("/a/b" from a root); active objects only
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in UnityHost.SceneObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && name.StartsWith("/") && t.parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined simply finds nothing in this stub, here and in
        /// FindGameObjectsWithTag, unlike Unity, which throws a UnityException for a tag missing
        /// from the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in UnityHost.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> lst = new List<GameObject>();
            foreach (GameObject go in UnityHost.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) lst.Add(go);
            }
            return lst.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            // Every primitive gets a MeshCollider and no mesh in this stub, unlike Unity, which
            // gives it its built-in mesh and a matching collider, such as a BoxCollider for a cube
            // or a SphereCollider for a sphere.
            go.AddComponent<MeshCollider>();
            return go;
        }
    }
}
