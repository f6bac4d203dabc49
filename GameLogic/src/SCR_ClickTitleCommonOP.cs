/*
 * Shows battle overlays while this object is pressed and hides them on release: the fort recovery
 * rate, the population cost on the arms buttons and the HP bars. In PVP refresh style the recovery
 * rate is never shown, but it is still hidden on release.
 */
using UnityEngine;
using GameLogic.Framework;

public class SCR_ClickTitleCommonOP : MonoBehaviour {
	private bool m_bShowMagic = true;
	
	private SCR_ArmsBtnMgr m_csrArmsBtnMgr;
	private GameObject m_armsBtnMgrObj;
	
	void Start () {
		UIEventListener.Get(this.gameObject).onPress = OnPressTitle;
		if(GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle)
		{
			m_bShowMagic = false;
		}
	}
	
	void OnPressTitle(GameObject obj, bool bIsPress)
	{
		// The manager is found by tag and cached, and the lookup repeats on each press until it
		// succeeds.
		if(m_armsBtnMgrObj == null)
		{
			m_armsBtnMgrObj = GameObject.FindGameObjectWithTag("ArmsBtnMgr");
		}
		
		if(m_armsBtnMgrObj!=null && m_csrArmsBtnMgr == null)
		{
			m_csrArmsBtnMgr = m_armsBtnMgrObj.GetComponent<SCR_ArmsBtnMgr>();		
		}
		
		if(bIsPress)
		{
            GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");
            if (SCR_FortRecoverRate.f_instance != null && m_bShowMagic)
            {
                SCR_FortRecoverRate.f_instance.ShowFortRecoverRate();
            }
			if(m_csrArmsBtnMgr != null)
			{
				m_csrArmsBtnMgr.ShowPopulationConsume();	
			}
			if(SCR_HpBarMgr.ms_instance != null)
			{
				SCR_HpBarMgr.ms_instance.ShowHPBar();
			}
        }
		else
        {
            if (SCR_FortRecoverRate.f_instance != null)
            {
                SCR_FortRecoverRate.f_instance.HideFortRecoverRate();
            }
			if(m_csrArmsBtnMgr != null)
			{
				m_csrArmsBtnMgr.HidePopulationConsume();	
			}
			if(SCR_HpBarMgr.ms_instance != null)
			{
				SCR_HpBarMgr.ms_instance.HideHPBar();
			}
        }		
	}
}
