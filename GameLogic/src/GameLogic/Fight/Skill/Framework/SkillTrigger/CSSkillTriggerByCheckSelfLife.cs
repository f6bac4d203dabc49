/*
 * Starts or ends a skill by comparing the attacker's current HP with a threshold fixed at
 * construction. The constructor turns the configured fraction into absolute HP and maps the
 * condition text to above or below; CanTrigger then does one inclusive comparison.
 */
using System;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill.Framework.SkillTrigger
{
    internal class CSSkillTriggerByCheckSelfLife : CSSkillTriggerBase
    {
        float m_fTriggerValue;          //判定基础的绝对值
        public CSSkillTriggerByCheckSelfLife(CSBaseSkill skill, CSBaseAttacker attacker, string condition, string triggerValue)
        {
            m_skill = skill;
            m_attacker = attacker;
            // The threshold is absolute HP: triggerValue "0.3" with max HP 1000 gives 300. It is
            // computed once here, so later changes to max HP do not move it.
            m_fTriggerValue = float.Parse(triggerValue)*m_attacker.f_Property.m_fMaxHP;

            switch (condition)
            {
                case "生命值高于":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_SelfLifeAbove;
                    break;
                case "生命值低于":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_SelfLifeBelow;
                    break;
                default:
                    // Any other text throws, so a bad condition fails when the trigger is built
                    // rather than when it is checked.
                    throw new Exception("未定义的触发条件: " + condition);
            }
        }
        public override bool CanTrigger()
        {
            if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_SelfLifeAbove)
            {
                // Both comparisons are inclusive: with a threshold of 300 and current HP exactly
                // 300, both the above and the below conditions hold.
                if (m_attacker.f_Property.m_fCurHP >= m_fTriggerValue)
                {
                    return true;
                }
                return false;
            }
            else if(m_eTriggerCondition == ESkillTriggerCondition.eSTT_SelfLifeBelow)
            {
                if (m_attacker.f_Property.m_fCurHP <= m_fTriggerValue)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
