/*
 * Keeps one population mask per card, in the same order as the card list of SCR_ArmsBtnMgr and the
 * CD list of SCR_ArmsBtnCDMgr taken from this GameObject in Start. Masks arrive through the
 * write-only f_PopulationMask setter as each card is created. setPopMaskState acts only on
 * changes: it shows a mask when a card no longer fits under the limit and hides it when the card
 * fits again. When a CD is still running, hiding the mask restores the CD overlay. SCR_AutoArmsBtn
 * calls CkeckPopulationMask to skip masked cards.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Scene;

public class SCR_PopulationMaskMgr : MonoBehaviour
{
    List<SCR_ArmsBtn> m_lstArmsBtn = new List<SCR_ArmsBtn>();

    List<SCR_ArmsBtnCD> m_lstArmsBtnCD = new List<SCR_ArmsBtnCD>();
    
    List<SCR_PopulationMask> m_lstPopulationMask = new List<SCR_PopulationMask>();

    public void Start()
    {  
        m_lstArmsBtn = GetComponent<SCR_ArmsBtnMgr>().f_lstArmsBtn;
        m_lstArmsBtnCD = GetComponent<SCR_ArmsBtnCDMgr>().f_lstArmsBtnCD;
    }

    public void setPopMaskState(int uPopulation, int m_nPopulationLimit, bool bIsMaxGatherNum)
    {
        for (int i = 0; i < m_lstPopulationMask.Count; i++)
        {
            // With population 8, limit 10 and a card adding 3, 11 > 10 shows the mask; once
            // population is 7, 10 <= 10 hides it again.
            if (m_lstPopulationMask[i].f_uArmsAddPopulation + uPopulation > m_nPopulationLimit
                && !m_lstPopulationMask[i].f_bPopulationMaskIsShow)
            {
                m_lstPopulationMask[i].f_goPopulationMask.SetActive(true);
                m_lstPopulationMask[i].f_bPopulationMaskIsShow = true;
                // While masked, the CD overlay is hidden and the colored icon shown, with a
                // wireframe hint in the three listed guides.
                m_lstArmsBtnCD[i].f_goCDObj.SetActive(false);
                m_lstArmsBtnCD[i]._scrArmsBtn._goArmsIcon.SetActive(true);
                switch (SCR_GuideMgr.m_sCurGuide)
                {
                    case "Woodcutting1战斗":
                    case "普通1_1战斗":
                    case "普通1_2战斗":
                        SCR_ArmsBtnCDMgr._PlayerInstance.CreateWireFrameClearCD(i, 3);
                        break;
                    default:
                        break;
                }
                m_lstArmsBtnCD[i]._scrArmsBtn._goArmsIconGrey.SetActive(false);
            }
            else if (m_lstPopulationMask[i].f_uArmsAddPopulation + uPopulation <= m_nPopulationLimit
                && m_lstPopulationMask[i].f_bPopulationMaskIsShow)
            {
                if (m_lstPopulationMask[i].f_bPopulationMaskIsShow)
                {
                    // WarmClick("population") fires once, on the change from masked to unmasked.
                    m_lstArmsBtn[i].WarmClick("population");
                }

                m_lstPopulationMask[i].f_bPopulationMaskIsShow = false;
                m_lstPopulationMask[i].f_goPopulationMask.SetActive(false);
                // If the card's CD is still showing, the CD overlay and grey icon come back.
                if (m_lstArmsBtnCD[i].f_bCDIsShow)
                {
                    m_lstArmsBtnCD[i].f_goCDObj.SetActive(true);
                    m_lstArmsBtnCD[i]._scrArmsBtn._goArmsIcon.SetActive(false);
                    switch (SCR_GuideMgr.m_sCurGuide)
                    {
                        case "Woodcutting1战斗":
                        case "普通1_1战斗":
                        case "普通1_2战斗":
                            SCR_ArmsBtnCDMgr._PlayerInstance.CreateWireFrameClearCD(i, 3);
                            break;
                        default:
                            break;
                    }
                    m_lstArmsBtnCD[i]._scrArmsBtn._goArmsIconGrey.SetActive(true);
                }
            }
        }
    }

    public bool CkeckPopulationMask(int index)
    {
        // Throws for an index beyond the masks registered so far.
        return m_lstPopulationMask[index].f_bPopulationMaskIsShow;
    }

    public SCR_PopulationMask f_PopulationMask
    {
        set
        {
            m_lstPopulationMask.Add(value);
        }
    }

}
