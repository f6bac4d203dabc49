/*
 * Loads the cumulative sign-in table through CSCfgLoad.LoadTxtData when the type is first used,
 * turning each row after row 0 into a CSAddupLoginCfg that holds icons, titles, description text,
 * a VIP flag and a display order. Rows are stored by their index string for GetData, and their
 * indexes are kept in load order in m_lstAllItem. The first read of f_lstOrderItem drains that
 * list into m_lstOrderItem, sorted by display order, and later reads return the cached list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

using GameEngine.Loader;

/// <summary>
/// 每一分：每日福利-累计签到配置
/// </summary>
namespace GameLogic.Config.AddupLogin
{
    internal class CSAddupLoginCfg
    {
        /// <summary>
        /// The static constructor runs once, before the first static member access, so the table is
        /// filled before GetData or f_lstOrderItem can be read.
        /// </summary>
        static CSAddupLoginCfg()
        {
            Load("Activities/AddupLogin/AddupLoginCfg");
        }

        public static void Load(string sFileName)
        {
            List<Dictionary<string, string>> sContent = CSCfgLoad.LoadTxtData(sFileName);

            // Row 0 is not read; rows from index 1 on become entries.
            for (int i = 1; i < sContent.Count; ++i)
            {
                CSAddupLoginCfg cCfg = new CSAddupLoginCfg();

                cCfg.m_sIndex = sContent[i]["索引"];
                // A null cell in the previous-day column is stored as an empty string; the other
                // text columns are kept as read.
                cCfg.m_sPreIndex = sContent[i]["上一天"] == null ? "" : sContent[i]["上一天"];
                cCfg.m_sIcon = sContent[i]["彩图标"];
                cCfg.m_sGrayIcon = sContent[i]["灰图标"];
                cCfg.m_sDisplayTitle = sContent[i]["标题"];
                cCfg.m_sDescTitle = sContent[i]["描述标题"];
                cCfg.m_sDescContent = sContent[i]["描述内容"];
                // Both numeric columns go through int.Parse, so an empty or non-integer cell
                // throws FormatException and stops the load.
                cCfg.m_uIsVIP = int.Parse(sContent[i]["是否是VIP"]);
                cCfg.m_uOrder = int.Parse(sContent[i]["显示顺序"]);

                // A repeated index replaces the earlier dictionary entry but is appended to
                // m_lstAllItem again.
                m_dicAddupLoginCfg[cCfg.m_sIndex] = cCfg;
                m_lstAllItem.Add(cCfg.m_sIndex);
            }
        }

        public static CSAddupLoginCfg GetData(string sIndex)
        {
            // A missing index is only logged; the indexer on the next line then throws
            // KeyNotFoundException.
            if (!m_dicAddupLoginCfg.ContainsKey(sIndex))
            {
                Debug.LogError("Activities/AddupLogin/AddupLoginCfg配置表中没有此索引:" + sIndex);
            }

            return m_dicAddupLoginCfg[sIndex];
        }

        /// <summary>
        /// 按照配置的显示顺序生成list
        /// </summary>
        public static void RetAllByOrder()
        {
            // The flag is set before sorting, so f_lstOrderItem will not sort again even though
            // m_lstAllItem ends up empty.
            m_bIsOrder = true;
            // This is a selection sort. j fixes the pass count at the starting size, and each pass
            // finds the smallest m_uOrder among the items left, appends it to m_lstOrderItem and
            // removes it from m_lstAllItem. With orders A=3, B=1, C=2 the passes pick B, then C,
            // then A. Because the test is a strict <, ties keep the earlier item.
            for (int j = m_lstAllItem.Count, i = 0; i < j; i++)
            {
                string sName = "";
                int nNum = Int32.MaxValue;
                for (int k = 0; k < m_lstAllItem.Count; k++)
                {
                    int nTempNum = GetData(m_lstAllItem[k]).m_uOrder;
                    if (nTempNum < nNum)
                    {
                        nNum = nTempNum;
                        sName = m_lstAllItem[k];
                    }
                }
                m_lstOrderItem.Add(sName);
                m_lstAllItem.Remove(sName);
            }
        }

        public static List<string> f_lstOrderItem
        {
            get
            {
                // Sorting happens once, on the first read; later reads return the same list
                // object.
                if (!m_bIsOrder)
                {
                    RetAllByOrder();
                }
                return m_lstOrderItem;
            }
        }

        public string f_sPreIndex
        {
            get
            {
                return m_sPreIndex;
            }
        }

        public string f_sIcon
        {
            get
            {
                return m_sIcon;
            }
        }

        public string f_sGrayIcon
        {
            get
            {
                return m_sGrayIcon;
            }
        }

        public string f_sDisplayTitle
        {
            get
            {
                return m_sDisplayTitle;
            }
        }

        public string f_sDescTitle
        {
            get
            {
                return m_sDescTitle;
            }
        }

        public string f_sDescContent
        {
            get
            {
                return m_sDescContent;
            }
        }

        private string m_sIndex;
        private string m_sPreIndex;
        private string m_sIcon;
        private string m_sGrayIcon;
        private string m_sDisplayTitle;
        private string m_sDescTitle;
        private string m_sDescContent;
        private int m_uIsVIP;
        private int m_uOrder;
        /// <summary>
        /// These static tables are shared by every instance. m_dicAddupLoginCfg maps index to row,
        /// m_lstAllItem holds indexes in load order until sorting drains it, and m_lstOrderItem
        /// holds them by display order.
        /// </summary>
        private static Dictionary<string, CSAddupLoginCfg> m_dicAddupLoginCfg = new Dictionary<string, CSAddupLoginCfg>();
        private static List<string> m_lstAllItem = new List<string>();
        private static List<string> m_lstOrderItem = new List<string>();
        private static bool m_bIsOrder = false;
    }
}
