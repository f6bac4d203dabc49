using System.Collections.Generic;
using GameEngine.Tick;
using UnityEngine;

namespace GameEngine.Pool
{
    /// <summary>
    /// The prefab pools by name. Spawn takes an instance from the named pool; Despawn gives it back
    /// to its pool, or destroys an object that no pool made.
    /// </summary>
    public class CSPoolManager
    {
        private static CSPoolManager ms_instance;

        private Dictionary<string, CSPrefabPool> m_dicPool = new Dictionary<string, CSPrefabPool>();

        /// <summary>
        /// The pool of each instance spawned and not yet despawned, and the spawn count at its
        /// spawn, so a delayed despawn can tell a later spawn of the same instance apart.
        /// </summary>
        private Dictionary<GameObject, CSPrefabPool> m_dicSpawned = new Dictionary<GameObject, CSPrefabPool>();
        private Dictionary<GameObject, int> m_dicSpawnSerial = new Dictionary<GameObject, int>();
        private int m_uSpawnSerial = 0;

        public static CSPoolManager f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSPoolManager();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// Adds the pool under its name; an earlier pool of that name is emptied and replaced.
        /// </summary>
        public void AddPrefabPool(CSPrefabPool pool)
        {
            CSPrefabPool oldPool = FindPrefabPool(pool.f_sName);
            if (oldPool != null)
            {
                oldPool.Poll();
                RemovePrefabPool(pool.f_sName);
            }
            m_dicPool[pool.f_sName] = pool;
        }

        public CSPrefabPool FindPrefabPool(string sName)
        {
            CSPrefabPool pool;
            m_dicPool.TryGetValue(sName, out pool);
            return pool;
        }

        /// <summary>
        /// Drops the pool; its spawned instances are then destroyed, not pooled, on Despawn.
        /// </summary>
        public void RemovePrefabPool(string sName)
        {
            CSPrefabPool pool;
            if (!m_dicPool.TryGetValue(sName, out pool))
            {
                return;
            }
            m_dicPool.Remove(sName);
            ForgetSpawned(pool);
        }

        /// <summary>
        /// Before a scene load: every pool is emptied and dropped.
        /// </summary>
        public void OnPreLoadLevel()
        {
            foreach (CSPrefabPool pool in m_dicPool.Values)
            {
                pool.Poll();
            }
            m_dicPool.Clear();
            m_dicSpawned.Clear();
            m_dicSpawnSerial.Clear();
        }

        /// <summary>
        /// Creates uCount idle instances in the named pool ahead of use.
        /// </summary>
        public void InitSpawn(string sName, int uCount)
        {
            CSPrefabPool pool = FindPrefabPool(sName);
            if (pool != null)
            {
                pool.PreSpawn(uCount);
            }
        }

        /// <summary>
        /// An active instance from the named pool, or null when there is no such pool or it is at
        /// its limit.
        /// </summary>
        public static GameObject Spawn(string sName)
        {
            CSPoolManager mgr = f_instance;
            CSPrefabPool pool = mgr.FindPrefabPool(sName);
            if (pool == null)
            {
                return null;
            }

            GameObject go = pool.Spawn();
            if (go != null)
            {
                mgr.m_dicSpawned[go] = pool;
                mgr.m_dicSpawnSerial[go] = ++mgr.m_uSpawnSerial;
            }
            return go;
        }

        /// <summary>
        /// Gives a spawned instance back to its pool. Any other live object is destroyed; a
        /// despawned instance or a destroyed object is left alone.
        /// </summary>
        public static void Despawn(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            CSPoolManager mgr = f_instance;
            CSPrefabPool pool;
            if (mgr.m_dicSpawned.TryGetValue(go, out pool))
            {
                mgr.m_dicSpawned.Remove(go);
                mgr.m_dicSpawnSerial.Remove(go);
                pool.Despawn(go);
                return;
            }

            if (mgr.IsPooled(go))
            {
                return;
            }
            Object.Destroy(go);
        }

        /// <summary>
        /// Despawns the object after fSeconds of game time, then calls callback with it. Nothing
        /// happens if by then the instance was despawned already (and maybe spawned again).
        /// </summary>
        public static void DespawnAfterSeconds(GameObject go, float fSeconds, DespawnCallBackDelegate callback = null)
        {
            if (go == null)
            {
                return;
            }

            CSPoolManager mgr = f_instance;
            int uSerial;
            if (!mgr.m_dicSpawnSerial.TryGetValue(go, out uSerial))
            {
                uSerial = -1;
            }

            CSTick tick = null;
            TickDelegate func = delegate()
            {
                SCR_TickMgr.UnRegisterTick(tick);
                if (go == null)
                {
                    return;
                }

                int uCurSerial;
                if (uSerial >= 0 && (!mgr.m_dicSpawnSerial.TryGetValue(go, out uCurSerial) || uCurSerial != uSerial))
                {
                    return;
                }

                Despawn(go);
                if (callback != null)
                {
                    callback(go);
                }
            };
            tick = SCR_TickMgr.RegisterTick(func, (int)(fSeconds * 1000f));
        }

        private bool IsPooled(GameObject go)
        {
            foreach (CSPrefabPool pool in m_dicPool.Values)
            {
                if (pool.IsIdle(go))
                {
                    return true;
                }
            }
            return false;
        }

        private void ForgetSpawned(CSPrefabPool pool)
        {
            List<GameObject> lstGo = new List<GameObject>();
            foreach (KeyValuePair<GameObject, CSPrefabPool> kv in m_dicSpawned)
            {
                if (kv.Value == pool)
                {
                    lstGo.Add(kv.Key);
                }
            }
            for (int i = 0; i < lstGo.Count; ++i)
            {
                m_dicSpawned.Remove(lstGo[i]);
                m_dicSpawnSerial.Remove(lstGo[i]);
            }
        }
    }
}
