/*
 * Plays a monster's laser in two phases driven by the update manager. DoMagic loads the path and
 * config values and registers. OnUpdate first moves the beam from the start point along the
 * start-to-second direction until it is no longer above the second point's height. It then sweeps
 * the beam along the given direction for range/speed seconds, damaging target-team members on the
 * way. Each target is hit at most once per cast, and the cast stops early if the caster dies.
 */
using System.Collections.Generic;
using GameEngine.TimeMgr;
using GameLogic.Config;
using GameLogic.ConcretEntity.Monster;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using UnityEngine;


    namespace GameLogic.Fight.Magic
{
    class CSLaserShockWaveMagic:IUpdateObserver
    {
        private CSMonster m_Monster;//施法者
        private Vector3 m_vecCurPos;//激光当前位置
        private Vector3 m_vecSecondPos;//激光到达位置

        private float m_fScope;//范围
        private float m_fSpeed;//速度
        private float m_fRange;//距离
        private Vector3 m_moveDir;//方向
        /// <summary>
        /// A percentage of the target's max HP, not a flat amount; see DoHit.
        /// </summary>
        private int m_uDmg;//伤害
        private List<CSBaseSufferer> m_lstHitEnemy;//被击之过的对象
        /// <summary>
        /// Seconds elapsed in the current phase; reset when the descent ends and when the sweep
        /// finishes.
        /// </summary>
        private float m_fTimes;//次数
        private CSTeam m_targetTeam;//目标阵营
        private bool m_bPlaying;//true while the laser plays, false once the sweep ends
        private Vector3 m_LaunchDir;//发射方向
        /// <summary>
        /// Phase flag: true while the beam descends toward the second point, false during the
        /// sweep.
        /// </summary>
        private bool m_bFirstToSecond = true;

        private CSTimeCheckPoint m_timeCheckPoint;

        public CSLaserShockWaveMagic(CSMonster monster)
        {
            m_Monster = monster;
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        public void DoMagic(Vector3 firstPos,Vector3 secondPos,Vector3 dir, CSTeam targetTeam,CSShockWaveMagicCfg cfg)
        {
            // True while playing; turns false when the sweep ends.
            m_bPlaying = true;
            m_vecCurPos = firstPos;
            m_vecSecondPos = secondPos;
            m_LaunchDir = (secondPos-firstPos).normalized;
            m_bFirstToSecond = true;
            // A fresh list per cast, so targets hit by an earlier cast can be hit again.
            m_lstHitEnemy = new List<CSBaseSufferer>();
            m_moveDir = dir;

            m_targetTeam = targetTeam;
            m_fScope = cfg.scope;
            m_fSpeed = cfg.speed;
            m_fRange = cfg.range;
            m_uDmg = cfg.dmg;

            CSUpdateMgr.RegisterUpdate(this);
            m_timeCheckPoint.SetCheckPoint();
        }

        public void OnUpdate()
        {
            // If the caster dies, the cast stops at once without finishing the sweep.
            if (m_Monster.f_bIsDie)
            {
                m_fTimes = 0;
                CSUpdateMgr.UnRegisterUpdate(this);
                return;
            }

            if (m_bFirstToSecond)
            {
                // The descent ends on the first frame the beam is at or below the second point's
                // height; each step uses a value looked up from CSSkillValueCfg, tripled, as its
                // speed.
                if (m_vecCurPos.y > m_vecSecondPos.y)
                {
                    m_vecCurPos += m_LaunchDir * m_timeCheckPoint.GetElapse() * (float)CSSkillValueCfg.GetData("激光发射速度").num * 3;
                }
                else
                {
                    m_fTimes = 0;
                    m_bFirstToSecond = false;
                }
            }
            else
            {
                // Sweep length in seconds is range/speed, e.g. range 10 at speed 5 gives 2
                // seconds. HitEnemy runs before each move, so the position reached by the last
                // move is never checked.
                if (m_fTimes >= m_fRange/m_fSpeed)
                {
                    m_fTimes = 0;
                    m_bPlaying = false;
                    CSUpdateMgr.UnRegisterUpdate(this);
                    return;
                }

                HitEnemy();
                m_vecCurPos += m_moveDir * m_timeCheckPoint.GetElapse()*m_fSpeed;
            }

            // This is added even on the frame the descent ends, so the sweep timer starts with
            // that frame's elapsed time.
            m_fTimes += m_timeCheckPoint.GetElapse();
            m_timeCheckPoint.SetCheckPoint();
        }

        private void HitEnemy()
        {
            for (int i = 0; i < m_targetTeam.f_lstFloorMembers.Count; i++)
            {
                CSBaseSufferer enmeyTarget = m_targetTeam.f_lstFloorMembers[i];
                if (enmeyTarget.f_bIsDie)
                    continue;
                if (m_lstHitEnemy.Contains(enmeyTarget))
                    continue;
                // Distance is measured on the XZ plane only, and m_fScope acts as a diameter: with
                // scope 4, a target 1.9 units away horizontally is hit and one 2 units away is
                // not.
                float fScope = (new Vector3(m_vecCurPos.x, 0, m_vecCurPos.z) - new Vector3(enmeyTarget.f_position.x, 0, enmeyTarget.f_position.z)).magnitude;
                if (fScope < m_fScope / 2)
                {
                    // The hit direction points from the beam to the target and includes height.
                    var dir = enmeyTarget.f_position - m_vecCurPos;
                    DoHit(enmeyTarget, dir.normalized, Vector3.zero);
                }
            }
        }

        private void DoHit(CSBaseSufferer target, Vector3 vecDir, Vector3 vecPos)
        {
            var uMax = target.f_Property.m_fMaxHP;
            // Damage is m_uDmg percent of max HP, cast to int: dmg 20 against 500 max HP deals
            // 100. The attacker argument is null.
            target.Hurt(null, vecDir, vecPos, 0f, true, (int)(m_uDmg * uMax / 100), false, " ", " ", 1.0f);
            // Recording the target here is what limits it to one hit per cast.
            m_lstHitEnemy.Add(target);
        }

        public bool f_bPlaying
        {
            get 
            { 
                return m_bPlaying;
            }
        }
    } 
}
