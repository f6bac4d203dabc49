/*
 * Defines four operation members numbered 0 to 3, with eSUO_Add as the default value.
 */
namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    enum ESkillUnitOperation
    {
        eSUO_Add,
        eSUO_Sub,
        eSUO_Mul,
        eSUO_Div
    }
}
