using System.Collections.Generic;
using GameEngine.Pool;
using GameLogic.Config;

namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// Readies one pooled model of every soldier kind the field's enemy can send, so the first
    /// refresh of a kind does not have to build its model.
    /// </summary>
    class CSCreateSoliderPrefab
    {
        private static CSCreateSoliderPrefab ms_instance;

        public void CreateSoliderPrefab(string sFieldId)
        {
            CSBattlefieldSceneCfg sceneCfg = CSBattlefieldSceneCfg.GetData(sFieldId);
            if (sceneCfg == null)
            {
                return;
            }
            List<string> lstSolider = CSMatchMpRefreshSoliderCfg.GetSolidersList(sceneCfg.f_sRefreshSoldierType);
            if (lstSolider == null)
            {
                return;
            }
            for (int i = 0; i < lstSolider.Count; i++)
            {
                CSSoldierCfg cfg = CSSoldierCfg.GetData(lstSolider[i]);
                if (cfg != null)
                {
                    CSPoolManager.f_instance.InitSpawn(cfg.prefabName, 1);
                }
            }
        }

        public static CSCreateSoliderPrefab f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSCreateSoliderPrefab();
                }
                return ms_instance;
            }
        }
    }
}
