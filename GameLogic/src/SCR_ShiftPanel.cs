/*
 * Switches the battle HUD between the arms button panel and the skill button panel. On the first
 * frame the skill manager reports started, Update hides the whole panel if there are no skill
 * buttons. It then runs SkillPanelHide, which also fetches the button lists and tweens that
 * OnClick needs. Each click plays the Change animation forward or backward, swaps the two panel
 * tweens and restarts the first button's bounce. g_bIsArms is a static flag telling which panel is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Framework;
using UI.Root;

public class SCR_ShiftPanel : MonoBehaviour 
{
	public GameObject _skillPanelObj;
	public GameObject _soldierPanelObj;
	public GameObject _goNotAllowed;

	public GameObject _armsBtnWnd;

	
	private List<SCR_ArmsBtn> m_lstArmsBtn = new List<SCR_ArmsBtn>();
	private List<SCR_SkillBtn> m_lstSkillBtn = new List<SCR_SkillBtn>();
	
	public static bool g_bIsArms;
	private SCR_ArmsBtnMgr m_scrArmsBtnMgr;
	private SCR_SkillBtnMgr m_scrSkillBtnMgr;
	
	private TweenPosition m_tweenArmsPosition;
	private TweenPosition m_tweenSkillPosition;
	
	private Animation m_aniShift;
	private float m_fClipLength;
	
	private bool m_bIsArmsPanel;
	private bool m_bIsOnce = true;
	
	private float m_fOldStartTime;//跳转界面2次问题

	void  Start ()
	{	
		m_bIsArmsPanel = true;
		m_aniShift = GetComponent<Animation>();
		m_fClipLength = m_aniShift["Change"].clip.length;
		
		m_scrSkillBtnMgr = _skillPanelObj.GetComponent<SCR_SkillBtnMgr>();
		m_scrArmsBtnMgr = _armsBtnWnd.GetComponent<SCR_ArmsBtnMgr>();
		SCR_Dll2Unity.OnDieEvent += OnDie;
	}
	void  Update ()
	{

		if(m_scrSkillBtnMgr != null && m_scrSkillBtnMgr.f_bIsStart && m_bIsOnce)
		{
			if(m_scrSkillBtnMgr.f_lstSkillBtn.Count == 0)
			{
				gameObject.SetActive(false);
			}

			
			SkillPanelHide();


			m_bIsOnce = false;
		}	
	}
	private void OnDie()
	{
		
		_goNotAllowed.SetActive(true);
	}
	private void OnClick()
	{


		// Clicks within 0.1 seconds of the last accepted one are dropped; a stored time of 0 means
		// no click has been accepted yet.
		if (m_fOldStartTime != 0 && Time.realtimeSinceStartup - m_fOldStartTime < 0.1f)
		{
			return;
		}
		
		m_fOldStartTime = Time.realtimeSinceStartup;


		I_Unity2Dll.PlaySound("点击界面正确响应");
		CSBubble.DestoryBubble();
		
		if(m_bIsArmsPanel)
		{
			m_aniShift["Change"].time = 0;
			m_aniShift["Change"].speed = 1;
			m_aniShift.Play("Change");
			m_bIsArmsPanel = false;
			
			ArmsPanelHide();
			SkillBounceAnimation();
		}
		else
		{
			// Playing from the clip end at speed -1 runs Change backward, undoing the forward
			// switch.
			m_aniShift["Change"].time = m_fClipLength;
			m_aniShift["Change"].speed = -1;
			m_aniShift.Play("Change");		
			m_bIsArmsPanel = true;
			
			SkillPanelHide();
			
			ArmsBounceAnimation();
		}
	}
	public bool f_bIsArmsPanel
	{
		get{ return m_bIsArmsPanel;}
	}

	private void ArmsBounceAnimation()
	{
		g_bIsArms = true;
		
		m_scrArmsBtnMgr.f_bHasNextArmBtn = true;
		
		m_scrArmsBtnMgr.ResetArmsCountList();
		if(m_lstArmsBtn.Count > 0)
		{
			m_lstArmsBtn[0].ResetScale();
			m_lstArmsBtn[0]._aniBounce["Bounce"].time = 0;
			m_lstArmsBtn[0]._aniBounce.Play("Bounce");
		}
	}
	private void ArmsPanelHide()
	{
		m_tweenArmsPosition.PlayForward();
		m_tweenSkillPosition.PlayReverse();
		
		// Bounce is stopped on every arms button 0.1 seconds later.
		Invoke("ArmsPanelReverse", 0.1f);
	}
	private void ArmsPanelReverse()
	{

		for(int i = 0; i < m_lstArmsBtn.Count; i++)
		{
			
			m_lstArmsBtn[i]._aniBounce.Stop("Bounce");
			
		}
	}
	

	
	private void SkillBounceAnimation()
	{		
		g_bIsArms = false;
		
		m_scrSkillBtnMgr.ResetSkillCountList();

		if(m_lstSkillBtn.Count > 0)
		{
			m_lstSkillBtn[0]._aniSkill.Play("Bounce");
		}
	}
	private void SkillPanelHide()
	{

		// Button lists and tweens are copied from the managers only while the local lists are
		// still empty.
		if(m_lstSkillBtn.Count <= 0)
		{
			m_lstSkillBtn = m_scrSkillBtnMgr.f_lstSkillBtn;
			m_tweenSkillPosition = m_scrSkillBtnMgr.f_SkillMgrTweenPos;
		}
		if(m_lstArmsBtn.Count <= 0)
		{
			m_lstArmsBtn = m_scrArmsBtnMgr.f_lstArmsBtn;
			m_tweenArmsPosition = m_scrArmsBtnMgr.f_ArmsMgrTweenPos;
		}
		// Plays the skill tween forward and the arms tween in reverse, the opposite of
		// ArmsPanelHide.
		m_tweenSkillPosition.PlayForward();
		m_tweenArmsPosition.PlayReverse();
	}

	//UnRegist OnDieEvent
	void OnDestroy()
	{
		// Otherwise the static event would keep calling OnDie on this destroyed component.
		SCR_Dll2Unity.OnDieEvent -= OnDie;
	}

}
