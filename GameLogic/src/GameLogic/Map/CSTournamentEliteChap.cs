using GameLogic.Config;
using GameLogic.InitData;

namespace GameLogic.Map
{
    /// <summary>
    /// 总决赛精英关卡: field info for the elite chapter window.
    /// </summary>
    class CSTournamentEliteChap
    {
        /// <summary>
        /// Sends the field's display info to the elite chapter window, if it is open.
        /// </summary>
        public static void GetTournamentEliteFieldInfo(string sFieldName, bool bEnable)
        {
            if (SCR_TournamentEliteChapMgr.f_instance == null)
            {
                return;
            }
            CSTournamentEliteChapCfg cfg = CSTournamentEliteChapCfg.GetData(sFieldName);
            CSPlayerUseHPCfg hpCfg = CSPlayerUseHPCfg.GetData(sFieldName);
            int uConsumePower = hpCfg != null ? hpCfg.f_uWinNeedHPValue : 0;
            SCR_TournamentEliteChapMgr.f_instance.RetTournamentFieldInfo(sFieldName, bEnable, uConsumePower,
                cfg != null ? cfg.f_sEnemyIcon : "", cfg != null ? cfg.f_sEnemyName : "", cfg != null ? cfg.f_sEnemySkillDesc : "",
                CSUserData.f_sPlayerIdSprite, CSUserData.f_sPlayerName, "");
        }
    }
}
