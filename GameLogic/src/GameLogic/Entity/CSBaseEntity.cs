/*
 * Base for battle entities. It reads position and radius from a wrapped IBaseEntity, keeps the
 * entity's membership in a team grid layer, and keeps the list of entities in its view.
 * InitMeshInfo must run first. After that, OnLateUpdate pushes the entity into its layer each
 * frame and rebuilds grid info after a view-range change. AddViewRange and RemoveViewRange
 * maintain the view list and call virtual hooks for subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Scene.BattleScene.Team;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;

namespace GameLogic.Entity
{
	abstract class CSBaseEntity
    {
        protected int m_uEntityId = 0;
        protected bool m_bIsPlayer = false;//判断是否为玩家，true为玩家，false为敌对
        private IBaseEntity m_entity;
        private CSBaseEntityProperty m_property;

        private List<CSBaseEntity> m_lstViewRange = new List<CSBaseEntity>();

        private CSPosition m_vec2LastGridPos;
        private CSTeamMeshGridList m_curLayer;
        private List<CSTeamMeshGridList> m_lstRegardfulLayer;

        //是否在视野范围内
        private bool m_bInView = false;
        private bool m_bLastVisibleState = false;

        //是否发生了视野范围修改
        private bool m_bChangeRange = false;

        /// <summary>是否已经从gridMesh中被移除了
        /// </summary>
        private bool m_bRemoveInLayer = false;

        /// <summary>
        /// A null entity leaves m_entity unset, so the base f_position and f_fRadius then need a
        /// subclass override.
        /// </summary>
        public CSBaseEntity(IBaseEntity entity)
        {
            if (entity != null)
            {
                m_entity = entity;
            }
        }

        /// <summary>
        /// Must be called before ChangeViewRange, which uses the property.
        /// </summary>
        protected void SetProperty(CSBaseEntityProperty property)
        {
            m_property = property;
        }

        public void InitMeshInfo(CSTeamMeshGridList curLayer, List<CSTeamMeshGridList> lstRegardfulLayer)
        {
            m_curLayer = curLayer;
            m_lstRegardfulLayer = lstRegardfulLayer;
            // Passes true on first setup; ReAddToLayer and OnLateUpdate pass false.
            m_curLayer.UpdateMember(this, true);
            m_bRemoveInLayer = false;

            OnInitMeshInfo();
        }

        public void RemoveInLayer()
        {
            // Without a layer, before InitMeshInfo, this does nothing and the removed flag stays
            // false.
            if (m_curLayer != null)
            {
                m_curLayer.RemoveMember(this);
                m_bRemoveInLayer = true;
            }
        }

        public void ReAddToLayer()
        {
            if (m_curLayer != null)
            {
                m_curLayer.UpdateMember(this, false);
                m_bRemoveInLayer = false;
            }
        }

        public void ClearViewRange()
        {
            m_lstViewRange.Clear();
        }

        /// <summary>加入视野范围
        /// </summary>
        public void AddViewRange(CSBaseEntity member)
        {
            // The fort is chosen by the member's side. A member inside that fort's wall is
            // ignored, with no list change and no hook call.
            CSFort fort = (member.m_bIsPlayer ? CSBattleMgr.f_instance.f_playerTeam.f_fort : CSBattleMgr.f_instance.f_enemyTeam.f_fort);
            if (fort != null && fort.CheckInWall(member.f_position))
            {
                return;
            }

            // Duplicates are not added, but the in-view flag and the hook still fire for a member
            // already listed.
            if (!m_lstViewRange.Contains(member))
            {
                m_lstViewRange.Add(member);
            }
            m_bInView = true;

            OnAddViewRange(member);
        }

        /// <summary>移除视野范围
        /// </summary>
        public void RemoveViewRange(CSBaseEntity member)
        {
            CSFort fort = (member.m_bIsPlayer ? CSBattleMgr.f_instance.f_playerTeam.f_fort : CSBattleMgr.f_instance.f_enemyTeam.f_fort);
            if (fort != null && fort.CheckInWall(member.f_position))
            {
                return;
            }

            // Removes only the first match; a member not in the list still triggers the hook.
            for (int i = 0; i < m_lstViewRange.Count; ++i)
            {
                if (m_lstViewRange[i] == member)
                {
                    m_lstViewRange.RemoveAt(i);
                    break;
                }
            }

            OnRemoveViewRange(member);
        }

        public virtual void OnAddViewRange(CSBaseEntity member)
        {

        }

        public virtual void OnRemoveViewRange(CSBaseEntity member)
        {
            
        }

        public virtual void OnInitMeshInfo()
        {

        }

        public virtual void OnLateUpdate()
        {
            // A pending range change runs first, so grid info is rebuilt from the last grid
            // position before the normal membership update. Removed entities skip that update.
            if (m_bChangeRange)
            {
                m_curLayer.ChangeRangeUpdateGridInfo(this, f_lastGridPos);
                m_bChangeRange = false;
            }

            if (m_curLayer != null && !m_bRemoveInLayer)
            {
                m_curLayer.UpdateMember(this, false);
            }
        }

        public void ChangeViewRange(int uAddViewRange)
        {
            // The flag defers the grid rebuild to the next OnLateUpdate.
            m_bChangeRange = true;
            m_property.ChangeViewRange(uAddViewRange);
        }
        public virtual Vector3 GetNearestPos(Vector3 vec3Pos)
        {
            return f_position;
        }

        public virtual bool CheckVisible()
        {
            return true;
        }

        public virtual Vector3 f_position
        {
            get { return m_entity.f_position; }
            // The setter discards its value.
            set { }
        }

        public virtual float f_fRadius
        {
            get { return m_entity.f_fRadius; }
        }

        public CSBaseEntityProperty f_Property
        {
            get
            {
                return m_property;
            }
        }

        public CSPosition f_lastGridPos
        {
            get
            {
                return m_vec2LastGridPos;
            }
            set
            {
                m_vec2LastGridPos = value;
            }
        }

        public List<CSTeamMeshGridList> f_lstRegardfulLayer
        {
            get
            {
                return m_lstRegardfulLayer;
            }
        }

        public List<CSBaseEntity> f_lstViewRange
        {
            get {
                return m_lstViewRange; }
        }

        public bool f_bInView
        {
            // Reading resets the flag: the first read after AddViewRange returns true, and later
            // reads return false until the next add.
            get
            {
                bool temp = m_bInView;
                m_bInView = false;
                return temp;
            }
        }

        public bool f_bLastVisibleState
        {
            get
            {
                return m_bLastVisibleState;
            }
            set
            {
                m_bLastVisibleState = value;
            }

        }

        public int f_uEntityId
        {
            get
            {
                return m_uEntityId;
            }
            set
            {
                m_uEntityId = value;
            }

        }
    }
}
