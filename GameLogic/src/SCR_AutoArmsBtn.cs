/*
 * Each frame, clicks at most one queued card: walks the shared auto list in queue order and taps
 * the first card whose cost is below current mana, whose CD fill is exactly 1, and which has no
 * population mask showing.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Framework;

public class SCR_AutoArmsBtn : MonoBehaviour
{
    public static bool m_bAutoArms = false;
    public static List<int> m_lstAutoArmsIndex = new List<int>();
    public SCR_ArmsBtnMgr m_scrArmsBtnMgr;
    public SCR_ArmsBtnCDMgr m_scrArmsBtnCDMgr;
	public SCR_PopulationMaskMgr m_scrPopulationMaskMgr;

    List<SCR_ArmsBtn> m_lstArmsBtn;
    int m_uCurMp;

    void Start()
    {
        m_lstArmsBtn = m_scrArmsBtnMgr.f_lstArmsBtn;
    }

    void Update()
    {
        m_uCurMp = I_Unity2Dll.GetPlayerCurMp();

        for (int i = 0; i < m_lstAutoArmsIndex.Count; i++)
        {
			if (m_uCurMp > m_lstArmsBtn[m_lstAutoArmsIndex[i]].f_uMagicConsume 
			    && m_scrArmsBtnCDMgr.f_lstArmsBtnCD[m_lstAutoArmsIndex[i]].f_fCDFillAmount == 1.0f 
			    && !m_scrPopulationMaskMgr.CkeckPopulationMask(m_lstAutoArmsIndex[i]))
			{
				m_lstArmsBtn[m_lstAutoArmsIndex[i]].f_bIsEnable = true;
				m_lstArmsBtn[m_lstAutoArmsIndex[i]].ClickBtn(true, false);
				break;

			}
        }
    }
}
