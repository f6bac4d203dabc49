/*
 * Holds one skill button's cooldown state: the CD duration read from skill config, whether the
 * cooldown overlay is showing, and the overlay sprite's fill amount, which SCR_PassiveBtnCDMgr
 * lowers each frame.
 */
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Config.ExposeToUnity;

public class SCR_PassiveBtnCD : MonoBehaviour
{
    private UISprite m_CDSprite;

    private bool m_bCDIsShow;

    private string m_sSkillName;

    private float m_uCDTime;

    /***********************************************************************
   * sHeroOrder 英雄编号 sHeroOrder.Length == 0 被动编号 sHeroOrder.Length != 0 主动编号
   ***********************************************************************/
    public void InitAwake(string sHeroOrder)
    {
      
        m_CDSprite = GetComponent<UISprite>();

        // A non-empty hero order reads the active skill interval; otherwise the passive CD is
        // looked up by f_sSkillName, which must be set before this call.
        if (sHeroOrder != null && sHeroOrder.Length != 0)
        {
            m_uCDTime = CSHeroFightSkillCfg.GetData(sHeroOrder).f_fIntervalTime;
        }
          
        else
        {
          
            m_uCDTime = CSHeroPassiveSkillDetailCfg.GetData(m_sSkillName).f_uCDTime;
        }
    }

    public bool f_bCDIsShow
    {
        get { return m_bCDIsShow; }
        set { m_bCDIsShow = value; }
    }

    public string f_sSkillName
    {
        get { return m_sSkillName; }
        set { m_sSkillName = value; }
    }

    public float f_fCDFillAmount
    {
        get { return m_CDSprite.fillAmount; }
        set { m_CDSprite.fillAmount = value; }
    }

    public float f_uCDTime
    {
        get { return m_uCDTime; }
    }
}
