// Stands in for UnityEngine.Object: base of engine objects (name, id, fake null, Instantiate, Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Base of every engine object (name, instance id, fake null after destruction,
    // Instantiate/Destroy/DontDestroyOnLoad).
    public class Object
    {
        static int ms_iNextId;
        readonly int m_iInstanceId = ++ms_iNextId;
        string m_sName = "";
        internal bool m_bDestroyed;

        public virtual string name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        public int GetInstanceID() { return m_iInstanceId; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.m_bDestroyed;
            bool bn = (object)b == null || b.m_bDestroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_bDestroyed); }
        public override int GetHashCode() { return m_iInstanceId; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original)
        {
            return UnityHost.CloneObject(original, null, Quaternion.identity, false);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return UnityHost.CloneObject(original, position, rotation, true);
        }

        public static void Destroy(Object obj) { UnityHost.DestroyLater(obj, 0f); }
        public static void Destroy(Object obj, float t) { UnityHost.DestroyLater(obj, t); }
        public static void DestroyImmediate(Object obj) { UnityHost.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { UnityHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            // A child object marks its root in this stub, whereas Unity keeps only root objects
            // this way and warns when given a child.
            if (go != null) go.transform.root.gameObject.m_bKeepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> lst = new List<Object>();
            foreach (GameObject go in UnityHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) lst.Add(go);
                foreach (Component c in go.m_lstComponents)
                {
                    if (type.IsInstanceOfType(c)) lst.Add(c);
                }
            }
            return lst.ToArray();
        }
    }
}
