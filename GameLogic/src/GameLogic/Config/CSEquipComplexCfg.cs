/*
 * Loads the equipment crafting table once, on first use, keeping for each craftable item its
 * material names in order and a map from material to needed count. RetBottomItem walks these
 * material lists recursively until it reaches materials that no row crafts.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 装备合成：每件可合成装备所需的材料和数量（"名称*数量"，"," 分隔）
    /// </summary>
    public class CSEquipComplexCfg
    {
        private string m_sItemName;
        private List<string> m_lstMaterial;

        private static Dictionary<string, CSEquipComplexCfg> m_dictTextData = new Dictionary<string, CSEquipComplexCfg>();
        private Dictionary<string, int> m_dicNeedItem;

        static CSEquipComplexCfg()
        {
            Load("Item/EquipComplexCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSEquipComplexCfg info = new CSEquipComplexCfg();
                info.m_sItemName = oneRecord["装备名"];
                // An empty column gives an empty list; splitting "" would instead yield one empty
                // name that the loop below would record with a count of 1.
                info.m_lstMaterial = oneRecord["材料"] == "" ? new List<string>() : new List<string>(oneRecord["材料"].Split(','));

                m_dictTextData[info.m_sItemName] = info;
                // "木剑*2" needs two; a material without "*" needs one.
                info.m_dicNeedItem = new Dictionary<string, int>();
                for (int j = 0; j < info.m_lstMaterial.Count; ++j)
                {
                    string[] arrMaterial = info.m_lstMaterial[j].Split('*');
                    // After this, m_lstMaterial holds bare names, which is what RetBottomItem
                    // looks up.
                    info.m_lstMaterial[j] = arrMaterial[0];
                    // A name listed twice keeps the later count: "A*2,A*3" gives A mapped to 3,
                    // while the list holds A twice.
                    info.m_dicNeedItem[arrMaterial[0]] = arrMaterial.Length > 1 ? int.Parse(arrMaterial[1]) : 1;
                }
            }
        }

        public Dictionary<string, int> f_dicNeedItem
        {
            get { return m_dicNeedItem; }
        }

        public static CSEquipComplexCfg GetData(string key)
        {
            if (!m_dictTextData.ContainsKey(key))
            {
                Debug.LogError("EquipComplexCfg中不存在该索引：" + key);
                return null;
            }
            return m_dictTextData[key];
        }

        /// <summary>
        /// The bottom materials of an item: its materials, with every material that is itself
        /// made from others replaced by its own bottom materials. Null when the item is not made.
        /// </summary>
        public static List<string> RetBottomItem(string sItemName)
        {
            // An item with no crafting row returns null, which the recursion below treats as a
            // bottom material.
            if (!m_dictTextData.ContainsKey(sItemName))
            {
                return null;
            }
            List<string> lstBottom = new List<string>();
            List<string> lstMaterial = m_dictTextData[sItemName].m_lstMaterial;
            for (int i = 0; i < lstMaterial.Count; ++i)
            {
                // Counts are ignored and repeats are kept: if A is made of B and C, and B of D and
                // E, the result is [D, E, C]. The table must have no cycle, or this recursion
                // never ends.
                List<string> lstSub = RetBottomItem(lstMaterial[i]);
                if (lstSub == null)
                    lstBottom.Add(lstMaterial[i]);
                else
                    lstBottom.AddRange(lstSub);
            }
            return lstBottom;
        }
    }
}
