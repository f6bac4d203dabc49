/*
 * Shows the player and enemy population labels and a debug object count, fed by SCR_Dll2Unity
 * events that are hooked in Awake and unhooked in OnDestroy. Player updates store the counts and
 * sort population into four tiers using config thresholds. Each tier sets the label colour and a
 * rate of 1–4, which goes to SCR_FortLevelTechMgr. When the tier rises outside PVP refresh style,
 * a fight prompt is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Config;

public class SCR_SetPopulationText : MonoBehaviour {
	/// <summary>
	/// The first instance becomes f_instance, but every instance subscribes to the events.
	/// </summary>
	private static SCR_SetPopulationText ms_instance;

	public GameObject _goPlayerPopulation;
	public GameObject _goEnemyPopulation;
	public GameObject _goPopulationCount;

	public SCR_PopulationMaskMgr _popMaskManager;
	
	UILabel m_PopulationCountLabel;
	UILabel m_playerPopulationLabel;
	UILabel m_enemyPopulationLabel;
	
	Animation m_aniZoom;
	Color m_InitColor;
	int m_uCurPoPulation;
	int m_uMaxPopulation;
	int m_uClickIndex;
	float m_fGloabRate = 1.0f;
	float m_fRate;	
	
	/// <summary>
	/// These are static so that SetObjAlive works without an instance. The last instance to run
	/// Start sets them.
	/// </summary>
	static GameObject m_objCountLabel;
	static GameObject m_objPopulationLabel;
		
	public int f_uCurPoPulation {get{return m_uCurPoPulation;}}
	public int f_uMaxPopulation{get{return m_uMaxPopulation;}}
	public float f_fRate{get{return m_fRate;}}
	public static SCR_SetPopulationText f_instance {get {return ms_instance;}}
	void Awake ()
	{	
		if(ms_instance==null)
		{
			ms_instance = this;
		}
		m_uClickIndex = 0;
		SCR_Dll2Unity.SetObjCountEvent += SetObjCount;
		SCR_Dll2Unity.SetPopulationEvent += SetPopulation;		
	}
	void Start () {
		
		if(!SCR_AddDebugScript.f_bShowObjAndMagicValue)
		{
			_goPopulationCount.SetActive(false);
		}
		
		m_PopulationCountLabel = _goPopulationCount.GetComponent<UILabel>();
		m_playerPopulationLabel = _goPlayerPopulation.GetComponent<UILabel>();
		m_enemyPopulationLabel = _goEnemyPopulation.GetComponent<UILabel>();
		
		m_aniZoom = _goPlayerPopulation.GetComponent<Animation>();
		
		m_objCountLabel = _goPopulationCount;
		m_objPopulationLabel = _goEnemyPopulation;
		
		m_enemyPopulationLabel.text = "";
		m_playerPopulationLabel.text = "";
		m_InitColor = m_playerPopulationLabel.color;	
		if(GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle)
		{
			_goPlayerPopulation.GetComponent<TweenScale>().enabled = true;
			// In PVP refresh style the player label tweens its scale for 3 seconds, and then
			// CloseTweenScale resets it to one.
			Invoke("CloseTweenScale",3.0f);
		}
	}
	void CloseTweenScale()
	{
		_goPlayerPopulation.GetComponent<TweenScale>().enabled = false;
		_goPlayerPopulation.transform.localScale = Vector3.one;
	}
	public static void SetObjAlive(bool bIsActive)
	{
		if(m_objCountLabel!=null && m_objPopulationLabel!=null)
		{
			m_objCountLabel.SetActive(bIsActive);
			m_objPopulationLabel.SetActive(bIsActive);
		}
	}	
	
	public void SetPopulation(bool bIsPlayer,int uPopulation, bool bIsMaxgatherNum, int uMaxPopulation)
	{
		if(bIsPlayer)
		{
			m_playerPopulationLabel.text = uPopulation.ToString()+"/"+uMaxPopulation;
			m_uMaxPopulation = uMaxPopulation;
			m_uCurPoPulation = uPopulation;
			LimitPopulation();
			_popMaskManager.setPopMaskState(uPopulation,uMaxPopulation,bIsMaxgatherNum);
			// m_uClickIndex makes CheckWhetherCurState run only once, on the first player update
			// with a positive maximum.
			if(m_uClickIndex==0 && SCR_AutoFightFishResetSolider.f_instance!=null  && uMaxPopulation>0)
			{	
				SCR_AutoFightFishResetSolider.f_instance.CheckWhetherCurState();
				m_uClickIndex++;
			}
		}
		else
		{
			m_enemyPopulationLabel.text = uPopulation.ToString()+"/"+uMaxPopulation;
		}
	}

	void LimitPopulation()
	{
		// Maps the tier index to its config key, with 0 as the normal tier. LimitPopulation looks
		// up dic[g], dic[g-1] and dic[m_fRate - 1].
		Dictionary<float,string> dic = new Dictionary<float, string>();
		float PromptBaseLine = CSBattleValueCfg.GetData("战斗人口高档魔法恢复节点").f_fNum;
		float PromptMaxLine = CSBattleValueCfg.GetData("战斗人口中档魔法恢复节点").f_fNum;
		float PromptMinLine = CSBattleValueCfg.GetData("战斗人口低档魔法恢复节点").f_fNum;
		dic.Add(0, "战斗人口正常魔法恢复节点");
		dic.Add(1, "战斗人口高档魔法恢复节点");
		dic.Add(2, "战斗人口中档魔法恢复节点");
		dic.Add(3, "战斗人口低档魔法恢复节点");
		// The thresholds are tested as ascending bounds. With 20, 40 and 60, a population of 45
		// fails the first two tests and passes the third, giving yellow and rate 3. A negative
		// population matches no tier and keeps the previous rate.
		if(m_uCurPoPulation>=0 && m_uCurPoPulation<=PromptBaseLine)
		{
			m_playerPopulationLabel.color = Color.white;
			m_fRate = 1.0f;
		}
		if(m_uCurPoPulation>PromptBaseLine && m_uCurPoPulation<=PromptMaxLine)
		{
			m_playerPopulationLabel.color = Color.green;
			m_fRate = 2.0f;
		}
		if(m_uCurPoPulation>PromptMaxLine && m_uCurPoPulation<=PromptMinLine)
		{
			m_playerPopulationLabel.color = Color.yellow;
			m_fRate = 3.0f;
		}			
		if(m_uCurPoPulation>PromptMinLine)
		{
			m_playerPopulationLabel.color = Color.red;
			m_fRate = 4.0f;
		}		
		if(SCR_FortLevelTechMgr.ms_instance != null)
		{
			SCR_FortLevelTechMgr.ms_instance.limitPopulation(m_fRate);
		}
				
		// m_fGloabRate holds the previous tier, so the prompt logic runs only when the tier
		// changes.
		if(m_fGloabRate!=m_fRate)
		{
			// g is the lower of the old and new tiers. When rising from 1 to 3, g = 1, so i is
			// read from dic[1].
			float f = 0, g = Mathf.Min(m_fGloabRate,m_fRate);
			float i = 0;
			
			if(m_fGloabRate<m_fRate)//上升
			{
				f = GameLogic.ConcretEntity.Building.Fort.CSFortMp.CurMagicRecover - CSBattleValueCfg.GetData("每阶降低数目").f_fNum;
				i = CSBattleValueCfg.GetData(dic[g]).f_fNum;
			}
			else //下降
			{
				f = GameLogic.ConcretEntity.Building.Fort.CSFortMp.CurMagicRecover + CSBattleValueCfg.GetData("每阶降低数目").f_fNum;
				if(m_fRate==1)
					i = 0;
				else
					i = CSBattleValueCfg.GetData(dic[g-1]).f_fNum;
			}
			if(f < 0)
			{
				f = 0;
			}
			string str = "";
			if(m_fRate==1)
				str = "人口高于"+i+",魔法恢复速度正常";
			else
				str = "人口高于"+i+",魔法恢复速度降低";
			// Only rises raise a prompt, and its key is the new tier's entry. Rate 3 uses dic[2].
			if (GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle == false)
			{
				if (m_fGloabRate < m_fRate)
				{
					SCR_FightPromptMgr.f_instance.CreateFightPrompt(true, dic[m_fRate - 1], str);
				}
			}
			
			m_fGloabRate = m_fRate;
		}		

	}
	/// <summary>
	/// Plays "Zoom" on the player label and turns it red. EnoughPopulation restores the colour
	/// saved in Start.
	/// </summary>
	void LessPopulation()
	{
		m_aniZoom.Play("Zoom");
		m_playerPopulationLabel.color = Color.red;
	}	
	void EnoughPopulation()
	{
		m_playerPopulationLabel.color = m_InitColor;
	}
	
	void SetObjCount(int uCount)
	{
		m_PopulationCountLabel.text = "OBJ: "+uCount.ToString();
	}
	
	/// <summary>
	/// Unhooking stops the static events from calling into a destroyed component.
	/// </summary>
	void OnDestroy()
	{
		SCR_Dll2Unity.SetObjCountEvent -= SetObjCount;
		SCR_Dll2Unity.SetPopulationEvent -= SetPopulation;
	}
}
