/*
 * Skill unit that applies the configured operation to the attack animation speed of each
 * small-defense character in the attacker team's floor and under member lists.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal class CSSmallSoldiersAttackSpeedSkillUnit : CSBaseSkillUnit
    {
        public CSSmallSoldiersAttackSpeedSkillUnit(ESkillUnitOperation opr, bool bIsOnce, bool bIsPercentage, float fValue)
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
            // Each list is scanned separately; entries that are not CSCharacter are skipped, and
            // size is read from CSSoldierCfg by the member's model name, so the attacker is
            // included when it is listed and small.
            for (int idx = 0; idx < self.f_ownTeam.f_lstFloorMembers.Count; idx++)
            {
                CSCharacter member = self.f_ownTeam.f_lstFloorMembers[idx] as CSCharacter;
                if (member != null && CSSoldierCfg.GetData(member.f_sModelName).f_sSpecificDefense == "小型")
                {
                    IntDo(member);
                }
            }
            for (int idx = 0; idx < self.f_ownTeam.f_lstUnderMembers.Count; idx++)
            {
                CSCharacter member = self.f_ownTeam.f_lstUnderMembers[idx] as CSCharacter;
                if (member != null && CSSoldierCfg.GetData(member.f_sModelName).f_sSpecificDefense == "小型")
                {
                    IntDo(member);
                }
            }
        }
        private void IntDo(CSCharacter member)
        {
            // Each member's operand comes from its own speed in percentage mode: a value of 0.2
            // with Sub takes 1.5 to 1.2 and 1.0 to 0.8.
            float initAttackSpeed = m_fValue;
            if (m_bIsPercentage)
            {
                initAttackSpeed = member.attackAniSpeed * m_fValue;
            }
            member.attackAniSpeed = CaculateValue(member.attackAniSpeed, m_eOpr, initAttackSpeed);
        }
    }
}
