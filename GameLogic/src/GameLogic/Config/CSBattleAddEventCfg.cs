/*
 * Loads one added battle event per scene ID from a text table. Each event holds an event name, an
 * add time, a guide hero and a dialogue. GetData returns null for scenes without an event.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSBattleAddEventCfg
    {
        static Dictionary<string, CSBattleAddEventCfg> m_dictTextData;

        static CSBattleAddEventCfg()
        {
            m_dictTextData = new Dictionary<string, CSBattleAddEventCfg>();
            Load("Scene/Award/BattleAddEvent");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> tempTable = CSCfgLoad.LoadTxtData(fileName);

            // Row 0 is skipped. The table is keyed by scene ID, so a scene listed twice keeps only
            // its last row. int.Parse throws if the time cell is not numeric.
            for (int i = 1; i < tempTable.Count; ++i)
            {
                CSBattleAddEventCfg tempInfo = new CSBattleAddEventCfg();

                tempInfo.m_sSceneID = tempTable[i]["关卡ID"];
                tempInfo.m_sEventName = tempTable[i]["事件名称"];
                tempInfo.m_uAddTime = int.Parse(tempTable[i]["添加时间"]);
                tempInfo.m_sGuideHero = tempTable[i]["指引英雄"];
                tempInfo.m_sCommunication = tempTable[i]["对话"];

                m_dictTextData[tempInfo.m_sSceneID] = tempInfo;
            }
        }
        private string m_sSceneID;
        public string f_sSceneID
        {
            get { return m_sSceneID; }
        }
        string m_sEventName;
        public string f_sEventName
        {
            get { return m_sEventName; }
        }
        private int m_uAddTime;
        public int f_uAddTime
        {
            get { return m_uAddTime; }
        }
        private string m_sGuideHero;
        public string f_sGuideHero
        {
            get { return m_sGuideHero; }
        }
        private string m_sCommunication;
        public string f_sCommunication
        {
            get { return m_sCommunication; }
        }

        public static CSBattleAddEventCfg GetData(string sName)
        {
            if (!m_dictTextData.ContainsKey(sName))
            {
                return null;
            }
            return m_dictTextData[sName];
        }


    }

}
