using System.Collections.Generic;
using UnityEngine;

namespace GameEngine.Pool
{
    /// <summary>
    /// Instances of one prefab, reused: Spawn hands out an idle instance, or a new one while the
    /// limit allows, and Despawn takes it back inactive. A limit of zero or less means no limit.
    /// Instances are named after the pool.
    /// </summary>
    public class CSPrefabPool
    {
        protected GameObject m_goPrefab;
        private string m_sName;
        private int m_iLimit;

        private List<GameObject> m_lstIdle = new List<GameObject>();
        private List<GameObject> m_lstSpawned = new List<GameObject>();

        /// <summary>
        /// uPreAlloc is the warm-up count, which CSInitPrefabs applies through InitSpawn.
        /// sChangeLimit is the table's changeLimit column; nothing in the game shows how it would
        /// change the limit, so it is not applied.
        /// </summary>
        public CSPrefabPool(GameObject goPrefab, string sName, int iLimit, int uPreAlloc, string sChangeLimit)
        {
            m_goPrefab = goPrefab;
            m_sName = sName;
            m_iLimit = iLimit;
        }

        public string f_sName
        {
            get { return m_sName; }
        }

        /// <summary>
        /// An active instance, or null when the limit is reached.
        /// </summary>
        public GameObject Spawn()
        {
            GameObject go = null;
            while (go == null && m_lstIdle.Count > 0)
            {
                // Idle instances destroyed with a scene or a parent are dropped.
                go = m_lstIdle[m_lstIdle.Count - 1];
                m_lstIdle.RemoveAt(m_lstIdle.Count - 1);
            }

            if (go == null)
            {
                m_lstSpawned.RemoveAll(x => x == null);
                if (m_iLimit > 0 && m_lstSpawned.Count >= m_iLimit)
                {
                    return null;
                }
                go = CreateInstance();
            }

            m_lstSpawned.Add(go);
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Takes the instance back, inactive and detached from its parent. False when it is not
        /// one of this pool's spawned instances.
        /// </summary>
        public bool Despawn(GameObject go)
        {
            if (!m_lstSpawned.Remove(go))
            {
                return false;
            }

            go.SetActive(false);
            go.transform.parent = null;
            m_lstIdle.Add(go);
            return true;
        }

        public bool IsIdle(GameObject go)
        {
            return m_lstIdle.Contains(go);
        }

        /// <summary>
        /// Creates idle instances until the pool holds uCount of them (the limit still applies).
        /// </summary>
        public void PreSpawn(int uCount)
        {
            while (m_lstIdle.Count < uCount && (m_iLimit <= 0 || m_lstIdle.Count + m_lstSpawned.Count < m_iLimit))
            {
                GameObject go = CreateInstance();
                go.SetActive(false);
                m_lstIdle.Add(go);
            }
        }

        /// <summary>
        /// Empties the pool: every instance, idle or spawned, is destroyed.
        /// </summary>
        public void Poll()
        {
            for (int i = 0; i < m_lstIdle.Count; ++i)
            {
                if (m_lstIdle[i] != null)
                {
                    Object.Destroy(m_lstIdle[i]);
                }
            }
            for (int i = 0; i < m_lstSpawned.Count; ++i)
            {
                if (m_lstSpawned[i] != null)
                {
                    Object.Destroy(m_lstSpawned[i]);
                }
            }
            m_lstIdle.Clear();
            m_lstSpawned.Clear();
        }

        protected virtual GameObject CreateInstance()
        {
            GameObject go = Object.Instantiate(m_goPrefab) as GameObject;
            go.name = m_sName;
            return go;
        }
    }
}
