/*
 * Creates a random skill when bIsRandomSkill is set, and returns null otherwise.
 */
using UnityEngine;
using GameLogic.Fight.Skill.Framework;
using GameLogic.Fight.Skill.RandomSkill;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill
{
    class CSSkillFactory
    {
        internal static CSBaseSkill Create(CSBaseAttacker owner, string sSkillName, bool bIsRandomSkill)
        {
            if (bIsRandomSkill)
            {
                return new CSRandomSkill(owner, sSkillName, ESkillType.eST_Random);
            }

            // No other skill kind is built here, so callers must handle null.
            return null;
        }
    }
}
