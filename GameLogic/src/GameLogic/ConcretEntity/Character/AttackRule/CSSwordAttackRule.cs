/*
 * Plays Skill03 while a skill is flagged and Attack01 otherwise. Its tick handlers hurt every
 * sufferer in the attack sector with a skill damage read once at construction, and resume the AI.
 * Each handler unregisters its own tick, so it runs once per registration. OnRest and OnDie also
 * cancel a pending circle tick before the base handling.
 */
using GameEngine.Tick;
using GameLogic.AI.CheckTarget;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSSwordAttackRule : CSBaseAttackRule
    {
        List<CSBaseSufferer> m_lstTargets;
        CSTick m_tickSkillCircle;
        int m_uSkillHureNum = 0;
        private CSTick m_tickSkillHurt;
        /// <summary>
        /// Hides the base member of the same name, so code in this class reads this cast, which is
        /// null when the attacker is not a CSCharacter.
        /// </summary>
        CSCharacter m_character;
        float m_fSkillDmg;
        public CSSwordAttackRule(CSBaseAttacker character) : base(character)
        {
            m_character = character as CSCharacter;
            m_lstTargets = new List<CSBaseSufferer>();
            // Skill damage depends on the model name and the player flag, and stays fixed for the
            // rule's lifetime.
            m_fSkillDmg = GameLogic.InitData.CSHeroSkillProperty.GetOneSkillAtk(m_character.GetModelName(), m_character.f_bIsPlayer);
        }

        protected override void PlayAction()
        {
            if (m_bIsDoSkill)
            {
                m_character.PlayAni(EActionState.eAS_Skill03, false);
                return;
            }
            m_attacker.DoActionState(EActionState.eAS_Attack01, false);
        }

        void OnTickSkillCircle()
        {
            // The counter is not reset in this class, so only its first call reaches the branch
            // that cancels the tick and resumes the AI.
            m_uSkillHureNum += 1;
            if (m_uSkillHureNum == 1)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSkillCircle);
                m_tickSkillCircle = null;
                m_character.ResumeAI(true);
            }
        }
        void OnTickSkillHurt()
        {
            OnHurtTargets();
            CSBattleMgr.f_instance.UnRegisterTick(m_tickSkillHurt);
            m_tickSkillHurt = null;
        }

        void OnHurtTargets()
        {
            // Targets are collected again on every hit. CheckTarget skips duplicates, so a
            // sufferer reported twice is hurt once.
            m_lstTargets.Clear();
            CSCheckTarget.CheckSectorHurtTarget(m_attacker, CheckTarget, true);
            for (int i = 0; i < m_lstTargets.Count; i++)
            {
                // The string argument is the model name with 1 appended.
                m_lstTargets[i].Hurt(m_attacker, Vector3.zero, Vector3.zero, 0, true, m_fSkillDmg, false,m_character.f_sModelName + 1, " ");
            }
        }

        void CheckTarget(CSBaseSufferer target)
        {
            if (!m_lstTargets.Contains(target))
                m_lstTargets.Add(target);
        }

        public override void OnRest()
        {
            if (null != m_tickSkillCircle)
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSkillCircle);
            base.OnRest();
        }
        public override void OnDie()
        {
            if (null != m_tickSkillCircle)
                CSBattleMgr.f_instance.UnRegisterTick(m_tickSkillCircle);
            base.OnDie();
        }

    }
}
