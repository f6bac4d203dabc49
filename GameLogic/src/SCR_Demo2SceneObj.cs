/*
 * Drives the battle scene's shared UI. On wake it hides the fort and the lower board, then reveals
 * them in a timed sequence when the battle opens. It switches the system hero's alive and dead
 * indicators while keeping the passive-skill cooldown and change-fight buttons in step. It also
 * spawns floating damage numbers and stacked new-soldier warning signs. Other scripts reach it
 * through the static f_instance, which Awake sets, so they can only use it after this object has
 * woken.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;
using GameLogic.SuperMan;
using GameLogic.Common;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.PassiveSkillOp;
using GameEngine.Pool;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
public class SCR_Demo2SceneObj : MonoBehaviour 
{
	public GameObject _goUIText;
	public GameObject _goPlayerMagic;
	public GameObject _goSkillBlack;
	public GameObject _goFort;
	public GameObject _goDown;
	public SCR_ArmsBtnMgr _scrArmsBtnMgr;
	public SCR_SkillBtnMgr _scrSkillBtnMgr;
	public SCR_BattleStartPre _scrBattleStartPre;
	public GameObject _goSystemHeroDie;
	public GameObject _goSystemHeroAlive;
	public GameObject _goNewHeroWarningSign;
	/// <summary>
	/// Set in Awake, so if more than one instance wakes, f_instance returns the last one.
	/// </summary>
	private static SCR_Demo2SceneObj ms_instance;
	private SCR_FortLevelTechMgr m_scrFortLevelTechMgr;
	private Transform m_uiRootTransfom;
	private Vector3 m_vecPos = Vector3.zero;
	private List<string> m_RefreshWarningHerolst = new List<string>();

	void Awake()
	{
		ms_instance = this;
		_goFort.SetActive(false);
		_goDown.SetActive(false);
		// GetComponent still finds the manager on the fort after it has been deactivated, so
		// ShowFort can use the cached reference.
		m_scrFortLevelTechMgr = _goFort.GetComponent<SCR_FortLevelTechMgr>();
	}

	// Use this for initialization
	void Start () 
	{
		// The UI root is found here, not in Awake, so CreateDamageNum needs Start to have run
		// first.
		m_uiRootTransfom = GameObject.FindGameObjectWithTag("UIRoot").transform;
	}

	public void InitSystemHeroState()
	{
		_goSystemHeroAlive.SetActive(false);
		_goSystemHeroDie.SetActive(false);
	}

	public void SystemHeroAlive()
	{
		_goSystemHeroAlive.SetActive(true);
		_goSystemHeroDie.SetActive(false);
		// Revival clears every cooldown and turns cooldown counting back on, while SystemHeroDie
		// turns the counting off.
		if (SCR_PassiveBtnCDMgr.f_instance != null)
		{
			SCR_PassiveBtnCDMgr.f_instance.ClearAllCD();
			SCR_PassiveBtnCDMgr.f_instance.f_bNeedColdDown = true;
		}
		if (SCR_HeroChangeFight.f_instance != null)
		{
			SCR_HeroChangeFight.f_instance.ResetChangeFightBtn();
		}
	}
	
	public void SystemHeroDie(string sHeroName)
	{
		_goSystemHeroAlive.SetActive(false);
		_goSystemHeroDie.SetActive(true);
		if (SCR_PassiveBtnCDMgr.f_instance != null)
		{
			SCR_PassiveBtnCDMgr.f_instance.f_bNeedColdDown = false;
		}
		if (SCR_ArmsBtnMgr.InstancePlayer != null)
		{
			SCR_ArmsBtnMgr.InstancePlayer.SystemHeroDie();
		}
	}
	
	public void ShowDown(bool bIsPVP = false)
	{
		if (false == bIsPVP)
		{
			_goDown.SetActive(true);
			_goDown.GetComponent<Animation>().Play("BoardFall_Ani");
			// ShowFort, ShowBlood and ShowBattleStartAni are called by name through Invoke, so
			// renaming them silently breaks this sequence. The fort appears 0.5 s after the board
			// starts falling, and the blood or start animation fires at 0.2 s.
			Invoke("ShowFort", 0.5f);
			
			if (SCR_BattleStartEffect.ms_bLookAtPlayerFort)
			{
				SCR_BattleStartPre.f_instance.SetEnemyIcon(CSSceneMgr.f_sCurFieldId);
				Invoke("ShowBlood", 0.2f);
			}
			else
			{
				Invoke("ShowBattleStartAni", 0.2f);
			}
		}
		else 
		{
			// In PVP the board and fort are never shown here, and the start animation runs at
			// once.
			SCR_BattleStartPre.f_instance.BattleStartAni(CSSceneMgr.f_sCurFieldId, bIsPVP);
		}
	}

	public void CreatNewSoliderWarningSign(string sHeroName)
	{
		// Each sign sits 90 units below the previous one. With f_HeroCreatIndex at 2, the sign
		// goes to y = -180 and the index becomes 3.
		m_vecPos.y = CSRefreshSoldiersMgr.instance.f_HeroCreatIndex * -90;
		CSRefreshSoldiersMgr.instance.f_HeroCreatIndex += 1;
		GameObject go = CSPrefabMgr.CreateGameObject("NewSoliderWarningSign");
		go.transform.parent = _goNewHeroWarningSign.transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = m_vecPos;
		SCR_NewSoliderWarningSign skill = go.GetComponent<SCR_NewSoliderWarningSign>();
		skill._HeroLabel.text = sHeroName;
		m_RefreshWarningHerolst.Add(sHeroName);
	}

	private void ShowFort()
	{
		_goFort.SetActive(true);
		_scrArmsBtnMgr.InitArmsBtnPanel();
		_scrSkillBtnMgr.ShowSkillBtns();
		m_scrFortLevelTechMgr.ShowFortSprite();
	}
	
	private void ShowBlood()
	{
		SCR_BattleStartPre.f_instance.DoBlood();
	}
	
	private void ShowBattleStartAni()
	{
		SCR_BattleStartPre.f_instance.BattleStartAni(CSSceneMgr.f_sCurFieldId, false);
	}
	
	public static SCR_Demo2SceneObj f_instance
	{
		get{return ms_instance;}
	}


	public void CreateDamageNum(string sDamageNum, Vector3 pos)
	{
		GameObject goNum = CSPrefabMgr.CreateGameObject("DamageNum");
		Transform t = goNum.transform;
		t.transform.parent = m_uiRootTransfom;
		// The number is scaled 4x under the UI root, and its position is set in world space after
		// parenting, so pos must be a world point.
		t.transform.localScale = Vector3.one * 4f;
		t.transform.position = pos;
		SCR_DamageNum scrDamage = goNum.GetComponent<SCR_DamageNum>();
		scrDamage.Init(sDamageNum);
		scrDamage.DestroyLabel();
	}
}
