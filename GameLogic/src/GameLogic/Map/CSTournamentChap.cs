using System.Collections.Generic;
using GameEngine.SaveData;
using GameLogic.Config;
using GameLogic.InitData;

namespace GameLogic.Map
{
    /// <summary>
    /// 总决赛普通关卡: field info for the chapter window, and which finished field has already
    /// shown its star reveal.
    /// </summary>
    class CSTournamentChap
    {
        //已播放完星星的最后通关关卡(本地保存)
        private const string ms_sLastCompleteKey = "总决赛最后完成关卡";

        /// <summary>
        /// Sends the field's display info to the chapter window, if it is open.
        /// </summary>
        public static void GetTournamentFieldInfo(string sFieldName, bool bEnable)
        {
            if (SCR_TournamentChapMgr.f_instance == null)
            {
                return;
            }
            CSTournamentChapCfg cfg = CSTournamentChapCfg.GetData(sFieldName);
            CSPlayerUseHPCfg hpCfg = CSPlayerUseHPCfg.GetData(sFieldName);
            int uConsumePower = hpCfg != null ? hpCfg.f_uWinNeedHPValue : 0;
            SCR_TournamentChapMgr.f_instance.RetTournamentFieldInfo(sFieldName, bEnable, uConsumePower,
                cfg != null ? cfg.f_sEnemyIcon : "", cfg != null ? cfg.f_sEnemyName : "", cfg != null ? cfg.f_sEnemySkillDesc : "",
                CSUserData.f_sPlayerIdSprite, CSUserData.f_sPlayerName, "");
        }

        /// <summary>
        /// True when this field is the last one the player has finished.
        /// </summary>
        public static bool RetIsLastAntiField(string sFieldName)
        {
            return CSMapInfo.RetIsCompleteField(sFieldName, "Normal");
        }

        /// <summary>
        /// True when the star reveal of this field has been played.
        /// </summary>
        public static bool CheckLastComplete(string sFieldName)
        {
            return sFieldName != null && sFieldName == ReadLastComplete();
        }

        public static void SaveLastComplete(string sFieldName)
        {
            CSSaveData.saveData(ms_sLastCompleteKey, sFieldName, "逻辑数据");
        }

        private static string ReadLastComplete()
        {
            Dictionary<string, string> dicData = CSSaveData.readData(ms_sLastCompleteKey);
            if (dicData != null && dicData.ContainsKey("sMsg"))
            {
                return dicData["sMsg"];
            }
            return "";
        }
    }
}
