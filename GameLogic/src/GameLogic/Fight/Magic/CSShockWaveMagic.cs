using System.Collections.Generic;
using UnityEngine;
using GameEngine.TimeMgr;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.Fight.Magic
{
    /// <summary>
    /// A shock wave that runs straight along dir from its start at the configured speed for the
    /// configured range, and hits each living enemy it passes once (within half the scope),
    /// for dmg percent of the enemy's max HP, naming no attacker as the other shock waves do.
    /// bHitFloor and bHitSky pick the layers it hits; each further wave of a volley (uIndex) runs
    /// one scope further.
    /// </summary>
    internal class CSShockWaveMagic : IUpdateObserver
    {
        private IBullet m_bullet;
        private Vector3 m_vecCurPos;
        private Vector3 m_moveDir;
        private CSTeam m_targetTeam;
        private bool m_bHitFloor;
        private bool m_bHitSky;
        private float m_fScope;
        private float m_fSpeed;
        private float m_fRange;
        private int m_uDmg;
        private float m_fMoveDis;
        private List<CSBaseSufferer> m_lstHitEnemy = new List<CSBaseSufferer>();
        private CSTimeCheckPoint m_timeCheckPoint;

        public CSShockWaveMagic(CSBaseAttacker attacker, Vector3 startPos, Vector3 dir, CSTeam targetTeam, CSShockWaveMagicCfg cfg, bool bHitFloor, bool bHitSky, int uIndex)
        {
            m_vecCurPos = startPos;
            m_moveDir = dir;
            m_targetTeam = targetTeam;
            m_bHitFloor = bHitFloor;
            m_bHitSky = bHitSky;
            m_fScope = cfg.scope;
            m_fSpeed = cfg.speed;
            m_fRange = cfg.range + uIndex * cfg.scope;
            m_uDmg = cfg.dmg;
            m_fMoveDis = 0;

            GameObject goBody;
            m_bullet = CSPrefabMgr.CreateBullet(cfg.prefabName, out goBody);
            if (m_bullet != null)
            {
                m_bullet.f_position = startPos;
                if (dir != Vector3.zero)
                {
                    m_bullet.dir = Quaternion.LookRotation(dir);
                }
            }
            m_timeCheckPoint = new CSTimeCheckPoint();
            CSUpdateMgr.RegisterUpdate(this);
        }

        public void OnUpdate()
        {
            if (m_fMoveDis >= m_fRange || m_fSpeed <= 0)
            {
                CSUpdateMgr.UnRegisterUpdate(this);
                if (m_bullet != null)
                {
                    m_bullet.DestroyBullet();
                }
                return;
            }
            float fStep = m_fSpeed * m_timeCheckPoint.GetElapse();
            m_timeCheckPoint.SetCheckPoint();
            m_vecCurPos += m_moveDir * fStep;
            m_fMoveDis += fStep;
            if (m_bullet != null)
            {
                m_bullet.f_position = m_vecCurPos;
            }
            if (m_bHitFloor)
            {
                HitEnemy(m_targetTeam.f_lstFloorMembers);
            }
            if (m_bHitSky)
            {
                HitEnemy(m_targetTeam.f_lstSkyMembers);
            }
        }

        /// <summary>
        /// Distance is measured on the ground plane; the list is copied as a hit may kill.
        /// </summary>
        private void HitEnemy(List<CSBaseSufferer> lstMembers)
        {
            CSBaseSufferer[] arrMembers = lstMembers.ToArray();
            for (int i = 0; i < arrMembers.Length; i++)
            {
                CSBaseSufferer target = arrMembers[i];
                if (target.f_bIsDie || m_lstHitEnemy.Contains(target))
                {
                    continue;
                }
                Vector3 vecDis = new Vector3(target.f_position.x - m_vecCurPos.x, 0, target.f_position.z - m_vecCurPos.z);
                if (vecDis.magnitude < m_fScope / 2)
                {
                    m_lstHitEnemy.Add(target);
                    target.Hurt(null, vecDis.normalized, Vector3.zero, 0f, true, (int)(m_uDmg * target.f_Property.m_fMaxHP / 100), false, " ", " ", 1f);
                }
            }
        }
    }
}
