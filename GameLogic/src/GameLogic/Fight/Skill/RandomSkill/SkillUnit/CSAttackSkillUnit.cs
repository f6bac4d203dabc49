/*
 * Skill unit that changes the attacking character's ATK by the configured operation, doing nothing
 * for non-character attackers.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal class CSAttackSkillUnit : CSBaseSkillUnit
    {
        public CSAttackSkillUnit(ESkillUnitOperation opr, bool bIsOnce, bool bIsPercentage, float fValue)
            : base(opr, bIsOnce, bIsPercentage, fValue)
        {

        }
        public override void Do(CSBaseSkill skill, CSBaseAttacker attacker)
        {
            CSCharacter self = attacker as CSCharacter;
            if (self == null)
            {
                return;
            }
            float initAttackValue = m_fValue;
            if (m_bIsPercentage)
            {
                // The percentage base is the current ATK, so repeated calls compound: a value of
                // 0.2 with Add takes 100 to 120, then to 144.
                initAttackValue = self.ATK * m_fValue;
            }
            
            self.ATK = CaculateValue(self.ATK, m_eOpr, initAttackValue);
        }
    }
}
