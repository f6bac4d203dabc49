/*
 * Picks the trigger class for a condition text. "无" gives no trigger (null) and "任意" gives the
 * always-true trigger. Text containing "目标" gives a target check, text containing "生命值" gives a
 * self-HP check, and anything else throws.
 */
using System;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill.Framework.SkillTrigger
{
    internal class CSSkillTriggerFactory
    {
        internal static CSSkillTriggerBase Create(CSBaseSkill skill, CSBaseAttacker attacker, string condition, string triggerValue)
        {
            if (condition == "无")
            {
                return null;
            }
            if (condition == "任意")
            {
                return new CSSkillTriggerAny(skill, attacker, condition, triggerValue);
            }
            // The target keyword is tested before the life keyword, so text containing both goes
            // to the target trigger. A null condition throws NullReferenceException from Contains.
            if (condition.Contains("目标"))
            {
                return new CSSkillTriggerByCheckTarget(skill, attacker, condition, triggerValue);
            }
            if (condition.Contains("生命值"))
            {
                return new CSSkillTriggerByCheckSelfLife(skill, attacker, condition, triggerValue);
            }

            throw new Exception("未定义的触发类型: " + condition);
        }
    }
}
