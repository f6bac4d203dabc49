/*
 * Drives a unit's basic attack cycle and its hit effects. The owner calls DoAttack repeatedly. It
 * holds off until a random first-attack delay has passed, then fires an attack whenever its timer
 * is at zero, and restarts that timer once it reaches the longer of the attacker's cooldown and
 * the last played animation. Each firing checks the configured attack skill, lets the character's
 * listed skills try to trigger, then runs the overridable Attack and PlayAction hooks. AddEffect
 * picks a hit effect from soldier or skill config and spawns it on the target.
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
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Skill.Framework;
using GameLogic.Config.PassiveSkill;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.Loader;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSBaseAttackRule
    {
        private static Dictionary<string, List<GameObject>> m_HitEffectData = new Dictionary<string, List<GameObject>>();

        private static Dictionary<string, Dictionary<int, GameObject>> m_SufferHitEffectData = new Dictionary<string, Dictionary<int, GameObject>>();

        protected CSBaseAttacker m_attacker;

        protected CSCharacter m_character;

        // The cure rule's once-per-second heal lock.
        protected int m_uCureLock;

        protected string m_sSkillName;

        protected float m_fAnilength;
        protected float m_fAttackTime;

        protected float m_fSkillAniLength;//技能动作长度

        protected bool m_bIsDoSkill = false;//是否释放技能

        protected bool m_bPlaySkill = false;//当前是否正在播基础攻击技能

        CSHeroFightSkillCfg m_SkillCfg;

        private CSTimeCheckPoint m_timeCheckPoint;

        private CSBaseSufferer m_targetObj;

        private CSTick m_tickFirstAttack = null;

        /// <summary>
        /// Time spent attacking the same target; reset to 0 whenever f_target changes or the attack
        /// cycle is stopped.
        /// </summary>
        private float m_fAttackTargetTime;

        bool m_bFirstAttack = true;   //是否第一次攻击

        /// <summary>
        /// Seconds elapsed in the current attack cycle; DoAttack multiplies it by 1000 to compare
        /// it against millisecond durations. An attack fires only on a call where it is exactly 0.
        /// </summary>
        private float timeCount;
        private bool m_bIsAttack;//是否正在攻击
        /// <summary>
        /// m_character is null when the attacker is not a CSCharacter. In that case no skill name
        /// or skill config is loaded, and later code treats the unit as a plain attacker.
        /// </summary>
        public CSBaseAttackRule(CSBaseAttacker attacker)
        {
            this.m_attacker = attacker;
            this.m_character = attacker as CSCharacter;
            this.m_timeCheckPoint = new CSTimeCheckPoint();
            if (this.m_character != null)
            {
                this.m_sSkillName = this.m_character.f_sSkillName;
                m_SkillCfg = CSHeroFightSkillCfg.GetData(this.m_sSkillName);
            }
        }

        /// <summary>
        /// Called repeatedly while the unit is in attack range. Every return path moves the
        /// checkpoint, so time spent paused or waiting is never counted into the next elapsed
        /// value.
        /// </summary>
        public virtual void DoAttack(bool bIsDoStopMove = false)
        {
            if (m_bPlaySkill)
            {
                m_timeCheckPoint.SetCheckPoint();
                return;
            }

            // Until CanStartAttack clears m_bFirstAttack, no attack fires. The int overload of
            // Random.Range excludes its upper bound, so a configured maximum of 500 gives a delay
            // from 10 to 499.
            if (m_bFirstAttack)
            {
                if (m_tickFirstAttack == null)
                {
                    int uMaxDelay = CSBattleValueCfg.GetData("首次攻击延时").f_uNum;
                    int uDelay = UnityEngine.Random.Range(10, uMaxDelay); // 第一次攻击时间 
                    CSBattleMgr.f_instance.RegisterTick(CanStartAttack, uDelay);
                }
                m_timeCheckPoint.SetCheckPoint();
                return;
            }

            // Stopping movement restarts the cycle. m_bIsAttack is set to false, so this same call
            // begins a new cycle with timeCount still at its current value. Units with the
            // compared AI type keep their current action instead of standing.
            if (bIsDoStopMove)
            {
                if (m_character == null || m_character.f_sAIType != "嘲讽脸")
                {
                    m_attacker.DoActionState(EActionState.eAS_Stand01, false);
                }

                m_bIsAttack = false;
                m_fAttackTargetTime = 0.0f;
            }
            // A cooldown of -1 disables attacking. All cycle state is cleared, so the first real
            // cooldown starts a fresh cycle.
            if (m_attacker.attackCD == -1)
            {
                m_fAttackTime = 0.0f;
                m_bIsAttack = false;
                m_fAttackTargetTime = 0.0f;
                if (m_character == null || m_character.f_sAIType != "嘲讽脸")
                {
                    m_attacker.DoActionState(EActionState.eAS_Stand01, false);
                }
                m_timeCheckPoint.SetCheckPoint();
                return;
            }

            // The cycle lasts at least as long as the last played clip. For example, with attackCD
            // 1000 and a 1200 ms clip, sgTimes is 1200, so the next attack comes 1.2 s after the
            // previous one.
            float sgTimes = this.m_attacker.attackCD;
            if (m_fSkillAniLength > sgTimes)
            {
                sgTimes = m_fSkillAniLength;
            }

            // At the end of the cycle the timer resets to 0 and m_bIsAttack is cleared. The branch
            // below then re-arms it without adding elapsed time, so this call fires the next
            // attack.
            if (this.timeCount * 1000 >= sgTimes)
            {
                m_bIsAttack = false;
                timeCount = 0.0f;
            }

            if (this.m_targetObj != this.m_attacker.f_target)
            {
                m_fAttackTargetTime = 0.0f;
                m_targetObj = m_attacker.f_target;

            }
            else
            {
                m_fAttackTargetTime += m_timeCheckPoint.GetElapse();
            }

            // The first call of a cycle only arms it and leaves timeCount at 0 so the attack fires
            // now. Later calls add elapsed time, which keeps the attack from firing again until
            // the cycle ends.
            if (!m_bIsAttack)
            {
                this.m_bIsAttack = true;
            }
            else
            {
                timeCount += m_timeCheckPoint.GetElapse();
            }

           

            // Both GetElapse calls above read the interval since the previous checkpoint. The
            // checkpoint must move only after both reads.
            m_timeCheckPoint.SetCheckPoint();

            if (timeCount == 0)
            {
                if (m_character != null)
                {
                    // The skill check is skipped only for a unit that is player-controlled and
                    // also has the compared model name. For every other unit, f_bWait is set and
                    // m_bIsDoSkill decides whether PlayAction plays the skill clip or the attack
                    // clip.
                    if (!(m_character.f_sModelName == "英雄") || !m_character.f_bIsPlayer)
                    {
                        m_character.f_bWait = true;
                        m_bIsDoSkill = CSHeroSkillMgr.CheckPlaySkill(m_sSkillName, m_character, m_character.f_target, "攻击");
                    }
                }

                //每次攻击都会检查技能触发
                CheckDoRandomSkill();
                Attack();
                PlayAction();
            }
        }

        /// <summary>
        /// Tries the character's skills in list order and stops at the first one whose DoSkill
        /// returns true, so at most one skill triggers per attack. Returns false for a
        /// non-character attacker or a null list.
        /// </summary>
        private bool CheckDoRandomSkill()
        {
            if (m_character == null)
            {
                return false;
            }
            List<CSBaseSkill> lstSkill = m_character.f_lstSkill;
            if (lstSkill == null)
            {
                return false;
            }
            int uCount = lstSkill.Count;
            for (int i = 0; i < uCount; ++i)
            {
                CSBaseSkill skill = lstSkill[i];
                if (skill.DoSkill())
                {
                    return true;
                }
            }
            return false;
        }


        public virtual void OnSkillBegin(string sSkillName, ESkillType eSkillTyp)
        {

        }
        public virtual void OnSkillEnd(string sSkillName, ESkillType eSkillTyp)
        {

        }

        /// <summary>
        /// Ends the first-attack wait by clearing m_bFirstAttack, and unregisters the stored tick
        /// if one is held. OnDie calls it as well, so a dead unit is no longer held in the wait.
        /// </summary>
        private void CanStartAttack()
        {
            if (m_tickFirstAttack != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickFirstAttack);
                m_tickFirstAttack = null;
            }
            m_bFirstAttack = false;
        }

        public virtual void DoStopAttack()
        {
        }

        public float GetAnilength()
        {
            return this.m_fAnilength;
        }

        protected virtual void Attack()
        {
            
        }

        /// <summary>
        /// Records the chosen clip's length in milliseconds into m_fSkillAniLength before playing
        /// it. DoAttack uses that length to stretch the next cycle. For a non-character attacker
        /// the previous length is kept.
        /// </summary>
        protected virtual void PlayAction()
        {
            if (this.m_bIsDoSkill)
            {
                if (null != this.m_character)
                {
                    this.m_fSkillAniLength = this.m_character.GetClipLength(EActionState.eAS_Skill01) * 1000.0f;
                }
                this.m_attacker.DoActionState(EActionState.eAS_Skill01, false);
            }
            else
            {
                if (null != this.m_character)
                {
                    this.m_fSkillAniLength = this.m_character.GetClipLength(EActionState.eAS_Attack01) * 1000.0f;
                }
                this.m_attacker.DoActionState(EActionState.eAS_Attack01, false);
            }
        }

        public virtual void ResetSkill(CSMonsterCfg monsterCfg, int uStage)
        {

        }

        /// <summary>
        /// Hit effect choice: the soldier's attack effect for a normal attack, the skill config's
        /// hit effect for a skill, otherwise the literal "Hit". An effect spawns only if the
        /// current target would survive one hit: with 100 HP and 30 ATK, 70 &gt; 0 so it spawns;
        /// with 20 HP, -10 means no effect.
        /// </summary>
        public void AddEffect(CSBaseSufferer target, bool bBinding)
        {
            if (m_character == null || m_character.f_target == null)
            {
                return;
            }

            CSSoldierCfg soldierCfg = CSSoldierCfg.GetData(m_character.f_sModelName);

            float targetHP = m_character.f_target.f_Property.m_fCurHP;
            float Attack = m_attacker.ATK;

            string modelName = m_character.GetModelName();
            float fScale = 1.0f;
            // An empty model name keeps the default scale of 1.
            if (modelName != "")
            {
                fScale = CSResSoldierScaleCfg.GetData(modelName).f_fSufferScale;
            }
            if (m_bIsDoSkill==false && soldierCfg.f_sAttackEffect!="")
            {
                if (targetHP - Attack > 0)
                {
                    CreateHitEffect(soldierCfg.f_sAttackEffect, m_character, fScale, target, bBinding);
                }

                return;
            }

            else if (m_bIsDoSkill == true && m_SkillCfg!=null&& m_SkillCfg.f_sSkillHuetEffect!="")
            {
                if (targetHP - Attack > 0)
                {
                    CreateHitEffect(m_SkillCfg.f_sSkillHuetEffect, m_character, fScale, target, bBinding);
                }
                return;
            }
            else
            {
                if (targetHP - Attack > 0)
                {
                    CreateHitEffect("Hit", m_character, fScale, target, bBinding);
                }
            }
        }

        /// <summary>
        /// An explicit target takes priority. When target is null, the effect goes on the
        /// character's current f_target.
        /// </summary>
        private void CreateHitEffect(string sEffectName, CSCharacter character, float fScale, CSBaseSufferer target, bool bBinding)
        {
            CSBaseSufferer attObj;
            if (target != null)
            {
                attObj = target;
            }
            else
            {
                attObj = character.f_target;
            }

            attObj.CreateSufferEffect(sEffectName, fScale, bBinding);
        }


        /// <summary>
        /// Reuses CanStartAttack so that dying also ends the first-attack wait.
        /// </summary>
        public virtual void OnDie()
        {
            CanStartAttack();
        }

        public virtual void OnRest()
        {

        }
    }
}
