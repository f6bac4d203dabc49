/*
 * Holds the add-soldier event config and soldier name list for a battlefield in static properties.
 * CheckBattleAddHeroGuide fills them only for a 普通 field while the current guide is that field's
 * id followed by 战斗. Reset, which the static constructor also runs, sets both to null.
 */
using System.Collections.Generic;
using GameLogic.Config;

namespace GameLogic.Scene.BattleScene.BattleAddSoldier
{
    class CSBattleAddSoldier
    {
        public static CSBattleAddEventCfg ms_BattleAddEventCfg { get; set; }

        public static List<string> ms_lstSoldierName { get; set; }
        static CSBattleAddSoldier()
        {
            Reset();
        }

        private static bool InitBattleAddSoldier(string sFieldId)
        {
            ms_BattleAddEventCfg = CSBattleAddEventCfg.GetData(sFieldId);
            // With no config, only the config is set to null; the soldier list keeps whatever it
            // held before.
            if (ms_BattleAddEventCfg == null)
            {
                return false;
            }
            string sEventName = ms_BattleAddEventCfg.f_sEventName;
            // The event name leads to an action-event value string, which CSBattleMgr turns into
            // the list of soldier names.
            string sActionEventValue = CSActionEventCfg.GetData(sEventName).f_sActionEventValue;
            ms_lstSoldierName = CSBattleMgr.f_instance.StrToList(sActionEventValue);
            return true;
        }

        //判断是否是英雄引导战斗
        public static void CheckBattleAddHeroGuide(string sFieldId)
        {
            string sType = CSBattlefieldSceneCfg.GetData(sFieldId).f_sFieldType;
            if (sType != "普通")
            {
                return;
            }
            if (SCR_GuideMgr.m_sCurGuide != sFieldId + "战斗")
            {
                return;
            }
            InitBattleAddSoldier(sFieldId);
        }

        public static void Reset()
        {
            ms_BattleAddEventCfg = null;
            ms_lstSoldierName = null;
        }
    }
}
