/*
 * Fires one bullet per distinct sufferer found in the attack sector and hands its shared target
 * list to the attacker. Duplicate reports are dropped by the callback.
 */
using System.Collections.Generic;
using GameLogic.AI.CheckTarget;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    class CSMultipleBulletAttackRule : CSBaseAttackRule
    {
        List<CSBaseSufferer> m_lstTarget = new List<CSBaseSufferer>();
        public CSMultipleBulletAttackRule(CSBaseAttacker character) : base(character)
        { }

        protected override void Attack()
        {
            CSCharacter cSCharacter = m_attacker as CSCharacter;
            // The shared list is cleared before each check, and m_attacker.f_lstTarget may still hold a
            // reference to it.
            m_lstTarget.Clear();
            CSCheckTarget.CheckSectorHurtTarget(m_attacker, callBack, true);
            // The list is handed over only when the attacker holds none. While f_lstTarget stays
            // non-null, later calls return without firing. An empty result resets it to null so
            // the next attack searches again; three targets load three bullets.
            if (null == m_attacker.f_lstTarget)
                m_attacker.f_lstTarget = m_lstTarget;
            else 
                return; 
            if (m_attacker.f_lstTarget.Count == 0)
            {
                m_attacker.f_lstTarget = null;
                return;
            }
            m_attacker.LoadBullet(m_lstTarget.Count, " ", " ", " ", false);
            m_fAnilength = cSCharacter.GetClipLength(EActionState.eAS_Attack01);
        }

        private void callBack(CSBaseSufferer suffer)
        {
            if (!m_lstTarget.Contains(suffer))
            {
                m_lstTarget.Add(suffer);
            }
        }

    }
}
