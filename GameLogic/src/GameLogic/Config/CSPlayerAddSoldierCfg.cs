/*
 * Loads a table of Vector3 positions keyed by an integer index the first time the class is
 * touched, and lets callers fetch one position by index.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 兵营出兵点相对基地的位置
    /// </summary>
    public class CSPlayerAddSoldierCfg
    {
        private int m_uIndex;
        private Vector3 m_vec3ArmsPos;

        private static Dictionary<int, CSPlayerAddSoldierCfg> m_dictTextData = new Dictionary<int, CSPlayerAddSoldierCfg>();

        static CSPlayerAddSoldierCfg()
        {
            Load("Fight/PlayerAddSoldierCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSPlayerAddSoldierCfg info = new CSPlayerAddSoldierCfg();
                // The index must be a whole number. A bad cell makes int.Parse throw, and the
                // static constructor fails with it.
                info.m_uIndex = int.Parse(oneRecord["下标"]);
                info.m_vec3ArmsPos = ParseVector3(oneRecord["兵营位置"]);

                // A repeated key keeps the last row.
                m_dictTextData[info.m_uIndex] = info;
            }
        }

        /// <summary>
        /// Vector3 is a struct, so callers get their own copy of the position.
        /// </summary>
        public Vector3 armsPos
        {
            get { return m_vec3ArmsPos; }
        }

        /// <summary>
        /// Logs and returns null for an unknown key.
        /// </summary>
        public static CSPlayerAddSoldierCfg GetDataByIndex(int key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("PlayerAddSoldierCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        // "x,y,z" in one cell.
        private static Vector3 ParseVector3(string sValue)
        {
            // Split gives the three parts, so "1.5,0,-2" becomes (1.5, 0, -2). Fewer than three
            // parts throws IndexOutOfRangeException, and any extra parts are ignored. float.Parse
            // reads numbers in the current culture's format.
            string[] arrValue = sValue.Split(',');
            return new Vector3(float.Parse(arrValue[0]), float.Parse(arrValue[1]), float.Parse(arrValue[2]));
        }
    }
}
