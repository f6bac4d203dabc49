/*
 * Starts or ends a skill by testing the attacker's current target against soldier config: its
 * defense size (large or small) or its row (front or back), each in a positive or negated form.
 * The constructor maps the condition text to one enum value, and CanTrigger looks the target's
 * model up in CSSoldierCfg and compares one string field. Targets that are not CSCharacter never
 * satisfy a positive condition and always satisfy a negated one.
 */
using System;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill.Framework.SkillTrigger
{
    internal class CSSkillTriggerByCheckTarget : CSSkillTriggerBase
    {
        public CSSkillTriggerByCheckTarget(CSBaseSkill skill, CSBaseAttacker attacker, string condition, string triggerValue)
        {
            m_skill = skill;
            m_attacker = attacker;

            // Only these eight exact texts are accepted; the factory routes any text containing
            // "目标" here, so any other wording throws at construction.
            switch (condition)
            {
                case "目标是大型单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsLarge;
                    break;
                case "目标不是大型单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsNotLarge;
                    break;
                case "目标是小型单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsSmall;
                    break;
                case "目标不是小型单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsNotSmall;
                    break;
                case "目标是前排单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsFront;
                    break;
                case "目标不是前排单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsNotFront;
                    break;
                case "目标是后排单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsRemote;
                    break;
                case "目标不是后排单位":
                    m_eTriggerCondition = ESkillTriggerCondition.eSTT_TargetIsNotRemote;
                    break;
                default:
                     throw new Exception("未定义的触发条件: " + condition);
            }
        }
        /// <summary>
        /// Size and row checks are two separate if-chains, but m_eTriggerCondition holds a single
        /// value, so at most one branch runs; a branch whose test fails falls through to the final
        /// false.
        /// </summary>
        public override bool CanTrigger()
        {
            //目标大小
            if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsLarge)
            {
                // The type check comes first, so the config lookup runs only for characters; a
                // null target is not a CSCharacter, so it yields false here without any lookup.
                if (m_attacker.f_target is CSCharacter && CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sSpecificDefense == "大型")
                {
                    return true;
                }
            }
            else if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsNotLarge)
            {
                // Negated form: a non-character or null target returns true by short-circuit
                // before the lookup; only characters are looked up and compared.
                if (!(m_attacker.f_target is CSCharacter) ||
                    CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sSpecificDefense != "大型")
                {
                    return true;
                }
            }
            else if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsSmall)
            {
                if (m_attacker.f_target is CSCharacter && CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sSpecificDefense == "小型")
                {
                    return true;
                }
            }
            else if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsNotSmall)
            {
                if (!(m_attacker.f_target is CSCharacter) ||
                    CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sSpecificDefense != "小型")
                {
                    return true;
                }
            }

            //目标前后排
            if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsFront)
            {
                // Row checks read f_sType rather than f_sSpecificDefense.
                if (m_attacker.f_target is CSCharacter && CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sType == "前排")
                {
                    return true;
                }
            }
            else if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsNotFront)
            {
                if (!(m_attacker.f_target is CSCharacter) ||
                    CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sType != "前排")
                {
                    return true;
                }
            }
            else if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsRemote)
            {
                // The "后排" text maps to the enum values named Remote, so both Remote conditions
                // test for this row type.
                if (m_attacker.f_target is CSCharacter && CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sType == "后排")
                {
                    return true;
                }
            }
            else if (m_eTriggerCondition == ESkillTriggerCondition.eSTT_TargetIsNotRemote)
            {
                if (!(m_attacker.f_target is CSCharacter) ||
                    CSSoldierCfg.GetData(m_attacker.f_target.GetModelName()).f_sType != "后排")
                {
                    return true;
                }
            }

            // Reached when the branch chosen by the condition found no match.
            return false;
        }
    }
}
