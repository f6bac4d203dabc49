/*
 * One static counter with no logic, shared across the whole process.
 */
namespace GameLogic.InitData
{
    class CSHeroMainSkillData
    {
        //换主将技能需要点数
        public static int m_uSkillPointNum;
    }
}
