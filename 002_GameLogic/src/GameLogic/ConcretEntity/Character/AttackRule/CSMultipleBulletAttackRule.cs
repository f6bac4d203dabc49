using System.Collections.Generic;
using GameLogic.AI.CheckTarget;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// Fires one bullet per distinct target found in the attack sector.
    /// </summary>
    class CSMultipleBulletAttackRule : CSBaseAttackRule
    {
        List<CSBaseSufferer> m_lstTarget = new List<CSBaseSufferer>();
        public CSMultipleBulletAttackRule(CSBaseAttacker character) : base(character)
        { }

        protected override void Attack()
        {
            CSCharacter cSCharacter = bf as CSCharacter;
            // The shared list is cleared before each check, and bf.f_lstTarget may still hold a
            // reference to it.
            m_lstTarget.Clear();
            CSCheckTarget.CheckSectorHurtTarget(bf, callBack, true);
            // Proceeds only when the attacker has no pending target list. If one is still set, the
            // attack is skipped.
            if (null == bf.f_lstTarget)
                bf.f_lstTarget = m_lstTarget;
            else 
                return; 
            if (bf.f_lstTarget.Count == 0)
            {
                bf.f_lstTarget = null;
                return;
            }
            bf.LoadBullet(m_lstTarget.Count, " ", " ", " ", false);
            m_fAnilength = cSCharacter.GetClipLength(EActionState.eAS_Attack01);
        }

        private void callBack(CSBaseSufferer suffer)
        {
            // The sector check can report the same sufferer more than once. De-duplicating keeps
            // one bullet per target.
            if (!m_lstTarget.Contains(suffer))
            {
                m_lstTarget.Add(suffer);
            }
        }

    }
}
