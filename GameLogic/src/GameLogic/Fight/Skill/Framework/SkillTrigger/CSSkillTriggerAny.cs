/*
 * Trigger that always holds: CanTrigger returns true on every call, so a skill using it is held
 * back only by its other checks.
 */
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill.Framework.SkillTrigger
{
    internal class CSSkillTriggerAny : CSSkillTriggerBase
    {
        public CSSkillTriggerAny(CSBaseSkill skill, CSBaseAttacker attacker, string condition, string triggerValue)
        {
            m_skill = skill;
            m_attacker = attacker;
            m_eTriggerCondition = ESkillTriggerCondition.eSTT_Any;
        }
        public override bool CanTrigger()
        {
            return true;
        }
    }
}
