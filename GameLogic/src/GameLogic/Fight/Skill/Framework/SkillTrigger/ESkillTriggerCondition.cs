/*
 * Lists the conditions a skill trigger can test, mostly Is and IsNot pairs about the target. They
 * run from eSTT_Any at 0, the default value, to eSTT_SelfLifeAbove at 10.
 */
namespace GameLogic.Fight.Skill.Framework.SkillTrigger
{
    enum ESkillTriggerCondition
    {
        eSTT_Any,
        eSTT_TargetIsLarge,
        eSTT_TargetIsNotLarge,
        eSTT_TargetIsSmall,
        eSTT_TargetIsNotSmall,
        eSTT_TargetIsFront,
        eSTT_TargetIsNotFront,
        eSTT_TargetIsRemote,
        eSTT_TargetIsNotRemote,
        eSTT_SelfLifeBelow,
        eSTT_SelfLifeAbove
    }
}
