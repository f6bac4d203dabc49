/*
 * Lays out a ranked PVP list from three comma-separated strings and reuses a pool of row objects
 * across calls. The level string decides how many rows appear. Name and score entries are matched
 * to it by index, so each must have at least as many entries. Pooled rows are refreshed first,
 * extra rows are created and added to the pool, and surplus pooled rows are hidden rather than
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Common;

public class SCR_PVP3DUIMgr : MonoBehaviour 
{
	//界面
	public GameObject _goPVPPanel;
	public UIGrid _PVPPosGrid;
	
	/// <summary>
	/// Rows are never removed from this pool, only hidden.
	/// </summary>
	private List<GameObject> m_lstPVPItem = new List<GameObject>();
	
	public void SetPVPPos(string sLevel,string sName,string sScore)
	{
		string[] arrLevel = sLevel.Split(',');
		string[] arrName = sName.Split(',');
		string[] arrScore = sScore.Split(',');
		
		int uLength = arrLevel.Length;
		
		// Example: with 3 pooled rows and 5 levels, rows 0-2 are refreshed and rows 3-4 are
		// created. With 5 pooled rows and 3 levels, the else branch fills rows 0-2 and hides rows
		// 3-4.
		if (uLength >= m_lstPVPItem.Count)
		{
			for (int uOrder = 0;uOrder < m_lstPVPItem.Count;uOrder++ )
			{
				GameObject goPVPItem = m_lstPVPItem[uOrder];
				SCR_PVPItemMgr scrPVPItemMgr = goPVPItem.GetComponent<SCR_PVPItemMgr>();
				// The rank shown is the index plus one, so the first entry is rank 1.
				scrPVPItemMgr.SetPVPItem(uOrder+1,arrLevel[uOrder],arrName[uOrder],arrScore[uOrder]);
				goPVPItem.SetActive(true);
			}
			
			for (int uOrder = m_lstPVPItem.Count;uOrder < uLength;uOrder++ )
			{
				GameObject goPVPItem = I_Unity2Dll.CreateGameObject("PVPItem");
                goPVPItem.transform.parent = _PVPPosGrid.transform;
                goPVPItem.transform.localScale = Vector3.one;
                SCR_PVPItemMgr scrPVPItemMgr = goPVPItem.GetComponent<SCR_PVPItemMgr>();
				scrPVPItemMgr.SetPVPItem(uOrder+1,arrLevel[uOrder],arrName[uOrder],arrScore[uOrder]);
				m_lstPVPItem.Add(goPVPItem);
			}
		}
		else
		{
			for (int uOrder = 0;uOrder < uLength;uOrder++ )
			{
				GameObject goPVPItem = m_lstPVPItem[uOrder];
				SCR_PVPItemMgr scrPVPItemMgr = goPVPItem.GetComponent<SCR_PVPItemMgr>();
				scrPVPItemMgr.SetPVPItem(uOrder+1,arrLevel[uOrder],arrName[uOrder],arrScore[uOrder]);
				goPVPItem.SetActive(true);
			}
			
			for (int uOrder = uLength;uOrder < m_lstPVPItem.Count;uOrder++ )
			{
				GameObject goPVPItem = m_lstPVPItem[uOrder];
				goPVPItem.SetActive(false);
			}
		}
		
		// Reposition lays the grid out at once, and repositionNow asks it to lay out again on its
		// next update.
		_PVPPosGrid.Reposition();
		_PVPPosGrid.repositionNow = true;		
	}
}
