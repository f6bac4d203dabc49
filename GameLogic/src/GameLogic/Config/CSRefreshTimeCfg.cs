/*
 * Loads the activity refresh time table once, on first use, keyed by name for GetData, and also
 * appends the time of each BallAward row to the ball game's reset list.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using GameLogic.Scene.BattleScene.Activities;

namespace GameLogic.Config
{
    /// <summary>
    /// 活动刷新时间。名称以 BallAward 开头的行也按表中顺序放入 CSBallGameMgr._lstResetAwardTime。
    /// </summary>
    public class CSRefreshTimeCfg
    {
        private string m_sName;
        private string m_sTime;

        private static Dictionary<string, CSRefreshTimeCfg> m_dictTextData = new Dictionary<string, CSRefreshTimeCfg>();

        static CSRefreshTimeCfg()
        {
            // The ball game's reset list is filled only once something first touches
            // CSRefreshTimeCfg and so runs this static constructor.
            Load("Activities/RefreshTimeCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSRefreshTimeCfg info = new CSRefreshTimeCfg();
                info.m_sName = oneRecord["名称"];
                info.m_sTime = oneRecord["时间"];

                // A repeated name keeps only the later row here, but the list below still gets
                // both rows' times.
                m_dictTextData[info.m_sName] = info;
                // The ball game reset times are "HH:MM:SS" and must be in ascending order.
                if (info.m_sName.StartsWith("BallAward"))
                    CSBallGameMgr._lstResetAwardTime.Add(info.m_sTime);
            }
        }

        public string Time
        {
            // The raw time text, unparsed.
            get { return m_sTime; }
        }

        public static CSRefreshTimeCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("RefreshTimeCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
