/*
 * Points every living fighter of the calling side at the enemy fort, except those with AI type
 * "采集": each gets the fort as its AI target, then a move target and a move order.
 */
using System.Collections.Generic;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Sufferer;

namespace GameLogic.Fight.MagicOp.MOP
{
    /// <summary>
    /// 冲锋: every living soldier of the side drops its target and charges the enemy fort.
    /// </summary>
    internal class CSRushMOP : CSFunctionMagicOp
    {
        public override void Do(CSBaseSufferer battler)
        {
            // With no enemy team or enemy fort there is nothing to charge, so no fighter is
            // touched.
            if (battler == null || battler.f_enemyTeam == null || battler.f_enemyTeam.f_fort == null)
            {
                return;
            }
            CSBaseSufferer target = battler.f_enemyTeam.f_fort;
            List<CSBaseSufferer> lstMembers = battler.f_ownTeam.GetAllMembers();
            for (int i = 0; i < lstMembers.Count; i++)
            {
                CSCharacter character = lstMembers[i] as CSCharacter;
                if (character == null || character.f_bIsDie || character.f_sAIType == "采集")
                {
                    continue;
                }
                character.f_AI.SetTarget(target);
                character.SetMoveTarget();
                character.DoMove();
            }
        }
    }
}
