/*
 * Shows a boss introduction panel. TriggerBossDisplay stores the ID in the singleton, which is
 * created on first use. It records the ID as a first finish both locally and through a server
 * call, sets a flag on CSLoadSceneUIRoot, and builds the panel from CSBossDisplayCfg data.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Scene;
using GameLogic.Scene.LoginScene;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Item;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Guide;
using GameLogic.Item.Hero;
using GameEngine;
using GameEngine.Loader;
using GameLogic.Buff;



namespace GameLogic.Map
{
    class CSBossDisplay
    {
        GameObject m_goBossDisplay;
        static CSBossDisplay ms_instance = null;
        string m_sBossDisplayID;
        CSBossDisplay()
        {

        }

        /// <summary>
        /// GetData must return data for the ID, since its fields are read before the null check.
        /// The panel is created under the select-level UI root only when none exists, so while one
        /// is live a later trigger does not refresh its contents.
        /// </summary>
        void InitBossDisplayInfo()
        {
            CSBossDisplayCfg csBossDisplayCfg = CSBossDisplayCfg.GetData(ms_instance.m_sBossDisplayID);
            string sBossDisplayName = csBossDisplayCfg.f_sBossDisplayName;
            string sBossPic = csBossDisplayCfg.f_sBossPic;
            string sDesc1 = csBossDisplayCfg.f_sDesc1;
            string sDesc2 = csBossDisplayCfg.f_sDesc2;
            string sDesc3 = csBossDisplayCfg.f_sDesc3;

            if (m_goBossDisplay == null)
            {
                m_goBossDisplay = CSPrefabMgr.CreateGameObject("BossDisplay");
                m_goBossDisplay.transform.parent = SCR_SelectLevelRoot.f_instance.f_transUIRoot;
                m_goBossDisplay.transform.localScale = Vector3.one;
                m_goBossDisplay.transform.localPosition = Vector3.zero;

                m_goBossDisplay.GetComponent<SCR_BossDiaplay>().RetBossDisplayInfo(ms_instance.m_sBossDisplayID, sBossDisplayName, sBossPic, sDesc1, sDesc2, sDesc3);
            }


        }


        public static void TriggerBossDisplay(string sBossDisplayID)
        {
            if (ms_instance == null)
            {
                ms_instance = new CSBossDisplay();
            }
            // The ID is overwritten on every call, so only the latest trigger's ID is recorded and
            // shown.
            ms_instance.m_sBossDisplayID = sBossDisplayID;
            CSGuide.AddFirstFinish(ms_instance.m_sBossDisplayID);
            CSGac2GasShellCall.SaveFirstFinish(ms_instance.m_sBossDisplayID);
            CSLoadSceneUIRoot._isShowCounsellor = true;
            ms_instance.InitBossDisplayInfo();
        }
    }
}
