/*
 * Skill unit that changes the attacking character's "群攻" entry in f_dicRestrainRatio by the
 * configured operation; attackers that are not CSCharacter are skipped.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal class CSAOERetrainSkillUnit : CSBaseSkillUnit
    {
        public CSAOERetrainSkillUnit(ESkillUnitOperation opr, bool bIsOnce, bool bIsPercentage, float fValue)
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
            float fInitAddAttackAniSpeed = m_fValue;
            if (m_bIsPercentage)
            {
                // In percentage mode the operand is that share of the current ratio: a ratio of
                // 1.5 and a value of 0.2 give an operand of 0.3, so Add yields 1.8.
                fInitAddAttackAniSpeed = self.f_dicRestrainRatio["群攻"] * m_fValue;
            }

            self.f_dicRestrainRatio["群攻"] = CaculateValue(self.f_dicRestrainRatio["群攻"], m_eOpr, fInitAddAttackAniSpeed);
        }
    }
}
