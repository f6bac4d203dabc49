using UnityEngine;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Fight.Sufferer;

namespace GameLogic.Fight.MagicOp.MOP
{
    /// <summary>
    /// 震地: the fort strikes the ground; every enemy ground unit within its attack range takes
    /// the fort's attack and, if it survives, is stunned.
    /// </summary>
    internal class CSThunderClapMOP : CSFunctionMagicOp
    {
        public override void Do(CSBaseSufferer battler)
        {
            CSFort fort = battler as CSFort;
            if (fort == null || fort.f_bIsDie)
            {
                return;
            }
            CSBaseSufferer[] arrMembers = fort.f_enemyTeam.f_lstFloorMembers.ToArray();
            for (int i = 0; i < arrMembers.Length; i++)
            {
                CSBaseSufferer target = arrMembers[i];
                if (target.f_bIsDie || target.GetBattleDistance(fort.f_position, fort.f_fRadius) > fort.f_fAttackRange)
                {
                    continue;
                }
                Vector3 vecDir = (target.f_position - fort.f_position).normalized;
                target.Hurt(fort, vecDir, Vector3.zero, 0f, true, fort.f_fATK, false, " ", "眩晕", 2f);
            }
        }
    }
}
