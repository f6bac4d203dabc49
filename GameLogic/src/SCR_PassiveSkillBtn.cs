/*
 * Runs one passive-skill button. The manager sets its skill and hero names and calls Init, and
 * clicks then try the skill through CSBattleSkillMgr. A successful cast grays the button and shows
 * the cooldown mask. Update treats the sprite name as the button state: it restores the button
 * once the cooldown is hidden and a battery use is available, and grays it when none is. In PVP
 * fields the end of each cooldown schedules an automatic click.
 */
using UnityEngine;
using GameLogic.Fight.PassiveSkillOp;
using GameLogic.Config.PassiveSkill;
using GameLogic.InitData;
using GameLogic.Common;
using GameEngine.Pool;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Character;
using GameEngine.Tick;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;
using GameLogic.SuperMan;
public class SCR_PassiveSkillBtn : MonoBehaviour 
{
	/// <summary>
	/// Each button that wakes overwrites this, so with several buttons it holds only the last one.
	/// </summary>
	public static SCR_PassiveSkillBtn f_instance;
	public UISprite _goSkillSprite;
	public GameObject _goCDMask;
	public Animation _goaniSkill;

	private string m_sSkillName;
	private string m_sHeroName;
	private string m_sNormalSprite;
	private string m_sGraySprite;
	private SCR_PassiveBtnCD m_scrPassiveBtnCD;
	private bool m_bIsClick;
	private CSTick m_tickAutoDoSkill;
	void Awake()
	{
		f_instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(_goSkillSprite.gameObject).onClick = DoClickEvent;
		UIEventListener.Get(_goSkillSprite.gameObject).onPress = DoPressEvent;
		if (!CSBattleMgr.f_instance.f_playerTeam.CanUseBatteryII())
		{
			SetBtnEnable(false);
		}
		_goCDMask.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Init must have cached m_scrPassiveBtnCD before the first frame, or this check cannot
		// run.
		if (!m_scrPassiveBtnCD.f_bCDIsShow && _goSkillSprite.spriteName == m_sGraySprite)
		{
			if (CSBattleMgr.f_instance.f_playerTeam != null && CSBattleMgr.f_instance.f_playerTeam.CanUseBatteryII())
			{
				EndSkillBtnCD();
			}
		}
		else if (_goSkillSprite.spriteName == m_sNormalSprite)
		{
			if (!CSBattleMgr.f_instance.f_playerTeam.CanUseBatteryII())
			{
				SetBtnEnable(false);
			}
		}
	}

	public void Init()
	{
		m_sNormalSprite = CSHeroPassiveSkillDetailCfg.GetData(m_sSkillName).f_sNormalSprite;
		m_sGraySprite = CSHeroPassiveSkillDetailCfg.GetData(m_sSkillName).f_sGraySprite;
		m_scrPassiveBtnCD = _goCDMask.GetComponent<SCR_PassiveBtnCD>();

		SetBtnEnable(true);
	}

	private void SetBtnEnable(bool bEnable)
	{
		// The collider is disabled along with the graying, which keeps click and press events from
		// reaching this button.
		_goSkillSprite.spriteName = bEnable ? m_sNormalSprite : m_sGraySprite;
		_goSkillSprite.GetComponent<BoxCollider>().enabled = bEnable;
	}

	private void DoClickEvent(GameObject go)
	{
		SCR_PassiveSkillBtnMgr.f_instance.DoShowSkillReadyTip();
		if (I_Unity2Dll.f_bGameStart)
		{
			// While m_bIsClick is set, a release in DoPressEvent does not put the skill up. The
			// one-second Invoke of DoPutup does that and resets the flag.
			m_bIsClick = true;
			DoPress();
			Invoke("DoPutup", 1f);

			if (CSBattleSkillMgr.f_instance.DoPassiveSkill(m_sSkillName, m_sHeroName))
			{
				StartSkillBtnCD();
				I_Unity2Dll.PlaySound("点击界面正确响应");
				CSSuperMan.ms_Instance.Clear();
				CSBattleMgr.f_instance.f_playerTeam.HeroDoSkillDecreaseBatteryNum();
			}
		}
	}

	private void DoPressEvent(GameObject go, bool bIsPress)
	{
		if (I_Unity2Dll.f_bGameStart)
		{
			if (bIsPress)
			{
				DoPress();
				CSSuperMan.ms_Instance.Clear();
			}
		}

		if (!bIsPress && !m_bIsClick)
		{
			DoPutup ();
		}
	}

	private void DoPress()
	{
		CSHeroPassiveSkillOpMgr.DoPassiveSkillPress(m_sSkillName, m_sHeroName);
	}
	
	public void DoPutup()
	{
		m_bIsClick = false;
		CSHeroPassiveSkillOpMgr.DoPassiveSkillPutup(m_sSkillName);
	}
	
	private void StartSkillBtnCD()
	{
		_goaniSkill.Play("Button");
		_goCDMask.SetActive(true);
		m_scrPassiveBtnCD.f_bCDIsShow = true;
		SetBtnEnable(false);
	}

	private void EndSkillBtnCD()
	{
		_goaniSkill.Play("CDOver");
		SetBtnEnable(true);
		if(CSSceneMgr.f_sCurFieldId.Contains ("pvp") && m_tickAutoDoSkill == null)
		{
			// The auto click waits for the CDOver clip to finish, converted to milliseconds, so a
			// 0.5 s clip gives a 500 ms tick. The null check stops a second tick from being
			// registered while one is pending.
			float fDelay = _goaniSkill.GetClip("CDOver").length;
			m_tickAutoDoSkill = CSBattleMgr.f_instance.RegisterTick(AutoDoSkill, (int)(fDelay*1000));
		}
	}

	private void AutoDoSkill()
	{
		// The tick is removed before clicking, so each cooldown end triggers a single auto click.
		CSBattleMgr.f_instance.UnRegisterTick(m_tickAutoDoSkill);
		m_tickAutoDoSkill = null;
		DoClickEvent(_goSkillSprite.gameObject);
	}

	private void OnDestroy()
	{
		// Drops any put-up still pending from a click.
		if (IsInvoking("DoPutup"))
		{
			CancelInvoke("DoPutup");
		}
	}
	//------------------get/set------------------------
	public string f_sSkillName
	{
		set{m_sSkillName = value;}
	}
	
	public string f_sHeroName
	{
		set{m_sHeroName = value;}
	}
}
