/*
 * Skill unit that changes only the attacking character's own attack animation speed; non-character
 * attackers are left alone.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal class CSSelfAttackSpeedSkillUnit : CSBaseSkillUnit
    {
        public CSSelfAttackSpeedSkillUnit(ESkillUnitOperation opr, bool bIsOnce, bool bIsPercentage, float fValue)
            : base(opr, bIsOnce, bIsPercentage, fValue)
        {

        }
        public override void Do(CSBaseSkill skill, CSBaseAttacker attacker)
        {
            CSCharacter self = attacker as CSCharacter;
            if (self == null)
            {
                //目前该技能只有CSCharacter类型的攻击者才会用到
                return;
            }

            float initAttackAniSpeed = m_fValue;
            if (m_bIsPercentage)
            {
                // The percentage base is the current speed, so a unit repeated on interval ticks
                // compounds: 1.0 with a value of 0.5 and Add gives 1.5, then 2.25.
                initAttackAniSpeed = self.attackAniSpeed * m_fValue;
            }

            self.attackAniSpeed = CaculateValue(self.attackAniSpeed, m_eOpr, initAttackAniSpeed);
        }
    }
}
