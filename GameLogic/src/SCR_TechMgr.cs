using System.Collections.Generic;
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Framework;

/// <summary>
/// The star shop window. Init sets every technology from the bought records: in each row the
/// items up to the last bought one are bought, the next one is unlocked, and the first item of a
/// row with no purchase is unlocked.
/// </summary>
public class SCR_TechMgr : MonoBehaviour
{
    private Dictionary<string, GameObject> m_dicItemObj = new Dictionary<string, GameObject>();

    public void Init()
    {
        m_dicItemObj.Clear();
        SCR_TechItem[] arrItem = GetComponentsInChildren<SCR_TechItem>(true);
        for (int i = 0; i < arrItem.Length; i++)
        {
            m_dicItemObj[arrItem[i].gameObject.name] = arrItem[i].gameObject;
        }

        Dictionary<int, int> dicRowItem = SCR_AccountDataMgr.f_dicRowitem;
        SCR_TechItem firstItem = null;
        for (int i = 0; i < arrItem.Length; i++)
        {
            string[] arrName = arrItem[i].gameObject.name.Split('_');
            int iIndex = int.Parse(arrName[0]);
            int iRow = int.Parse(arrName[1]);
            bool bBought = dicRowItem != null && dicRowItem.ContainsKey(iRow) && iIndex <= dicRowItem[iRow];
            bool bUnLocked = bBought;
            if (!bBought)
            {
                string sPreName = (dicRowItem != null && dicRowItem.ContainsKey(iRow)) ? dicRowItem[iRow] + "_" + iRow : "";
                bUnLocked = sPreName == "" ? iIndex == 0 : SCR_OpenTechBtn.f_instance != null && SCR_OpenTechBtn.f_instance.GetNextItemName(sPreName) == arrItem[i].gameObject.name;
                if (I_Unity2Dll.GetItemOpenTerm(arrItem[i].gameObject.name) == "默认开启")
                {
                    bUnLocked = true;
                }
            }
            arrItem[i].f_bIsUnLocked = bUnLocked;
            arrItem[i].SetIsEnabled(bBought);
            if (firstItem == null && bUnLocked && !bBought)
            {
                firstItem = arrItem[i];
            }
        }

        if (SCR_BuyTechBtn.f_instance != null)
        {
            SCR_BuyTechBtn.f_instance.Init();
        }
        if (SCR_ShowTechItem.f_instance != null)
        {
            SCR_ShowTechItem.f_instance.ShowStarCount(SCR_AccountDataMgr.f_uAccountStarCount);
            if (firstItem != null)
            {
                SCR_ShowTechItem.f_instance.ShowItem(firstItem);
            }
        }
    }

    /// <summary>
    /// Returns null for a name that is not in the shop.
    /// </summary>
    public GameObject GetObjByName(string sName)
    {
        if (m_dicItemObj.ContainsKey(sName))
        {
            return m_dicItemObj[sName];
        }
        return null;
    }
}
