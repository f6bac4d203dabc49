/*
 * Loads the daily task table once, keyed by task name, and exposes each task's content, count,
 * award text and bubble flag. The award lookups hand the task's raw award string to
 * CSDayTaskAwardCfg, which interprets it.
 */
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSDayTaskCfg
    {
        // KEY -- 任务名称
        private static Dictionary<string, CSDayTaskCfg> m_dictTextData;

        // 任务名称
        private string m_sTaskName;

        // 任务内容
        private string m_sTaskContent;

        // 任务奖励
        private string m_sAward;

        // 任务次数
        private int m_uTaskNum;

        private bool m_bShowBubble;

        static CSDayTaskCfg()
        {
            m_dictTextData = new Dictionary<string, CSDayTaskCfg>();
            CSDayTaskCfg.Load("DayTask/DayTaskCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> data = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < data.Count; i++)
            {
                CSDayTaskCfg cfg = new CSDayTaskCfg();

                cfg.m_sTaskName = data[i]["任务名称"];
                cfg.m_sTaskContent = data[i]["内容"];
                cfg.m_sAward = data[i]["奖励"];
                cfg.m_uTaskNum = int.Parse(data[i]["次数"]);
                // Only a value of exactly 1 sets the flag. 0, 2 or any other integer clears it,
                // and a non-numeric cell throws.
                cfg.m_bShowBubble = int.Parse(data[i]["是否显示奖励气泡"]) == 1 ? true : false;

                // A repeated task name overwrites the earlier row, so the last one in the file
                // wins.
                m_dictTextData[cfg.m_sTaskName] = cfg;
            }
        }

        public static CSDayTaskCfg GetData(string sTaskName)
        {
            // An unknown name returns null here, unlike GetAward and GetAwardItem.
            if (m_dictTextData.ContainsKey(sTaskName))
            {
                return m_dictTextData[sTaskName];
            }

            return null;
        }

        public static Dictionary<string, int> GetAward(string sTaskName)
        {
            // Indexes the dictionary directly, so an unknown task name throws KeyNotFoundException
            // instead of returning null.
            return CSDayTaskAwardCfg.GetAward(m_dictTextData[sTaskName].f_sAward);
        }

        public static List<string> GetAwardItem(List<string> lstAward, string sTaskName)
        {
            // Uses the same direct lookup as GetAward. lstAward is forwarded unchanged along with
            // the task's award string.
            return CSDayTaskAwardCfg.GetAwardItem(lstAward, m_dictTextData[sTaskName].f_sAward);
        }

        public string f_sTaskContent
        {
            get { return m_sTaskContent; }
        }

        public int f_uTaskNum
        {
            get { return m_uTaskNum; }
        }

        public string f_sAward
        {
            get { return m_sAward; }
        }

        public bool f_bShowBubble
        {
            get { return m_bShowBubble; }
        }
    }
}
