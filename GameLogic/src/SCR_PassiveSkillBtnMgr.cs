/*
 * Builds and tracks the passive-skill buttons for one fixed hero name, keyed by hero name plus
 * skill name. Awake creates the buttons from that hero's skill config, places each under a slot
 * chosen by its show order and registers it with the sibling cooldown manager.
 * DestroyPassiveSkillBtn releases and removes buttons by the same key. The class also shows a
 * pooled ready tip above the player's system hero for two seconds, one tip at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Config.PassiveSkill;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Character;
using GameEngine.Tick;
using GameEngine.Pool;


public class SCR_PassiveSkillBtnMgr : MonoBehaviour 
{
	public static SCR_PassiveSkillBtnMgr f_instance;
	public GameObject[] _skillParent;
	private Dictionary<string, GameObject> m_dicAllPassiveBtn;
	private GameObject m_goHeroSkillReady;
	private SCR_PassiveBtnCDMgr m_scrPassiveBtnCDMgr;
	private int m_PlayerSysHeroId;
	private CSTick m_tickShowSkillReadyTip;
	void Awake()
	{
		f_instance = this;
		m_dicAllPassiveBtn = new Dictionary<string, GameObject>();
		m_scrPassiveBtnCDMgr = GetComponent<SCR_PassiveBtnCDMgr>();
		// Buttons are built during Awake, when SCR_Demo2SceneObj.f_instance may not be set yet,
		// and the indicator reset at the end is skipped if it is null.
		CreatePassiveSkillBtn();
	}

	public void CreatePassiveSkillBtn()
	{
		string sHeroName = "英雄";
		List<CSHeroPassiveSkillCfg> lstData = CSHeroPassiveSkillCfg.GetData(sHeroName);
		if (lstData == null)
		{
			return;
		}

		for (int i=0; i<lstData.Count; i++)
		{
			string sHeroOrder = lstData[i].f_sHeroOrder;
			// An empty hero order ends the whole loop, not just this entry, and also skips the
			// reset of the system hero indicators below.
			if (sHeroOrder == null || sHeroOrder == "")
			{
				return;
			}

			bool bIsHaveSkill = CSHeroSkillData.CheckIsHaveSkill(sHeroOrder, true);
			if (bIsHaveSkill)
			{
				string sKey = sHeroName + lstData[i].f_sPassiveSkillName;
				// If a skill name appears twice in the config, only one button is made for it.
				if (!m_dicAllPassiveBtn.ContainsKey(sKey))
				{
					GameObject goSkillPrefab = CSPrefabMgr.CreateGameObject("PassiveSkillBtn");
					int npos = lstData[i].f_sShowOrder;
					if (npos > 0)
					{
						// Show order counts from 1, so order 1 goes under _skillParent[0]. An
						// order of 0 or less leaves the button unparented and only logs.
						goSkillPrefab.transform.parent = _skillParent[npos-1].transform;
						goSkillPrefab.transform.localPosition = Vector3.zero;
						goSkillPrefab.transform.localScale = Vector3.one;
					}
					else
					{
						Debug.Log("请在HeroPassiveSkillCfg表中配置显示顺序");
					}
					SCR_PassiveSkillBtn scrSkillBtn = goSkillPrefab.GetComponent<SCR_PassiveSkillBtn>();
					scrSkillBtn.f_sSkillName = lstData[i].f_sPassiveSkillName;
					scrSkillBtn.f_sHeroName = sHeroName;
					// The names must be set before Init, because Init reads the sprite names from
					// the skill config.
					scrSkillBtn.Init();
					SCR_PassiveBtnCD scrPassiveBtnCD = goSkillPrefab.GetComponentInChildren<SCR_PassiveBtnCD>();
					scrPassiveBtnCD.f_sSkillName = lstData[i].f_sPassiveSkillName;
					scrPassiveBtnCD.InitAwake(sHeroOrder);
					m_scrPassiveBtnCDMgr.f_lstAddSkillObj = goSkillPrefab;
					m_dicAllPassiveBtn[sKey] = goSkillPrefab;
				}
			}
		}
		
		if (SCR_Demo2SceneObj.f_instance != null)
		{
			SCR_Demo2SceneObj.f_instance.InitSystemHeroState();
		}
	}
	
	public void DestroyPassiveSkillBtn(string sHeroName)
	{
		List<CSHeroPassiveSkillCfg> lstData = CSHeroPassiveSkillCfg.GetData(sHeroName);
		if (lstData == null)
		{
			return;
		}
		
		for (int i=0; i<lstData.Count; i++)
		{
			string sKey = sHeroName + lstData[i].f_sPassiveSkillName;
			if (m_dicAllPassiveBtn.ContainsKey(sKey))
			{
				SCR_PassiveSkillBtn scrSkillBtn = m_dicAllPassiveBtn[sKey].GetComponent<SCR_PassiveSkillBtn>();
				// The skill is put up first so that a held press does not outlive its button.
				scrSkillBtn.DoPutup();

				// Destroy takes effect at the end of the frame, so the object is still valid when
				// it is passed to the cooldown manager and removed from the dictionary.
				Destroy(m_dicAllPassiveBtn[sKey]);
				m_scrPassiveBtnCDMgr.m_lstRemoveSkillObj = m_dicAllPassiveBtn[sKey];
				m_dicAllPassiveBtn.Remove(sKey);
			}
		}
	}

	public void DoShowSkillReadyTip()
	{
		// A non-null tick means a tip is already showing, so repeat clicks do nothing until
		// HideTip runs.
		if (m_tickShowSkillReadyTip == null)
		{
			// m_PlayerSysHeroId comes from the f_PlayerSysHeroId setter. If no entity or no
			// character matches it, no tip is shown.
			CSBaseEntity baseEntity = CSEntityMgr.f_Inst.GetEntityById(m_PlayerSysHeroId);
			if (baseEntity == null)
			{
				return;
			}
			CSCharacter character = (baseEntity) as CSCharacter;
			if (character == null)
			{
				return;
			}
			m_goHeroSkillReady = CSPoolManager.Spawn("DianChi");
			m_goHeroSkillReady.gameObject.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
			m_goHeroSkillReady.gameObject.transform.rotation = Camera.main.transform.rotation;
			m_goHeroSkillReady.gameObject.transform.localScale = new Vector3(2,2,2);
			// The tip faces the camera, is doubled in scale and floats one unit above the hero's
			// title.
			m_goHeroSkillReady.gameObject.transform.position = character.f_goTitle.transform.position + Vector3.up;
			
			// HideTip runs after 2000 ms.
			m_tickShowSkillReadyTip = CSBattleMgr.f_instance.RegisterTick(HideTip, 2000);
		}
	}

	private void HideTip()
	{
		CSPoolManager.Despawn(m_goHeroSkillReady);
		CSBattleMgr.f_instance.UnRegisterTick(m_tickShowSkillReadyTip);
		// Clearing the tick lets the next click show a new tip.
		m_tickShowSkillReadyTip = null;
	}
	
	public int f_PlayerSysHeroId
	{
		set{m_PlayerSysHeroId = value;}
	}
}
