/*
 * Defines two skill kinds; eST_Normal is 0 and is therefore the default value.
 */
namespace GameLogic.Fight.Skill.Framework
{
    enum ESkillType
    {
        eST_Normal,//指定技能
        eST_Random//随机技能
    }
}
