/*
 * Builds a one-time reverse index from item name to the list of dungeon type keys whose award
 * config lists that item, using CSFbItemAwardCfg. Only type keys containing "普通" or "竞技精英", or
 * equal to one of three literal names, are indexed. ClearData empties the index and resets the
 * guard, so the next InitFbItemAward rebuilds it.
 */
using System.Collections.Generic;
using GameLogic.Config;

namespace GameLogic.InitData
{
    class CSInitFbItemAward
    {
        static Dictionary<string, List<string>> ms_dictItemAward = new Dictionary<string, List<string>>();
        static bool ms_bInit = false;

        public static void InitFbItemAward()
        {
            // After the first build, later calls do nothing until ClearData resets the flag.
            if (ms_bInit) 
                return;
            ms_bInit = true;
            Dictionary<string, List<CSFbItemAwardCfg>> f_dictItemAward = CSFbItemAwardCfg.f_dictItemAward;
            foreach (KeyValuePair<string, List<CSFbItemAwardCfg>> pair in f_dictItemAward)
            {
                string sFbtype = pair.Key;
                // Type keys outside this filter are not indexed, so their items never appear in
                // lookups.
                if (sFbtype.Contains("普通") || sFbtype.Contains("竞技精英") || sFbtype == "NewGamingType" || sFbtype == "threeMinutes" || sFbtype == "FightGoldHill")
                {
                    List<CSFbItemAwardCfg> lCfgList = pair.Value;
                    for (int i = 0; i < lCfgList.Count; i++)
                    {
                        string sItemName = lCfgList[i].f_sItemName;
                        if (!ms_dictItemAward.ContainsKey(sItemName))
                        {
                            ms_dictItemAward[sItemName] = new List<string>();
                        }
                        // A type is added once per matching config row. An item listed twice under
                        // the same type therefore appears twice in its list.
                        ms_dictItemAward[sItemName].Add(sFbtype);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, or null when the item has no indexed type or the index
        /// has not been built.
        /// </summary>
        public static List<string> RetItemAwardFbList(string sItemName)
        {
            if (!ms_dictItemAward.ContainsKey(sItemName))
                return null;
            else
                return ms_dictItemAward[sItemName];
        }

        public static void ClearData()
        {
            if (ms_dictItemAward != null)
            {
                ms_dictItemAward.Clear();
            }
            ms_bInit = false;
        }
    }
}
