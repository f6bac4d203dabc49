/*
 * Drives the rune list and the rune detail window of the hero screen through one lazily created
 * instance. ShowRuneList fills a content object with the bag runes that match a part's configured
 * rune, or with a zero-count placeholder. UpdateRuneInfo refreshes list entries after an inlay or
 * removal and reloads the hero's main data. RetRuneWndInfo gathers the name, suit, attribute
 * lines, count and description for the selected part and hands them to CSDll2Unity. Rune names are
 * internal item names, looked up in CSBaseItemCfg for their display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic.Item.Hero;
using GameLogic.InitData;
using GameLogic.Config;
using UnityEngine;

namespace GameLogic.Item
{
    class CSRune
    {
        private static CSRune ms_instance;

        private List<CSRuneListItem> m_lstItem = new List<CSRuneListItem>();
        /// <summary>
        /// 符文备份
        /// </summary>
        private List<string> m_sItemlst = new List<string>();

        /// <summary>
        /// 镶嵌的符文名字
        /// </summary>
        private string m_sInlayRuneName = "";

        /// <summary>
        /// 卸下的符文名字
        /// </summary>
        private string m_sRemoveRuneName = "";

        /// <summary>
        /// Window and part from the last RetRuneWndInfo call that passed a window; later calls
        /// without a window reuse this one and act only for this same part.
        /// </summary>
        private GameObject m_goRuneWnd;
        private string m_sItemName = "";
        private int m_uCurPart;

        public static CSRune f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSRune();
                }
                return ms_instance;
            }
        }

        private void ClearList()
        {
            m_lstItem.Clear();
        }
        //符文
        public void ShowRuneList(GameObject goContent, int uRuneType)
        {
            m_sItemlst.Clear();
            //首先进行判断  当前背包类型是什么 英雄或宝物、金币、符文，，如果是符文再继续向下做一次判断符文的类型：例如 A 型符文  W 符文
            Dictionary<string, CSBagItemData> tempBagItemlst = CSBagItemData.GetBagItem(4);
            if (tempBagItemlst != null)
            {
                foreach (var item in tempBagItemlst.Keys)
                {
                    // Only the bag entry named exactly like the rune configured for this part is
                    // shown, and dictionary keys are unique, so at most one entry matches.
                    if (item == Config.CSRuneItemCfg.GetData(uRuneType).f_sRuneName)
                    {
                        CSRuneListItem.ShowItem(tempBagItemlst[item], goContent);
                        m_sItemName = tempBagItemlst[item].f_sItemName;
                        m_sItemlst.Add(tempBagItemlst[item].f_sItemName);
                    }
                }
                // When the bag holds no matching rune, a placeholder for the configured rune is
                // shown with count 0, as it is when the bag category is null.
                if (m_sItemlst == null || m_sItemlst.Count < 1)
                {
                    m_sItemName = RuneItem(uRuneType);
                    CSRuneListItem.CreatItemNext(m_sItemName, goContent);

                }
            }
            else
            {
                m_sItemName = RuneItem(uRuneType);
                CSRuneListItem.CreatItemNext(m_sItemName, goContent);
            }
        }

        public string RuneItem(int uPart)
        {
            CSRuneItemCfg cfg = CSRuneItemCfg.GetData(uPart);
            // An unconfigured part yields an empty name.
            string sItemName = cfg != null ? CSRuneItemCfg.GetData(uPart).f_sRuneName : "";
            return sItemName;
        }
        //符文
        public void UpdateRuneInfoEnd(string sAddRuneName, string sDelRuneName)
        {
            // Replays the names stored by the last UpdateRuneInfo rather than its own arguments.
            UpdateItemInfo(m_sInlayRuneName, m_sRemoveRuneName);
        }

        public void UpdateRuneInfo(string sAddRuneName, string sDelRuneName)
        {
            m_sInlayRuneName = sAddRuneName;
            m_sRemoveRuneName = sDelRuneName;

            UpdateItemInfo(sAddRuneName, sDelRuneName);

            if (SCR_HeroMainMgr.f_instance != null)
            {
                CSHeroMain.GetHeroMainData(SCR_HeroMainMgr.f_instance.f_sHeroName);
            }
        }

        //符文
        private void UpdateItemInfo(string sAddRuneName, string sDelRuneName)
        {
            Dictionary<string, CSBagItemData> tempBagItemlst = CSBagItemData.GetBagItem(4);
            // Inlaying and removing the same rune leaves every count as it was, so nothing is
            // redrawn.
            if (tempBagItemlst == null || sAddRuneName == sDelRuneName)
            {
                return;
            }

            // A rune still in the bag gets its list entry updated or created, while one no longer
            // in the bag has its entry destroyed. The same rule is then applied to the removed
            // rune's name.
            if (tempBagItemlst.ContainsKey(sAddRuneName))
            {
                CSRuneListItem.UpdateItemInfo(tempBagItemlst[sAddRuneName]);
            }
            else
            {
                CSRuneListItem item = CSRuneListItem.GetItem(sAddRuneName);
                if (item != null)
                {
                    item.DestroyItem();
                    m_lstItem.Remove(item);
                }
            }

            if (tempBagItemlst.ContainsKey(sDelRuneName))
            {
                CSRuneListItem.UpdateItemInfo(tempBagItemlst[sDelRuneName]);
            }
            else
            {
                CSRuneListItem item = CSRuneListItem.GetItem(sDelRuneName);

                if (item != null)
                {
                    item.DestroyItem();
                    m_lstItem.Remove(item);
                }
            }
        }

        /// <summary>
        /// 返回符文窗口对应信息
        /// </summary>
        public void RetRuneWndInfo(GameObject obj, string sHeroName, int uPart)
        {
            if (obj == null && m_goRuneWnd == null)
            {
                return;
            }

            // A call without a window reuses the cached window and keeps the cached part, while a
            // call with a window replaces both. The part check below therefore only filters calls
            // made without a window.
            if (obj == null)
            {
                obj = m_goRuneWnd;
            }
            else
            {
                m_uCurPart = uPart;
                m_goRuneWnd = obj;
            }

            if (uPart != m_uCurPart)
            {
                return;
            }

            int uState = CSHeroMain.RetRuneState(sHeroName, uPart);
            string sName = "";
            string sNameCh = "";
            string[] sAttrAdd = new string[4];
            int uRuneNum = 0;
            string sDes = "";
            // A hero with no rune data, or an empty part, falls back to the rune configured for
            // the part, with count 0.
            CSHeroRuneData data = CSHeroRuneData.GetData(sHeroName);
            if (data != null)
            {
                sNameCh = data.GetRuneNameByPart(uPart);
                uRuneNum = sNameCh != "none" ? data.GetRuneCountByPart(uPart) : 0;
                sNameCh = sNameCh != "none" ? sNameCh : RuneItem(uPart);
            }
            else
            {
                sNameCh = RuneItem(uPart);
            }

            CSBaseItemCfg bic = CSBaseItemCfg.GetData(sNameCh);

            sName = sNameCh;
            if (bic != null)
            {
                sNameCh = bic.f_sDisPlayName;
                sDes = bic.f_sItemDes;
            }
            string sSuit = "";
            // The suit lookup uses the internal rune name, not the display name set above.
            CSRuneSuitCfg data1 = CSRuneSuitCfg.GetDataByRuneName(sName);
            if (data1 != null)
            {
                sSuit = data1.f_sDisPlayName;
                // Example: display name X and suit display name Y give X.Y.
                sNameCh = sNameCh + "." + sSuit;
                CSRuneSuitPropertyCfg data2 = CSRuneSuitPropertyCfg.GetData(data1.f_sSuitName);
                // Builds four attribute lines, one for each value index of the suit property; with
                // no suit they stay null.
                for (int i = 0; i < 4; i++)
                {
                    sAttrAdd[i] = data2.f_sProType + "  +  " + data2.f_arrProValue[i];
                }
            }
            GameLogic.Framework.CSDll2Unity.RetRuneWndInfo(obj, uState, sName, sNameCh, sAttrAdd, uRuneNum, sDes);
        }
    }
}
