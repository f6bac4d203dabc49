/*
 * Loads the field drop table once, on first use, grouping rows by field id so each field maps to
 * its drop rows in file order. GetData and f_dictItemAward expose those lists, and RetSweepOdds
 * searches one field's rows for an item's chance.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 关卡掉落的物品、数量和扫荡几率（百分比）
    /// </summary>
    public class CSFbItemAwardCfg
    {
        private string m_sFieldId;
        private string m_sItemName;
        private uint m_uItemCount;
        private int m_uSweepOdds;

        private static Dictionary<string, List<CSFbItemAwardCfg>> m_dictTextData = new Dictionary<string, List<CSFbItemAwardCfg>>();

        static CSFbItemAwardCfg()
        {
            Load("Scene/Award/FbItemAwardCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Index 0 of the records is skipped; every later row is read as a drop.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSFbItemAwardCfg info = new CSFbItemAwardCfg();
                info.m_sFieldId = oneRecord["关卡ID"];
                info.m_sItemName = oneRecord["物品名"];
                // uint.Parse throws on a negative count, so counts in the table must be zero or
                // more.
                info.m_uItemCount = uint.Parse(oneRecord["数量"]);
                info.m_uSweepOdds = int.Parse(oneRecord["扫荡几率"]);

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sFieldId))
                    m_dictTextData[info.m_sFieldId] = new List<CSFbItemAwardCfg>();
                m_dictTextData[info.m_sFieldId].Add(info);
            }
        }

        public string f_sItemName
        {
            get { return m_sItemName; }
        }

        public uint f_uItemCount
        {
            get { return m_uItemCount; }
        }

        /// <summary>
        /// The rows of one key in file order; null for an unknown key.
        /// </summary>
        public static List<CSFbItemAwardCfg> GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                return null;
            }
            return m_dictTextData[key];
        }

        public static Dictionary<string, List<CSFbItemAwardCfg>> f_dictItemAward
        {
            // The whole live table is returned, so callers see, and can change, every field's
            // rows.
            get { return m_dictTextData; }
        }

        /// <summary>
        /// Drop chance in percent of an item in a field; 0 when the field does not drop it.
        /// </summary>
        public static int RetSweepOdds(string sFieldId, string sItemName)
        {
            if (!m_dictTextData.ContainsKey(sFieldId))
                return 0;
            List<CSFbItemAwardCfg> lstData = m_dictTextData[sFieldId];
            for (int i = 0; i < lstData.Count; ++i)
            {
                // If an item appears twice in one field, the first row's chance wins.
                if (lstData[i].m_sItemName == sItemName)
                    return lstData[i].m_uSweepOdds;
            }
            // A field that is missing, or lacks the item, gives 0, the same value as a row whose
            // chance is 0.
            return 0;
        }
    }
}
