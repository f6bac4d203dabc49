/*
 * Common state for skill triggers: the owning skill, the attacker whose state is tested, and the
 * condition kind that each subclass sets in its constructor and tests in CanTrigger.
 */
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill.Framework.SkillTrigger
{
    internal abstract class CSSkillTriggerBase
    {
        protected CSBaseSkill m_skill;
        protected CSBaseAttacker m_attacker;
        protected ESkillTriggerCondition m_eTriggerCondition;
        public abstract bool CanTrigger();
        public ESkillTriggerCondition f_eTriggerCondition
        {
            get { return m_eTriggerCondition; }
        }
    }
}
