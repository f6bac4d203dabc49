/*
 * Builds a static lookup from purchase count (次数) to diamond cost and skill points gained, filled
 * from the skill point purchase table the first time the type is touched. Load creates one
 * instance per row with read-only getters, and GetData is the lookup path.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 第几次兑换技能点所需钻石和得到的技能点
    /// </summary>
    public class CSUserBuySkillPointCfg
    {
        private int m_uKey;
        private int m_uTicket;
        private int m_uSkillPoint;

        private static Dictionary<int, CSUserBuySkillPointCfg> m_dictTextData = new Dictionary<int, CSUserBuySkillPointCfg>();

        static CSUserBuySkillPointCfg()
        {
            Load("user/UserBuySkillPointCfg");
        }

        /// <summary>
        /// Repeated calls write into the same dictionary: a row with an existing count replaces
        /// that entry, and all other entries stay.
        /// </summary>
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSUserBuySkillPointCfg info = new CSUserBuySkillPointCfg();
                info.m_uKey = int.Parse(oneRecord["次数"]);
                info.m_uTicket = int.Parse(oneRecord["钻石"]);
                info.m_uSkillPoint = int.Parse(oneRecord["技能点"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uKey] = info;
            }
        }

        public int f_uTicket
        {
            get { return m_uTicket; }
        }

        public int f_uSkillPoint
        {
            get { return m_uSkillPoint; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSUserBuySkillPointCfg GetData(int key)
        {
            // A count of 0 or below is found only if the file has such a row; otherwise this logs
            // and returns null.
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("user/UserBuySkillPointCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }
    }
}
