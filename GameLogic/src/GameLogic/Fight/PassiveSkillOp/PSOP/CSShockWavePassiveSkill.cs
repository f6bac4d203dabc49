/*
 * Runs one shock wave that damages enemies in a vertical band until its time limit is reached. The
 * constructor spawns the bullet prefab, offsets it, reads the hurt range and damage percent from
 * config, and registers for updates. Each update damages every living member of the target team's
 * floor, sky and under lists whose x lies within half the hurt range of the bullet. Each target is
 * hit at most once per wave, for a percentage of its max HP. When the elapsed time reaches
 * m_fTimeCount, the wave unregisters, destroys the bullet and clears the owning op's skilling
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.InitData;
using GameLogic.Buff;
using GameLogic.ConcretEntity.Character;
using GameLogic.SuperMan;
using GameLogic.Fight.MagicEffect;
using GameLogic.Config.PassiveSkill;
using GameEngine.TimeMgr;
using GameEngine.Tick;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    class CSShockWavePassiveSkill : IUpdateObserver
    {
        //被命中的敌人
        List<CSBaseSufferer> m_lstHitEnemy;
        //冲击波时间检测点
        private CSTimeCheckPoint m_timeCheckPoint;
        //冲击子弹
        private IBullet m_bullet;
        //目标阵营
        private CSTeam m_targetTeam;
        //技能特效control
        private CSTick m_SkillTick;
        //攻击范围
        private float m_fHurtRange;
        //伤害值
        private int m_uDmg;
        //时间统计
        private float m_fTimes;
        //释放技能时间
        private float m_fTimeCount = 3f;

        private CSFunctionPassiveSkillOp m_csPassiveSkillOp;
        public CSShockWavePassiveSkill(Vector3 startPos, CSTeam targetTeam, CSHeroPassiveSKillValueCfg cfg, string sPrafabName,CSFunctionPassiveSkillOp passiveSkill)
        {           
            m_csPassiveSkillOp = passiveSkill;
            GameObject childGo;
            //冲击波子弹
            m_bullet = CSPrefabMgr.CreateBullet(sPrafabName, out childGo, 1);

            // The bullet moves back by its own radius and up by 0.5; for example, a start x of 7
            // with bullet radius 1 gives x=6.
            startPos += new Vector3(-m_bullet.f_fRadius, 0.5f, 0);
            m_bullet.f_position = startPos;

            m_lstHitEnemy = new List<CSBaseSufferer>();
            m_targetTeam = targetTeam;
            m_fHurtRange = cfg.f_fHurtRange;
            // The hurt scale is truncated to an integer percent of max HP; for example, 12.7
            // becomes 12.
            m_uDmg = (int)cfg.f_fHurtScale;
            CSUpdateMgr.RegisterUpdate(this);
            m_timeCheckPoint = new CSTimeCheckPoint();
        }

        public  void OnUpdate()
        {
            // The time check comes before any hits, so the frame that ends the wave deals no
            // damage.
            if (m_fTimes >= m_fTimeCount)
            {                
                m_fTimes = 0f;
                CSUpdateMgr.UnRegisterUpdate(this);
                m_bullet.DestroyBullet();
                //技能释放完后状态改变
                m_csPassiveSkillOp.f_bIsSkilling = false;
                return;
            }
            //命中敌方
            HitEnemy();
            // Each frame reads the time since the last checkpoint and then resets it, so m_fTimes
            // grows by the frame's elapsed time only.
            m_fTimes += m_timeCheckPoint.GetElapse();
            m_timeCheckPoint.SetCheckPoint();
        }
        /// <summary>
        /// 命中敌方
        /// </summary>
        private void HitEnemy()
        {
            // The three layer lists are gathered into a new list on every update so one loop can
            // scan them all.
            List<List<CSBaseSufferer>> lstMembers = new List<List<CSBaseSufferer>>();
            lstMembers.Add(m_targetTeam.f_lstFloorMembers);
            lstMembers.Add(m_targetTeam.f_lstSkyMembers);
            lstMembers.Add(m_targetTeam.f_lstUnderMembers);
            for (int i = 0; i < lstMembers.Count; i++)
            {
                for (int j = 0; j < lstMembers[i].Count; j++)
                {
                    CSBaseSufferer sufferer = lstMembers[i][j];
                    // m_lstHitEnemy stops a target from taking damage again on later frames while
                    // it stays inside the band.
                    if (sufferer.f_bIsDie == false && !m_lstHitEnemy.Contains(sufferer))
                    {
                        float betweenX = Mathf.Abs(m_bullet.f_position.x - sufferer.f_position.x);

                        // Only horizontal distance counts, and the bound is strict; with a hurt
                        // range of 4 and the bullet at x=6, targets with x strictly between 4 and
                        // 8 are hit.
                        if (betweenX < m_fHurtRange / 2)
                        {
                            //命中目标
                            Vector3 dir = sufferer.f_position - m_bullet.f_position;
                            // The normalized vector from the bullet to the target is passed as the
                            // hit direction, with a zero vector for the position.
                            DoHit(sufferer, dir.normalized, Vector3.zero);
                        }
                    }
                }
            }

        }

        //命中
        private void DoHit(CSBaseSufferer target, Vector3 vecDir, Vector3 vecPos)
        {
            float fhp = target.f_Property.m_fMaxHP;
            // The damage is the percent times max HP over 100, truncated to an integer; for
            // example, 12 percent of 1000 HP deals 120.
            target.Hurt(null, vecDir, vecPos, 0, true, (int)(m_uDmg*fhp/100), false, " ", " ");
            // The target is recorded only after Hurt returns, which keeps HitEnemy from choosing
            // it again.
            m_lstHitEnemy.Add(target);
        }

        //技能时间技能模糊效果
        private void OnTickSkillBlack()
        {
            //定时器回收
            CSBattleMgr.f_instance.UnRegisterTick(m_SkillTick);
            // The field is cleared after the tick is unregistered, and then the blackout object is
            // hidden.
            m_SkillTick = null;
            SCR_Demo2SceneObj.f_instance._goSkillBlack.SetActive(false);
        }
    }
}
