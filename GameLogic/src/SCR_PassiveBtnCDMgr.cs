/*
 * Drains cooldown overlays for every registered skill button. Buttons are added and removed
 * through the write-only list properties. Each frame, every button whose CD is showing loses fill
 * at a rate of one full overlay per CD time, and on reaching zero the overlay is hidden and
 * refilled to 1. The instance set in Awake is reachable through f_instance, and ClearAllCD also
 * runs on the external clear-all event.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;

public class SCR_PassiveBtnCDMgr : MonoBehaviour
{
    private static SCR_PassiveBtnCDMgr ms_instance;

    List<GameObject> m_lstSkillObj = new List<GameObject>();

    /// <summary>
    /// When false, Update skips draining and every overlay stays where it is.
    /// </summary>
    private bool m_bColdDown;

    void Awake()
    {
        ms_instance = this;
        m_bColdDown = true;

        SCR_Dll2Unity.ClearAllCDEvent += ClearAllCD;
    }
    
    void Update()
    {
        if (!m_bColdDown)
        {
            return;
        }

        for (int i = 0; i < m_lstSkillObj.Count; i++)
        {
            SCR_PassiveBtnCD scrPassiveBtnCD = m_lstSkillObj[i].GetComponentInChildren<SCR_PassiveBtnCD>();

            if (scrPassiveBtnCD != null)
            {
                if (scrPassiveBtnCD.f_bCDIsShow)
                {
                    // Example: a 4 s CD loses 0.25 of fill per second, so a full overlay empties
                    // after 4 s; Time.deltaTime makes the rate follow the time scale.
                    scrPassiveBtnCD.f_fCDFillAmount -= (float)(1.0f / scrPassiveBtnCD.f_uCDTime) * Time.deltaTime;
                    
                    // A zero CD time clears on the first tick.
                    if (scrPassiveBtnCD.f_fCDFillAmount <= 0 || scrPassiveBtnCD.f_uCDTime == 0)
                    {
                        ClearCD(i);
                    }
                }   
            }
        }
    }
    
    /***********************************************************************
    * 清除所有按钮的CD
    ***********************************************************************/
    public void ClearAllCD()
    {
        for (int i = 0; i < m_lstSkillObj.Count; i++)
        {
            SCR_PassiveBtnCD scrPassiveBtnCD = m_lstSkillObj[i].GetComponentInChildren<SCR_PassiveBtnCD>();

            if (scrPassiveBtnCD != null)
            {
                if (scrPassiveBtnCD.f_bCDIsShow)
                {
                    ClearCD(i);
                }
            }
        }
    }

    /***********************************************************************
    * 清除一个按钮的CD
    ***********************************************************************/
    public void ClearCD(int uIndex)
    {
        SCR_PassiveBtnCD scrPassiveBtnCD = m_lstSkillObj[uIndex].GetComponentInChildren<SCR_PassiveBtnCD>();

        if (scrPassiveBtnCD != null)
        {
            // Left hidden and full, so the next cooldown starts from 1.
            scrPassiveBtnCD.f_bCDIsShow = false;

            scrPassiveBtnCD.gameObject.SetActive(false);

            scrPassiveBtnCD.f_fCDFillAmount = 1.0f;
        }
    }

    public GameObject f_lstAddSkillObj
    {
        set { m_lstSkillObj.Add(value); }
    }

    public GameObject m_lstRemoveSkillObj
    {
        set { m_lstSkillObj.Remove(value); }
    }

    public bool f_bNeedColdDown
    {
        set { m_bColdDown = value; }
    }

    public static SCR_PassiveBtnCDMgr f_instance
    {
        get { return ms_instance; }
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.ClearAllCDEvent -= ClearAllCD;
    }

}
