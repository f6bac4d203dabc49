/*
 * Gives an enemy unit a fan-shaped shockwave skill. When the base cycle chooses a skill,
 * PlayAction turns the unit toward negative x, stops its AI, plays the third skill clip and
 * registers for per-frame updates. OnUpdate then damages living player-team units inside the fan
 * every third frame. A unit that has been hit can be hit again only after the hit list is cleared
 * at the next quarter of the clip. OnUpdate also spawns ground effects at random points in the
 * fan. Once the clip length has elapsed, it resumes AI and unregisters.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using GameLogic.ConcretEntity;
using GameLogic.Config;
using GameLogic.Fight;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Guide;
using GameEngine.TimeMgr;
using GameEngine.Tick;
using GameLogic;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Skill.Framework;
using GameLogic.Config.PassiveSkill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSEnemySuperManAttackRule : CSBaseAttackRule, IUpdateObserver
    {
        /// <summary>
        /// m_uHurtCount counts hit-list clears (0 to 4); m_uIntervalCount is the frame counter for
        /// hits; m_uFxCount counts effect slots.
        /// </summary>
        int m_uHurtCount;
        int m_uIntervalCount;
        int m_uFxCount;
        /// <summary>
        /// m_fTimes is the seconds elapsed since the cast, built from Time.deltaTime. m_fTimeCount
        /// is the skill clip length in the same unit.
        /// </summary>
        float m_fTimes;
        float m_fTimeCount;
        /// <summary>
        /// m_fAngleRange is the minimum dot product with Vector3.left that counts as inside the
        /// fan. m_fHurtRange is the fan's radius.
        /// </summary>
        float m_fAngleRange;
        float m_fHurtRange;
        CSTick m_tickSkill;
        /// <summary>
        /// Units already damaged in the current quarter window.
        /// </summary>
        List<CSBaseSufferer> m_lstHitEnemy;

        public CSEnemySuperManAttackRule(CSBaseAttacker character)
            : base(character)
        {
            m_lstHitEnemy = new List<CSBaseSufferer>();
            CSHeroPassiveSKillValueCfg cfg = CSHeroPassiveSKillValueCfg.GetData("英雄被动扇形冲击波");
            m_fAngleRange = SetAngle(cfg.f_fHurtAngle);
            m_fHurtRange = cfg.f_fHurtRange;
        }

        /// <summary>
        /// Runs every frame while registered; PlayAction registers it. Once m_fTimes passes the
        /// clip length, it restores AI and unregisters itself.
        /// </summary>
        public void OnUpdate()
        {
            if (m_fTimes > m_fTimeCount)
            {
                m_fTimes = 0;
                m_character.ResumeAI(true);
                CSUpdateMgr.UnRegisterUpdate(this);
            }

            // The counter cycles 1, 2, 3, so HitEnemy runs on every third frame.
            if (m_uIntervalCount >= 3)
            {
                HitEnemy();
                m_uIntervalCount = 1;
            }
            else
            {
                m_uIntervalCount++;
            }

            m_fTimes += Time.deltaTime;

            // The hit list is cleared at 0, T/4, T/2 and 3T/4, where T is the clip length, and
            // then no more. With T = 2 s the clears happen at 0, 0.5, 1.0 and 1.5 s, so each unit
            // can take at most four hits.
            if (m_fTimes >= m_fTimeCount / 4f * m_uHurtCount && m_uHurtCount < 4)
            {
                m_lstHitEnemy.Clear();
                m_uHurtCount++;
            }

            // There is one effect slot per 0.1 s, and at most one opens per frame. Slots up to 5
            // only advance the counter, so effects spawn from 0.5 s to 1.9 s, which is at most 15
            // effects.
            if (m_fTimes >= 0.1f * m_uFxCount && m_uFxCount < 20)
            {
                m_uFxCount++;
                if (m_uFxCount <= 5)
                { return; }
                if (m_character != null)
                {
                    Vector3 pos = RetFxPoint(m_character.f_position);
                    float scale = CSBattleValueCfg.GetData("英雄落地特效缩放").f_fNum;
                    CSEffectControler.CreateParticleEffect("Hero16GongjiShaoshe", pos, 1, scale);
                }

            }
        }

        /// <summary>
        /// Samples up to 50 random points in a box that spans from hurt-range behind the character
        /// up to the character on x, and ±3 on z. It returns the first point inside the fan, or
        /// Vector3.zero if no sample is accepted.
        /// </summary>
        Vector3 RetFxPoint(Vector3 characterPos)
        {
            Vector3 Vec3Pos = Vector3.zero;
            int uCount = 0;
            do
            {
                uCount++;
                float x = UnityEngine.Random.Range(characterPos.x - m_fHurtRange, characterPos.x);
                float z = UnityEngine.Random.Range(characterPos.z - 3, characterPos.z + 3);
                Vector3 vecPoint = new Vector3(x, 0.15f, z);

                Vector3 origin = new Vector3(characterPos.x, 0f, characterPos.z);
                Vector3 myTransPos = vecPoint - origin;
                Vector3 dir = myTransPos.normalized;

                float fDistance = (characterPos - vecPoint).magnitude;
                float abset = Vector3.Dot(Vector3.left, dir);

                if (abset >= m_fAngleRange && fDistance <= m_fHurtRange)
                {
                    Vec3Pos = vecPoint;
                    uCount = 0;
                    break;
                }
            } while (uCount < 50);

            return Vec3Pos;
        }

        /// <summary>
        /// Targets are the player team's floor, sky and under member lists. The fan test uses the
        /// direction in the XZ plane but a full 3D distance.
        /// </summary>
        void HitEnemy()
        {
            List<List<CSBaseSufferer>> enemyList = new List<List<CSBaseSufferer>>();
            CSTeam enemyTeam = CSBattleMgr.f_instance.f_playerTeam;
             enemyList.Add(enemyTeam.f_lstFloorMembers);
             enemyList.Add(enemyTeam.f_lstSkyMembers);
             enemyList.Add(enemyTeam.f_lstUnderMembers);
            for (int i = 0; i < enemyList.Count; i++)
            {
                for (int j = 0; j < enemyList[i].Count; j++)
                {
                    CSBaseSufferer enemy = enemyList[i][j];
                    if (!(enemy.f_bIsDie || m_lstHitEnemy.Contains(enemy) || m_character == null))
                    {
                        Vector3 origin = new Vector3(enemy.f_position.x, 0f, enemy.f_position.z);
                        Vector3 originPos = new Vector3(m_character.f_position.x, 0, m_character.f_position.z);
                        Vector3 myTransPos = origin - originPos;
                        Vector3 curDir = myTransPos.normalized;
                        float mandis = (m_character.f_position - enemy.f_position).magnitude;
                        float abset = Vector3.Dot(Vector3.left, curDir);
                        if (abset >= m_fAngleRange && mandis <= m_fHurtRange)
                        {
                            DoHit(enemy, curDir, Vector3.zero);
                        }
                    }
                }
            }
        }
        
       /// <summary>
       /// For a skill, the base clip handling is replaced by the shockwave setup. The counters
       /// reset before registering so that OnUpdate starts from time 0, with the first hit on the
       /// third frame and the first effect slot at 1.
       /// </summary>
       protected override void PlayAction()
        {
           if (m_bIsDoSkill)
           {
               if (m_tickSkill != null)
               {
                   Debug.LogError("重复释放技能");
               }
               m_uHurtCount = 0;
               m_fTimes = 0;
               m_uIntervalCount = 1;
               m_uFxCount = 1;
               m_character.f_quaRotation = Quaternion.LookRotation(Vector3.left);
               m_fTimeCount = m_character.GetClipLength(EActionState.eAS_Skill03);
               m_character.StopAI();
               m_character.PlayAni(EActionState.eAS_Skill03,false);
               CSUpdateMgr.RegisterUpdate(this);
               return;
           }
            base.PlayAction();
        }

        /// <summary>
        /// Turns the fan's full angle into a dot-product threshold, linear in the half-angle. For
        /// example, 120° gives half 60 and a threshold of 1 - 60/90 ≈ 0.33. 240° gives half 120 and
        /// a threshold of -(30/90) ≈ -0.33.
        /// </summary>
        float SetAngle(float fAngle)
        {
            fAngle = fAngle / 2;
            float flag = 0;
            if (fAngle < 90)
            {
                flag = 1 - fAngle / 90;
            }
            else
            {
                flag = -((fAngle - 90) / 90);
            }
            return flag;
        }

        /// <summary>
        /// Damage comes from the hero skill attack for this model. The target is recorded so it is
        /// skipped until the next quarter clear.
        /// </summary>
        void DoHit(CSBaseSufferer target, Vector3 vecDir, Vector3 vecPos)
        {
            float hurt = CSHeroSkillProperty.GetOneSkillAtk(m_character.f_sModelName, true);
            target.Hurt(m_character, vecDir, vecPos, 0, true, hurt, false, "英雄1", " ", 1);
            m_lstHitEnemy.Add(target);
        }

        /// <summary>
        /// Unlike the base, this does not call CanStartAttack.
        /// </summary>
        public override void OnDie()
        {
            if (m_tickSkill != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSkill);
            }
            m_tickSkill = null;
        }

        public override void OnRest()
        {
            if (m_tickSkill != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSkill);
            }
            m_tickSkill = null;
        }
    }
}
