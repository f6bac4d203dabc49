using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;

namespace GameLogic.Scene.BattleScene.RefreshSoldiers
{
    /// <summary>
    /// The soldiers that set out with the player when a battle starts, from the field's refresh
    /// type: each is placed the configured distance in front of the player's fort, without mana.
    /// </summary>
    class CSBattleStartRefreshSoldier
    {
        public static void BattleStartRefreshSoldier(string sFieldId)
        {
            CSBattlefieldSceneCfg sceneCfg = CSBattlefieldSceneCfg.GetData(sFieldId);
            if (sceneCfg == null)
            {
                return;
            }
            string sRefreshType = sceneCfg.f_sRefreshSoldierType;
            List<CSBattleStartRefreshSoldierCfg> lstCfg = CSBattleStartRefreshSoldierCfg.GetData(sRefreshType);
            CSFort fort = CSBattleMgr.f_instance.f_playerTeam.f_fort;
            if (lstCfg == null || fort == null)
            {
                return;
            }
            float fDis = CSBattleStartRefreshSoldierCfg.GetDis(sRefreshType);
            // The player's side faces +x.
            Vector3 vecCreatPos = fort.f_position + Vector3.right * fDis;
            for (int i = 0; i < lstCfg.Count; i++)
            {
                CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(lstCfg[i].f_sSoldierName, Vector3.zero, true, false, true, false, 0, vecCreatPos);
            }
        }
    }
}
