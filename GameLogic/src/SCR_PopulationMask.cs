/*
 * Overlay on one card, shown when that card's soldiers would exceed the population cap. Start
 * caches the card's name, index and added population, finds the manager by the ArmsBtnMgr tag, and
 * hides the overlay; SCR_PopulationMaskMgr later toggles it through f_goPopulationMask and
 * f_bPopulationMaskIsShow. Tapping the visible overlay plays an error sound and shows a 人口不足
 * bubble. In auto mode the tap also moves the card into or out of the shared auto queue.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Scene;

public class SCR_PopulationMask : MonoBehaviour
{
    public SCR_ArmsBtn _scrArmsBtn;

    SCR_ArmsBtnMgr m_scrArmsBtnMgr;

    Vector4 m_vecBtnDimensions;
    string m_sArmsName;
    string m_sFieldType;
    float m_fHeight;
    int m_uIndex;
    int m_nArmsAddPopulation;
    bool m_nIsGather;
    bool m_bPopulationMaskIsShow;
    void Start()
    {
        m_sArmsName = _scrArmsBtn.f_sSoldierName;
        m_uIndex = _scrArmsBtn.f_uIndex;
        m_scrArmsBtnMgr = GameObject.FindGameObjectWithTag("ArmsBtnMgr").GetComponent<SCR_ArmsBtnMgr>();
        m_vecBtnDimensions = GetComponent<UISprite>().drawingDimensions;
		// Half the sprite's drawn height (top minus bottom), used as the bubble's offset; a sprite
		// from 0 to 100 gives 50.
		m_fHeight = (m_vecBtnDimensions.w - m_vecBtnDimensions.y) / 2;
        m_nArmsAddPopulation = I_Unity2Dll.RetArmsAddPopulation(m_sArmsName);
        // True only for 采矿兵.
        m_nIsGather = m_sArmsName == "采矿兵" ? true : false ;
        gameObject.SetActive(false);
        m_bPopulationMaskIsShow = false;
        m_sFieldType = CSSceneMgr.f_sCurFieldId;  
    }

	public void OnBtnClick()
	{
        // A card that can't be clicked gives no sound, bubble or queue change.
        if (!_scrArmsBtn.f_bArmBtnCanClick)
        {
            return;
        }

        I_Unity2Dll.PlaySound("点击界面错误反馈");
		CSBubble.ShowBubble("人口不足", gameObject.transform, m_fHeight, eBubbleType.eBT_Population);
		
		if (SCR_AutoArmsBtn.m_bAutoArms)
		{
			if (SCR_AutoArmsBtn.m_lstAutoArmsIndex.Contains(m_uIndex))
			{
				// The queue position is read before removal so UpdateAutoIndex can renumber the
				// cards that followed.
				int currentIndex = m_scrArmsBtnMgr.RemoveNumIndex(m_uIndex);
				SCR_AutoArmsBtn.m_lstAutoArmsIndex.Remove(m_uIndex);
				m_scrArmsBtnMgr.UpdateAutoIndex(currentIndex);
				_scrArmsBtn._AutoIndex.gameObject.SetActive(false);
			}
			else
			{
				SCR_AutoArmsBtn.m_lstAutoArmsIndex.Add(m_uIndex);
				// The label shows the card's 1-based place in the queue, e.g. the third card added
				// shows 3.
				_scrArmsBtn._AutoIndex.text = SCR_AutoArmsBtn.m_lstAutoArmsIndex.Count.ToString();
				_scrArmsBtn._AutoIndex.gameObject.SetActive(true);
			}
		}
	}

    public int f_uArmsAddPopulation
    {
        get
        {
            return m_nArmsAddPopulation;
        }
    }
    public bool f_bPopulationMaskIsShow
    {
        get { return m_bPopulationMaskIsShow; }
        set
        {
            m_bPopulationMaskIsShow = value;
        }
    }

    public bool f_nIsGather
    {
        get
        {
            return m_nIsGather;
        }
    }
    public GameObject f_goPopulationMask
    {
        get
        {
            return this.gameObject;
        }
    }
}
