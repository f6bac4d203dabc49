/*
 * Loads the battle show table once, from the static constructor, grouping rows by show name into
 * lists of soldier, position and side. GetBattleShowData hands out one show's rows, and Init
 * copies the show names except the prologue into CSBattleShowMgr's list; calling Init is itself
 * enough to trigger the load.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using GameLogic.Scene;

namespace GameLogic.Config
{
    /// <summary>
    /// 战斗演示：每个演示由若干兵种、位置和阵营组成。"序幕兵" 是第一关的序幕。
    /// </summary>
    public class CSBattleShowCfg
    {
        private string m_sShowName;
        private string m_sSoldierName;
        private Vector3 m_vecSoldierPos;
        private bool m_bIsPlayer;

        /// <summary>
        /// GetBattleShowData returns these lists as they are, so changing a returned list changes
        /// the table for every later caller.
        /// </summary>
        private static Dictionary<string, List<CSBattleShowCfg>> m_dictTextData = new Dictionary<string, List<CSBattleShowCfg>>();

        static CSBattleShowCfg()
        {
            Load("Scene/BattleShowCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Starting at 1 skips the first record; calling Load a second time appends every row
            // again to its show.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSBattleShowCfg info = new CSBattleShowCfg();
                info.m_sShowName = oneRecord["演示名"];
                info.m_sSoldierName = oneRecord["兵种"];
                info.m_vecSoldierPos = ParseVector3(oneRecord["位置"]);
                // Only the exact text "是" marks a friendly soldier; any other value, blank
                // included, gives the enemy side.
                info.m_bIsPlayer = oneRecord["是否友方"] == "是";

                // Rows with the same key are appended in file order.
                if (!m_dictTextData.ContainsKey(info.m_sShowName))
                    m_dictTextData[info.m_sShowName] = new List<CSBattleShowCfg>();
                m_dictTextData[info.m_sShowName].Add(info);
            }
        }

        public string f_sSoldierName
        {
            get { return m_sSoldierName; }
        }

        public Vector3 f_vecSoldierPos
        {
            get { return m_vecSoldierPos; }
        }

        public bool f_bIsPlayer
        {
            get { return m_bIsPlayer; }
        }

        /// <summary>
        /// The soldiers of one show; an unknown show gives an empty list.
        /// </summary>
        public static List<CSBattleShowCfg> GetBattleShowData(string sShowName)
        {
            if (!m_dictTextData.ContainsKey(sShowName))
            {
                Debug.LogError("BattleShowCfg中不存在该演示：" + sShowName);
                // A fresh list each time, so a missing show never shares state with the table.
                return new List<CSBattleShowCfg>();
            }
            return m_dictTextData[sShowName];
        }

        /// <summary>
        /// Refills CSBattleShowMgr's show list with the show names in file order, less the
        /// prologue "序幕兵".
        /// </summary>
        public static void Init()
        {
            CSBattleShowMgr._lstBattleShowName.Clear();
            foreach (string sShowName in m_dictTextData.Keys)
            {
                if (sShowName != "序幕兵")
                    CSBattleShowMgr._lstBattleShowName.Add(sShowName);
            }
        }

        // "x,y,z" in one cell.
        private static Vector3 ParseVector3(string sValue)
        {
            // float.Parse throws on a cell that is not a number, and fewer than three parts throw
            // an index error; either one inside the static constructor leaves the class unusable.
            string[] arrValue = sValue.Split(',');
            return new Vector3(float.Parse(arrValue[0]), float.Parse(arrValue[1]), float.Parse(arrValue[2]));
        }
    }
}
