/*
 * Runs a timed cone attack for a hero. The constructor turns the configured angle into a
 * dot-product threshold, starts the clock and registers for updates, and OnUpdate then drives
 * everything until fTimeCount seconds have passed. Every third frame, HitEnemy hurts living
 * enemies inside the +x cone and range and records them in m_lstHitEnemy. That list is emptied at
 * each quarter of the duration so the same enemy can be hit again, while particle effects appear
 * at random points inside the cone. At the end the owner's skilling flag and the super state are
 * reset and the object unregisters.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.InitData;
using GameLogic.Buff;
using GameLogic.Fight.Attacker;
using GameLogic.SuperMan;
using GameEngine.TimeMgr;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    class CSSectorPassive : IUpdateObserver
    {
        //合作Team
        private CSTeam m_targetTeam;
        //英雄
        private CSBaseSufferer m_battler;
        //技能作用角度
        private float m_fAngleRange;
        //冲击波时间检测点
        private CSTimeCheckPoint m_timeCheckPoint;
        //伤害值
        private int m_uDmg;
        //英雄作用范围
        private float m_fHurtRange;
        //被命中的敌人
        List<CSBaseSufferer> m_lstHitEnemy;
        //时间统计
        private float m_fTimes;
        //时间间隔计数
        private int m_uIntervalCount = 1;
        //受伤次数
        private int m_uHurtCount = 1;
        //表情
        private int m_uFxCount = 1;     
        //释放技能时间
        private float m_fTimeCount ;
        //方向
        private Vector3 m_dir;

        private CSFunctionPassiveSkillOp m_csPassiveSkillOp;
        /// <summary>
        /// fTimeCount is the lifetime in seconds, and the checkpoint created below marks the start
        /// of the first frame's elapsed time.
        /// </summary>
        public CSSectorPassive( CSHeroPassiveSKillValueCfg cfg, CSBaseSufferer battler, CSTeam targetTeam,CSFunctionPassiveSkillOp passiveSkill, float fTimeCount)
        {
            m_csPassiveSkillOp = passiveSkill;
            m_fTimeCount = fTimeCount;
            m_lstHitEnemy = new List<CSBaseSufferer>();
            m_targetTeam = targetTeam;
            m_battler = battler;

            // The cone always faces +x, whatever way the hero faces.
            m_dir = Vector3.right;

            //扇形角度
            m_fAngleRange = SetAngle(cfg.f_fHurtAngle);
            m_uDmg = (int)cfg.f_fHurtScale;
            m_fHurtRange = cfg.f_fHurtRange;
            CSUpdateMgr.RegisterUpdate(this);
            m_timeCheckPoint = new CSTimeCheckPoint();

            //声音
            I_Unity2Dll.PlaySound("英雄技能");
        }

        public void OnUpdate()
        {
            // The end check runs before this frame's hit and effect steps, and it does not return,
            // so those steps still run on the final frame.
            if (m_fTimes > m_fTimeCount)
            {
                m_csPassiveSkillOp.f_bIsSkilling = false;
                // Super state is turned on only when no skill release is reported.
                bool b =CSHeroPassiveSkillOpMgr.IsReleaseSkill();
                bool bl = false;
                if (b)
                {
                    bl = false;
                }
                else
                {
                    bl = true;
                }

                CSSuperMan.ms_Instance.ChangeSuperState(bl);
             
                m_fTimes = 0f;
                CSSuperMan.ms_Instance.Clear();
                CSUpdateMgr.UnRegisterUpdate(this);
            }                       

            //命中敌方
            if (m_uIntervalCount >= 3)
            {
                // The counter goes 1, 2, 3, so a scan happens on the third frame and every third
                // frame after, each time before this frame's elapsed time is added.
                HitEnemy();                             
                m_uIntervalCount = 1;
            }
            else
            {
                m_uIntervalCount++;
            }
            m_fTimes += m_timeCheckPoint.GetElapse();
            m_timeCheckPoint.SetCheckPoint();

            //受伤次数
            if (m_fTimes >= m_fTimeCount / 4 * m_uHurtCount&& m_uHurtCount<4)
            {
                // m_uHurtCount goes from 1 to 4, so the list is cleared at most three times, at a
                // quarter, half and three quarters of fTimeCount. With 2 seconds that is 0.5, 1.0
                // and 1.5, giving four windows in which each enemy can be hit once.
                m_lstHitEnemy.Clear();
                m_uHurtCount++;
            }
            //表情
            if (m_fTimes >= 0.1f * m_uFxCount && m_uFxCount < 20)
            {
                // m_uFxCount stops at 20 and only counts 6 to 20 spawn an effect, so at most 15
                // effects appear, about one per 0.1 seconds from 0.5 to 1.9 seconds, never more
                // than one per frame.
                m_uFxCount++;
                if (m_uFxCount > 5)
                {
                    CSCharacter cha = m_battler as CSCharacter;
                    if (cha != null)
                    {
                        Vector3 pos=RetFxPoint(cha.f_position);
                        float scale = CSBattleValueCfg.GetData("英雄落地特效缩放").f_fNum;
                        CSEffectControler.CreateParticleEffect("Hero16GongjiShaoshe", pos, 1f, scale);
                    }
                }
            }
        }

        //命中敌方
        private void HitEnemy()
        {
            // Gathering the three lists lets floor, sky and under members be scanned by one loop,
            // and enemies already in m_lstHitEnemy are skipped until the next quarter clear.
            List<List<CSBaseSufferer>> lstMembers = new List<List<CSBaseSufferer>>();
            lstMembers.Add(m_targetTeam.f_lstFloorMembers);
            lstMembers.Add(m_targetTeam.f_lstSkyMembers);
            lstMembers.Add(m_targetTeam.f_lstUnderMembers);
            for (int i = 0; i < lstMembers.Count; i++)
            {
                for (int j = 0; j < lstMembers[i].Count; j++)
                {
                    CSBaseSufferer sufferer = lstMembers[i][j];
                    if (sufferer.f_bIsDie == false && !m_lstHitEnemy.Contains(sufferer))
                    {
                        CSCharacter character = m_battler as CSCharacter;
                        if (character != null)
                        {
                            // Direction is measured on the ground plane, but distance includes
                            // height.
                            Vector3 toTarget = new Vector3(sufferer.f_position.x, 0, sufferer.f_position.z);
                            Vector3 toSelf = new Vector3(character.f_position.x, 0, character.f_position.z);
                            Vector3 dir = (toTarget - toSelf).normalized;
                            float dis = (character.f_position - sufferer.f_position).magnitude;
                            // Both vectors are unit length, so the dot product is the cosine of
                            // the ground-plane angle from +x: 1 ahead, 0 to the side, -1 behind. A
                            // target at the hero's exact x and z normalizes to zero and scores 0.
                            float angle = Vector3.Dot(m_dir, dir);

                            // The target must lie within the cone (dot product at or above the
                            // threshold) and no farther than f_fHurtRange.
                            if (angle >= m_fAngleRange && dis <= m_fHurtRange)
                            {
                                //命中目标
                                DoHit(sufferer, dir, Vector3.zero);
                            }
                        }
                    }
                }
            }
        }

        //命中
        private void DoHit(CSBaseSufferer target, Vector3 vecDir, Vector3 vecPos)
        {
            // Damage is the hero's skill attack looked up by model name. The battler goes in as
            // the attacker through an as cast, so a battler that is not a CSBaseAttacker is passed
            // as null.
            float fharm = CSHeroSkillProperty.GetOneSkillAtk(m_battler.GetModelName(), true);
            target.Hurt(m_battler as CSBaseAttacker, vecDir, vecPos, 0, true, fharm, false, "英雄1", " ");
            m_lstHitEnemy.Add(target);
        }

        //设置角度
        private float SetAngle(float fAngle)
        {
            // The configured angle is the full cone width. Halving it gives the angle on each side
            // of +x, which maps linearly onto the dot-product scale: half-angle 0 gives 1, 90
            // gives 0, and 180 gives -1. For example, a 60-degree cone gives 1 - 30/90 ≈ 0.67.
            fAngle /= 2;

            float angle;
            if (fAngle < 90)
            {
                angle = 1 - (fAngle / 90);
            }
            else
            {
                angle = -((fAngle - 90) / 90);
            }
            return angle;
        }
        //得到随机点范围内的一点
        private Vector3 RetFxPoint(Vector3 characterPos)
        {
            // Up to 50 random samples are tried, and the first that passes the cone and range test
            // is used. The distance runs from the hero's full position to a point at height 0.15,
            // so the hero's height counts toward the range.
            Vector3 pos = Vector3.zero;
            int i = 0;
            do
            {
                i++;
                // Samples lie ahead of the hero in x and within 3 units either side in z, then are
                // filtered by the same cone and range test used for hits.
                float x = UnityEngine.Random.Range(characterPos.x, characterPos.x+m_fHurtRange);
                float z = UnityEngine.Random.Range(characterPos.z - 3, characterPos.z + 3);
                Vector3 temp = new Vector3(x, 0.15f, z);

                Vector3 toSelf = new Vector3(characterPos.x, 0, characterPos.z);
                Vector3 dir = (temp - toSelf).normalized;
                float dis = (characterPos - temp).magnitude;
                float angle = Vector3.Dot(m_dir, dir);
                if (angle >= m_fAngleRange && dis <= m_fHurtRange)
                {
                    pos = temp;
                    i = 0;
                    break;
                }
            } while (50 > i);


            // After 50 failed tries this returns Vector3.zero, so the effect appears at the world
            // origin.
            return pos;
        }
    }
}
