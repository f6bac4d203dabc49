/*
 * Attack rule that deals splash damage: every Attack hurts each sufferer found within the hurt
 * range around the current target's position, while PlayAction only plays the first attack
 * animation.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.AI.CheckTarget;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character.Property;


namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSFakeBulletAttackRule : CSBaseAttackRule
    {
        public CSFakeBulletAttackRule(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            m_lstTarget = new List<Fight.Sufferer.CSBaseSufferer>();
            // The splash radius comes from the hero base property config, keyed by the model name,
            // and is read once in the constructor.
            m_HurtRange = CSHeroBasePropertyCfg.GetData(m_character.f_sModelName).GetProperty(EProperty.eP_HurtRange);
        }

        List<Fight.Sufferer.CSBaseSufferer> m_lstTarget;
        float m_HurtRange;

        override protected void Attack()
        {
            if (m_character.f_target != null)
            {
                // The list is cleared first so that sufferers collected by a previous attack are
                // not hurt again; the AddTarget callback refills it.
                m_lstTarget.Clear();

                CSCheckTarget.CheckTargetAroundTarget(m_character,m_character.f_target.f_position,m_HurtRange, AddTarget);
                for (int i = 0; i < m_lstTarget.Count;i++ )
                {
                    Fight.Sufferer.CSBaseSufferer temp = m_lstTarget[i];
                    temp.Hurt(m_character, Vector3.zero, Vector3.zero, 0, false, 0, false, " ", " ", 1.0f);
                }
            }
        }

        private void AddTarget(Fight.Sufferer.CSBaseSufferer target)
        {
            m_lstTarget.Add(target);
        }


        override protected void PlayAction()
        {
            m_character.PlayAni(EActionState.eAS_Attack01, false);
        }

    }
}
