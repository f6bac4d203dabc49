/*
 * Loads named battle numbers from "Fight/BattleValueCfg" once, from the static constructor, and
 * serves them by name; the skill point cap can be overwritten at run time from a server value.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 战斗数值配置：名称对应一个数值
    /// </summary>
    public class CSBattleValueCfg
    {
        private string m_sName;
        private float m_fNum;

        private static Dictionary<string, CSBattleValueCfg> m_dictTextData = new Dictionary<string, CSBattleValueCfg>();

        static CSBattleValueCfg()
        {
            Load("Fight/BattleValueCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBattleValueCfg info = new CSBattleValueCfg();
                info.m_sName = oneRecord["名称"];
                info.m_fNum = float.Parse(oneRecord["数值"]);

                m_dictTextData[info.m_sName] = info;
            }
        }

        public float f_fNum
        {
            get { return m_fNum; }
        }

        public int f_uNum
        {
            // The cast truncates toward zero, so 2.7 gives 2 and -1.5 gives -1; num below does the
            // same.
            get { return (int)m_fNum; }
        }

        public int num
        {
            get { return (int)m_fNum; }
        }

        public static CSBattleValueCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("Fight/BattleValueCfg中不存在该索引：" + key);
                // After logging, null comes back, so reading f_fNum straight off GetData throws
                // for an unknown key.
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// The server sends the skill point cap; it replaces the "技能点上限" value.
        /// </summary>
        public static void SetMaxSkillPoint(int uNum)
        {
            // When the table lacks the cap, an entry is made first so the write below always has a
            // target; the int is stored as a float and reads back through f_uNum.
            if (!m_dictTextData.ContainsKey("技能点上限"))
            {
                CSBattleValueCfg info = new CSBattleValueCfg();
                info.m_sName = "技能点上限";
                m_dictTextData[info.m_sName] = info;
            }
            m_dictTextData["技能点上限"].m_fNum = uNum;
        }
    }
}
