using System.Reflection;
using GameLogic.Config;
using GameLogic.Gm;

namespace Tests.Tools
{
    /// <summary>
    /// The GM and debug switches are the process's statics (a game starts once a process): a test
    /// that turned them on turns them off for the next start.
    /// </summary>
    public static class DebugSwitches
    {
        public static void Off()
        {
            CSGacConfig cfg = CSGacConfig.f_Inst;
            cfg.f_bIsTestClient = cfg.f_bIsOpenGM = cfg.f_bIsOpenGacErrorMsg = cfg.f_bIsOpenGasErrorMsg = false;
            cfg.f_bIsOpenMEMShow = cfg.f_bIsOpenFightMsg = cfg.f_bIsOpenFPSShow = cfg.f_bIsGasRetOpenDebugToolsMsg = false;
            SCR_GMTools.f_bIsOpenGM = false;
            SCR_DebugToolButton.f_bIsShowDebugButton = false;
            foreach (string sField in new[] { "m_bIsOpenTestMode", "m_bIsOpenBattleInformation", "m_bIsOpenBattleInfor", "m_bbeginBattleInformation", "m_bIsShowRetMsg" })
            {
                typeof(SCR_GMTools).GetField(sField, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            }
            typeof(SCR_DebugToolButton).GetField("bIsOpenDebugTool", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            typeof(SCR_GMTools).Assembly.GetType("GameLogic.Gm.SCR_GasErrorMsg").GetProperty("f_bIsShowGasErrorMsgButton").SetValue(null, false);
        }
    }
}
