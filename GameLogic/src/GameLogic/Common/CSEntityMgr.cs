/*
 * Hands out integer IDs for entities and maps them back, through a lazily created singleton.
 * CreateEntityId registers an entity under the next counter value, DestroyEntityId removes that
 * mapping, and GetEntityById looks an entity up, returning null for unknown IDs.
 */
using System.Collections.Generic;
using GameLogic.Entity;
using UnityEngine;

namespace GameLogic.Common
{
    class CSEntityMgr
    {
        private static CSEntityMgr ms_Inst;
        private Dictionary<int,CSBaseEntity> m_dicEntity;
        /// <summary>
        /// Last ID issued. It starts at 0, so the first entity gets 1, and an ID is not handed out
        /// again after it is removed.
        /// </summary>
        private int m_globalID;

        private CSEntityMgr()
        {
            m_dicEntity = new Dictionary<int, CSBaseEntity>();
        }

        public static CSEntityMgr f_Inst
        {
            get
            {
                if (ms_Inst == null)
                {
                    ms_Inst = new CSEntityMgr();
                }
                return ms_Inst;
            }
        }
        public int CreateEntityId(CSBaseEntity entity)
        {
            int entityID = -1;
            // ContainsValue scans every entry. An entity that is already registered gets -1 and is
            // not added a second time.
            if (m_dicEntity.ContainsValue(entity))
            {
                Debug.LogError("该对象尚未被对象管理器回收，无法注册");
            }
            else
            {
                entityID = ++m_globalID;
                m_dicEntity.Add(entityID, entity);
            }
            return entityID;
        }

        public void DestroyEntityId(int entityID)
        {
            if (!m_dicEntity.ContainsKey(entityID))
            {
                Debug.LogError("该ID已被对象管理器回收");
                return;
            }
            m_dicEntity.Remove(entityID);
        }

        public  CSBaseEntity GetEntityById(int entityID)
        {
            if(!m_dicEntity.ContainsKey(entityID))
                return null;
            return m_dicEntity[entityID];
        }
    }
}
