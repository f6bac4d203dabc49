/*
 * Drives one shock-wave projectile along a precomputed arc, one update tick at a time, and damages
 * nearby enemies as it passes. The constructor spawns the bullet, works out the flight time as
 * range divided by speed, and derives the vertical acceleration and the z speed from it, then
 * registers with the update manager. Each OnUpdate moves the bullet by the difference between the
 * curve position at the current time and at the previous time, then runs HitEnemy. When the flight
 * time runs out, the wave unregisters, spawns an explosion, shakes the camera and releases its
 * bullet and aim effect.
 */
using System.Collections.Generic;
using System.Linq;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Config;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using UnityEngine;
using GameEngine.TimeMgr;
using GameLogic;
using GameLogic.Fight.MagicEffect;
using GameLogic.Common;
using GameLogic.Config.MultiLevelMatEffect;
using GameLogic.Config.PassiveSkill;
using GameLogic.Framework;



namespace GameLogic.Fight.Magic
{
    internal class CSHorizontalShockWaveMagic : IUpdateObserver
    {
        /// <summary>
        /// Targets this wave has already damaged; HitEnemy skips them, so each target is hurt at
        /// most once per wave.
        /// </summary>
        private List<CSBaseSufferer> m_lstHitEnemy;
        private IBullet m_bullet;

        private CSTeam m_targetTeam;
        private GameObject m_goAimEffect;
        private Vector3 m_moveDir;
        private float m_fScope;
        private float m_fLightMove=15;
        private float m_fSpeed;
        private float m_fRange;
        private int m_uDmg;
        /// <summary>
        /// Flight time accumulated so far; m_fLastTime keeps the previous tick's value so each tick
        /// moves only by the step between the two curve positions.
        /// </summary>
        private float m_fTimes;
        private float m_fLastTime;
        private float m_fAccelerationY;
        private float m_fSpeedZ;
        private CSTimeCheckPoint m_timeCheckPoint;
        /// <summary>
        /// 玩家一方
        /// </summary>
        private bool m_bPlayer;
        public CSHorizontalShockWaveMagic(bool bPlayer, Vector3 startPos, Vector3 dir, float fEndZ, GameObject goEfect, CSTeam targetTeam, CSShockWaveMagicCfg cfg, int uIndex)
        {
            m_goAimEffect = goEfect;
            m_bPlayer = bPlayer;
            GameObject goBody = null;
            this.m_bullet = CSPrefabMgr.CreateBullet(cfg.prefabName, out goBody, 1.5f);
            // Shifts the start back by the bullet radius in x and up by 0.5; the acceleration
            // below is solved from this shifted height.
            startPos = startPos + new Vector3(-m_bullet.f_fRadius, 0.5f, 0);
            m_bullet.f_position = startPos;
            m_bullet.dir =Quaternion.LookRotation(dir);
            m_lstHitEnemy = new List<CSBaseSufferer>();
            m_moveDir = dir;
            m_targetTeam = targetTeam;
            m_fScope = cfg.scope;
            m_fSpeed = cfg.speed; 
            // Each later index flies further by the configured spacing: range 20, spacing 5 and
            // index 2 give 30.
            m_fRange = cfg.range + uIndex * CSSkillValueCfg.GetData("横向冲击波间隔距离").num;
            m_uDmg = cfg.dmg;
            CSUpdateMgr.RegisterUpdate(this);
            m_timeCheckPoint = new CSTimeCheckPoint();
            m_fLightMove = 0;
            m_fTimes = 0;
            m_fLastTime = 0;
            float fSpeedTime = m_fRange / m_fSpeed;
            // Vertical acceleration is chosen so the wave reaches y = 0 at the end, with a
            // starting vertical speed equal to m_fSpeed. For example, y 2, speed 10 and flight
            // time 1 give (-2-10)*2/1 = -24.
            m_fAccelerationY = (-startPos.y - m_fSpeed * fSpeedTime) * 2 / (fSpeedTime * fSpeedTime);
            float fZ = fEndZ;
            // fEndZ is a z offset reached at the end of the flight, not an absolute z: range 20
            // and speed 10 give 2 seconds, so fEndZ 4 gives a z speed of 2.
            m_fSpeedZ = fZ / fSpeedTime;
        }
        public void OnUpdate()
        {
            // The constructor zeroes this value, so the first decrement makes it negative and the
            // body runs on every tick.
            m_fLightMove -= Time.fixedDeltaTime;
            if (m_fLightMove<0)
            {
                // End of flight; this is checked before the move, so the last step taken is the
                // one up to the time just at or past range / speed.
                if (m_fTimes >= m_fRange / m_fSpeed)
                {
                    m_fTimes = 0;
                    m_fLastTime = 0;
                    CSUpdateMgr.UnRegisterUpdate(this);

                    GameObject boom = CSEffectControler.CreateParticleEffect("ChongjiboBaozhaEffect", m_bullet.f_position, 1f, 1f);
                    if (CSMultiLevelMatEffect.f_CurEffectComplexLevel == EEffectComplexLevel.eECL_High)
                    {
                        SCR_Heatwave scrHeat = boom.GetComponent<SCR_Heatwave>();
                        if (scrHeat == null)
                        {
                            scrHeat = boom.AddComponent<SCR_Heatwave>();
                        }
                        scrHeat.Init();
                    }
                    CSDll2Unity.ShakeCamera(m_bullet.f_position, 1f);
                    m_bullet.DestroyBullet();
                    GameEngine.Pool.CSPoolManager.Despawn(m_goAimEffect);

                    return;
                }

                // Positions on the curve relative to the start; only the difference from the
                // previous tick's position is applied, so the bullet's start offset is kept.
                float X = m_fSpeed * m_fTimes;
                float Y = m_fSpeed * m_fTimes + m_fAccelerationY * m_fTimes * m_fTimes / 2;
                float Z = m_fSpeedZ * m_fTimes;

                float Oldx = m_fSpeed * m_fLastTime;
                float Oldy = m_fSpeed * m_fLastTime + m_fAccelerationY * m_fLastTime * m_fLastTime / 2;
                float Oldz = m_fSpeedZ * m_fLastTime;
                Vector3 oldPosition = m_bullet.f_position;
                // The player side flies toward +x and the other side is mirrored toward -x; y and
                // z are the same for both sides.
                if (m_bPlayer)
                {
                    m_bullet.f_position += new Vector3(X - Oldx, Y - Oldy, Z - Oldz);
                }
                else
                {
                    m_bullet.f_position += new Vector3(-(X - Oldx), Y - Oldy, Z - Oldz);
                }
                Vector3 dir = m_bullet.f_position - oldPosition;
                // On the first tick both times are 0, so the step is zero and LookRotation would
                // get a zero vector; the old heading is kept instead.
                if (dir != Vector3.zero)
                {
                    m_bullet.dir = Quaternion.LookRotation(dir.normalized);
                }
                m_fLastTime = m_fTimes;
                // Time advances after the move, so each tick's step uses the time measured up to
                // the previous tick; the checkpoint is reset right after reading it so the next
                // elapse starts from now.
                m_fTimes += m_timeCheckPoint.GetElapse(); ;
                m_timeCheckPoint.SetCheckPoint();
                HitEnemy();
            }
        }

        private void HitEnemy()
        {
            // Hit test is a sphere of radius m_fScope around the bullet, against every living
            // floor member of the target team.
            for(int i = 0; i < m_targetTeam.f_lstFloorMembers.Count; i++)
            {
                CSBaseSufferer target = m_targetTeam.f_lstFloorMembers[i];
                if (!target.f_bIsDie)
                {
                    if (!m_lstHitEnemy.Contains(target))
                    {
                        float dis = (m_bullet.f_position - target.f_position).magnitude;
                        if (dis < m_fScope)
                        {
                            Vector3 hitDir = target.f_position - m_bullet.f_position;
                            DoHit(target, hitDir.normalized, Vector3.zero);
                        }
                    }
                }
            }
        }

        private void DoHit(CSBaseSufferer target, Vector3 vecDir, Vector3 vecPos)
        {
            var countCfg = CSSkillValueCfg.GetData("横向冲击波发射个数");
            int count = countCfg.num;
            float fMaxHp = target.f_Property.m_fMaxHP;

            // dmg is a percentage of max HP split over the configured count, and the cast
            // truncates: dmg 30, max HP 1000 and count 3 give 30*1000/300 = 100.
            target.Hurt(null, vecDir, vecPos, 0, true, (int)(m_uDmg * fMaxHp / (100 * count)));
            m_lstHitEnemy.Add(target);
        }
    }
}
