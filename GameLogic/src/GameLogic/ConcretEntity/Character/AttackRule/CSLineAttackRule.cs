/*
 * Lightning attack rule. When the skill flag is set, PlayAction picks the skill action; otherwise
 * it lets the AI set direction and attacks a live target, or resets the target if there is none.
 * CreateLighting makes the current target the centre of a chain, gathers sufferers through a
 * sector check around it, shows the effect and hurts each gathered sufferer once. Attack keeps
 * facing that centre while the AI is not allowed to set direction.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Fight.Sufferer;
using GameLogic.AI.CheckTarget;
using GameLogic.Fight.MagicEffect;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSLineAttackRule : CSBaseAttackRule
    {
        public CSLineAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        { }

        /// <summary>
        /// Centre of the last lightning chain; it stays set after the chain so that Attack can keep
        /// facing it.
        /// </summary>
        CSBaseSufferer m_LightingTarget = null;
        private List<CSBaseSufferer> m_lstTarget = new List<CSBaseSufferer>();

        override protected void PlayAction()
        {
            if (m_bIsDoSkill)
            {
                m_character.DoActionState(EActionState.eAS_Skill01, false);
            }
            else
            {
                m_character.f_AI.m_bCanSetDir = true;
                if (m_character.f_target != null && !m_character.f_target.f_bIsDie)
                {
                    m_character.DoActionState(EActionState.eAS_Attack01, false);
                }   
                else
                {
                    m_character.ResetTarget();
                }
            }
        }

        override protected void Attack()
        {
            //寻找攻击方向
            if (!m_character.f_AI.m_bCanSetDir && m_LightingTarget != null && !m_LightingTarget.f_bIsDie)
            {
                Vector3 targetPos = m_LightingTarget.GetNearestPos(m_character.f_position);
                // Only the horizontal offset is used, and a zero offset is skipped because
                // normalizing it would not give a direction.
                Vector3 backPos = new Vector3(targetPos.x, 0f, targetPos.z) -
                    new Vector3(m_character.f_position.x, 0f, m_character.f_position.z);
                if (backPos != Vector3.zero)
                {
                    m_character.f_vecDir = backPos.normalized;
                }
            }

            base.Attack();
        }

        /// <summary>
        /// 闪电特殊技能链
        /// </summary>
        public void CreateLighting()
        {
            // The current f_target becomes m_LightingTarget, the centre of the chain.
            if (m_character.f_target != null)
            {
                m_LightingTarget = m_character.f_target;
                CSCheckTarget.CheckSectorHurtTarget(m_character, CheckTarget, false, true, false, false, m_LightingTarget.f_position, "天空", false);
                CSEffectControler.CreateParticleEffect("Lighting", m_LightingTarget.f_position, 1.0f, 1.0f, false);
                // Each listed sufferer is hurt once, then the list is emptied for the next chain.
                for (int i = 0; i < m_lstTarget.Count; i++)
                {
                    m_lstTarget[i].Hurt(m_character, Vector3.zero, Vector3.zero, 0, false, 0, false, "蓝精灵1", " ", 1.0f);
                }
                m_lstTarget.Clear();
            }
        }

        private void CheckTarget(CSBaseSufferer target)
        {
            // Repeats are ignored, so a sufferer reported twice by the sector check is hurt only
            // once.
            if (!m_lstTarget.Contains(target))
            {
                m_lstTarget.Add(target);
            }
        }

    }
}
