/*
 * Shows the opponent check panel before a PVP fight. It fills in name, score, rank, tier sprite
 * and total fighting power for the player and the enemy, plus a row of enemy hero icons.
 * SCR_PVPBtn creates the panel and sets f_bGuide and _scrPVPBtn. In guide mode the data comes from
 * fixed CSPVPValueCfg entries; otherwise SetPVPCheckPanel is driven by
 * SCR_Dll2Unity.SetPVPCheckPanelEvent and reads the enemy heroes from CSPVPMgr. A collider object
 * is created next to the panel in non-guide mode and on each change of opponent, and is destroyed
 * when SetPVPCheckPanel runs or the panel goes away.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.InitData;

public class SCR_PVPCheckMgr : MonoBehaviour 
{
	
	/// <summary>
	/// Set in Awake, so it points at the most recently awoken panel.
	/// </summary>
	public static SCR_PVPCheckMgr f_instance{
		get{
			return ms_instance;
		}
	}
	public bool f_bGuide{
		get{
			return m_bGuide;
		}
		set{
			m_bGuide = value;
		}
	}
	public SCR_PVPBtn _scrPVPBtn;

    public UISprite _selfLevelSp;
    public UISprite _enemyLevelSp;
	public UISprite _PlayerExpLevelSp;
	public UISprite _EnemyExpLevelSp;
    public UILabel _selfPVPPos;
    public UILabel _enemyPVPPos;
    public UILabel _playerName;
    public UILabel _enemyName;
	public UILabel _playerLevel;
    public UILabel _enemyLevel;
	public UILabel _playerScore;
    public UILabel _enemyScore;
	public UILabel _PVPLevel;
	public UILabel _PVPPos;
    public UILabel _PlayerPVPExpLevel;
    public UILabel _EnemyPVPExpLevel;
	
	public GameObject _Tip;
	public GameObject _Change;
	public GameObject _Fight;
	public GameObject _closeBtn;
	//碰撞器
	public GameObject _Collider;
	
	public GameObject _goHeroGrid;
	
	private List<GameObject> m_lstGoHeroIcon = new List<GameObject>();
	private static SCR_PVPCheckMgr ms_instance;
	public bool m_bCanStart = false;
	/// <summary>
	/// Must be set before Start runs so the guide panel skips its collider; SCR_PVPBtn sets it
	/// right after creating the panel.
	/// </summary>
	private bool m_bGuide;
	/// <summary>
	/// Stored by SetPVPEnemyInfo and read by SetPVPCheckPanel for the reward text, so the enemy
	/// info must be set first.
	/// </summary>
	private int m_uEnemyScore;
	
	void Awake()
	{
		ms_instance = this;
		// Removed in OnDestroy, so the static event does not reach a destroyed panel.
		SCR_Dll2Unity.SetPVPCheckPanelEvent +=SetPVPCheckPanel;
		UIEventListener.Get(_closeBtn).onClick += ClosePVPCheckPanel;
	}
	
    void Start()
    {
        if (!m_bGuide)
        {
			CreateCollider();
        }
    }

    //设置PVP匹配界面
	public void SetPVPCheckPanel(int uEnemyPVPPos,int uWinPos,bool bLevelUp)
	{
		// The rank comes from _scrPVPBtn, as stored by its last CanEnterPVP call.
		CSPVPMgr.ms_uPrePos = _scrPVPBtn.m_uPVPPos;
		_selfPVPPos.text = _scrPVPBtn.m_uPVPPos.ToString ();
		_enemyPVPPos.text = uEnemyPVPPos.ToString ();

        string sLevel = "";
        // Tier 1 maps to sprite "04" and tier 4 to "01"; any other value leaves the sprite name
        // empty. Both sides show the player's own tier.
        switch (_scrPVPBtn.m_uPVPLevel)
        {
            case 1:
                sLevel = "04";
                break;
            case 2:
                sLevel = "03";
                break;
            case 3:
                sLevel = "02";
                break;
            case 4:
                sLevel = "01";
                break;
        }

        _selfLevelSp.spriteName = sLevel;
        _enemyLevelSp.spriteName = sLevel;
		
		// Icons from the previous call are destroyed and the list is cleared, so repeated calls,
		// such as after a change of opponent, do not stack icons.
		for (int uOrder = 0;uOrder < m_lstGoHeroIcon.Count;uOrder++ )
		{
			Destroy(m_lstGoHeroIcon[uOrder]);
		}
		m_lstGoHeroIcon.Clear();
		
		if (m_bGuide)
		{
			string sHeroSoldierInfo = CSPVPValueCfg.GetData("教官士兵").s_sPVPValue;
			// The config string must be at least two characters long, or Substring throws.
			sHeroSoldierInfo = sHeroSoldierInfo.Substring(1,sHeroSoldierInfo.Length - 2); //去掉/{}/
			string[] arrHeroSoldierInfo =  sHeroSoldierInfo.Split(',');
			for (int uOrder = 0;uOrder < arrHeroSoldierInfo.Length;uOrder++ )
			{
				CreatePVPHeroIcon(arrHeroSoldierInfo[uOrder]);
			}
			_goHeroGrid.GetComponent<UIGrid>().repositionNow = true;
		
			_Change.gameObject.SetActive(false);
		}
		else
		{
			//显示对方信息
			if (CSPVPMgr.ms_sEnemyHeroInfos.Length > 0)
			{
				string[] arrHeroSoldierInfo = CSPVPMgr.ms_sEnemyHeroInfos.Split(',');
				for (int uOrder = 0;uOrder < arrHeroSoldierInfo.Length;uOrder++ )
				{
					CreatePVPHeroIcon(arrHeroSoldierInfo[uOrder]);
				}
				_goHeroGrid.GetComponent<UIGrid>().repositionNow = true;
			}
		}
		
		// Filling the panel removes the collider created in Start or OnClickChange.
		if (_Collider != null)
		{ //关闭碰撞器
			Destroy(_Collider);
		}
		
		// The reward is the enemy score squared, divided by 1600 with integer division: a score of
		// 1000 gives 1000000 / 1600 = 625.
		_PVPLevel.text = "胜利可获得" + m_uEnemyScore * m_uEnemyScore/1600 + "金币";

		// A fight is only allowed once at least one enemy icon exists. Only icons created above
		// are counted.
		m_bCanStart = m_lstGoHeroIcon.Count > 0;
		
	}
	
	private void CreatePVPHeroIcon(string sHeroInfo)
	{
		GameObject goSDIcon = CSPrefabMgr.CreateGameObject("SnatchDefenceIcon");
		goSDIcon.transform.parent = _goHeroGrid.transform;
		goSDIcon.transform.localPosition = Vector3.zero;
		goSDIcon.transform.localScale = Vector3.one;
		m_lstGoHeroIcon.Add(goSDIcon);
		
		// Each hero entry needs at least four '/'-separated fields, and field 2 must be an
		// integer.
		string[] arrHeroSoldierInfo = sHeroInfo.Split('/');
		bool bIsShowLv = false;
		SCR_SnatchDefenceIcon scrSDIcon = goSDIcon.GetComponent<SCR_SnatchDefenceIcon>();
		// Fields 0, 1 and 3 are passed as strings and field 2 as a number: "a/b/5/c" gives
		// CreateHero("a", "b", "c", 5, false).
		scrSDIcon.CreateHero(arrHeroSoldierInfo[0],arrHeroSoldierInfo[1],arrHeroSoldierInfo[3],int.Parse(arrHeroSoldierInfo[2]),bIsShowLv);
	}
	
	/// <summary>
	/// Tiers 1-4 map to sprite names; any other value returns an empty string.
	/// </summary>
	private string GetPVPExpLevel(int upvplevel)
	{
		int uCurLv = upvplevel;
		switch(uCurLv)
		{
		case 1:
			return "青铜级";
		case 2:
			return "白银级";
		case 3:
			return "黄金级";
		case 4:
			return "钻石级";
		}
		return "";
	}
	
	void OnDestroy()
	{
		SCR_Dll2Unity.SetPVPCheckPanelEvent -=SetPVPCheckPanel;
		// Destroying the panel also removes the shared SCR_PVPBtn collider and this panel's own
		// collider.
		if (SCR_PVPBtn.ms_Collider != null)
		{ //关闭碰撞器
			Destroy(SCR_PVPBtn.ms_Collider);
		}
		if (_Collider != null)
		{ //关闭碰撞器
			Destroy(_Collider);
		}
	}
	
    //设置PVP玩家信息
	public void SetPVPPlayerInfo(string playerName, int playerLevel, int playerScore)
    {
		// Stores the player's current tier in CSPVPMgr.
		CSPVPMgr.ms_uPreLevel = _scrPVPBtn.m_uPVPLevel;
		// A non-empty user data name wins, and the passed name is only a fallback. The chosen name
		// is also stored in CSPVPMgr.
		if (CSUserData.f_sPlayerName == "")
		{
			CSPVPMgr.ms_sSelfName = playerName;
			_playerName.text = playerName;
		}
		else
		{
			CSPVPMgr.ms_sSelfName = CSUserData.f_sPlayerName;
        	_playerName.text = CSUserData.f_sPlayerName;
		}
		_playerScore.text = playerScore.ToString();

        int uLevel = 1;
        float fLevelValue = 0f;
		// Only the level written through the ref argument is used here; the fill amount is
		// ignored.
		CSPVPMgr.GetExpFillAmount(playerScore, ref uLevel, ref fLevelValue);
        _PlayerPVPExpLevel.text = uLevel.ToString();
		// Guide mode always shows tier 1.
		_PlayerExpLevelSp.spriteName = GetPVPExpLevel(m_bGuide? 1 : _scrPVPBtn.m_uPVPLevel);
		
		//获取自己布阵
		float fSelfFightingCapacity = 0;
		// Sums the fighting power of the saved PVP hero group, skipping entries whose soldier
		// config has the system soldier type string checked below.
		string sSelfPosHeroInfo = CSSoldierGroup.GetSoldierGroup("pvp上阵英雄");
        if (sSelfPosHeroInfo != "")
        {
            string[] arrSelfPosHeroInfo = sSelfPosHeroInfo.Split(',');
            for (int uOrder = 0; uOrder < arrSelfPosHeroInfo.Length; uOrder++)
            {
                string sGuardPos = CSSoldierCfg.GetData(arrSelfPosHeroInfo[uOrder]).f_sSystemSoldierType;
                if (sGuardPos != "系统兵种")
                {
					fSelfFightingCapacity += CSHeroProperyData.GetSoliderFightValue(arrSelfPosHeroInfo[uOrder]);
                }
            }
        }
			
		// Rounded up, so 10.2 + 5.5 = 15.7 shows as 16.
		_playerLevel.text = Mathf.CeilToInt(fSelfFightingCapacity).ToString();
    }

    //设置PVP敌方信息
    public void SetPVPEnemyInfo(string enemyName, string sHeroInfo, int enemyLevel, int enemyScore)
    {
		CSPVPMgr.ms_sEnemyName = enemyName;
        _enemyName.text = enemyName;
		// Guide mode shows a configured fighting power instead of summing the enemy heroes.
		if (m_bGuide)
		{
            float uFightCap = CSPVPValueCfg.GetData("教官战斗力").f_fPVPValue;
			_enemyLevel.text = Mathf.CeilToInt(uFightCap).ToString();
		}
		else
		{
			_enemyLevel.text = Mathf.CeilToInt(GetAllEnemyFightValue(sHeroInfo)).ToString();
		}
        _enemyScore.text = enemyScore.ToString();
		m_uEnemyScore = enemyScore;
        int uLevel = 1;
        float fLevelValue = 0f;
		CSPVPMgr.GetExpFillAmount(m_uEnemyScore, ref uLevel, ref fLevelValue);
        _EnemyPVPExpLevel.text = uLevel.ToString();
		// The enemy tier sprite uses the player's own level, or tier 1 in guide mode.
		_EnemyExpLevelSp.spriteName =  GetPVPExpLevel(m_bGuide? 1 : _scrPVPBtn.m_uPVPLevel);
	}
	
	private float GetAllEnemyFightValue(string sHeroInfo)
	{
		float result = 0;
		// Adds the enemy fight value of each key in CSRefreshSoldiersMgr's PVP enemy dictionary;
		// the int values are not read.
		foreach(KeyValuePair<string,int> list in CSRefreshSoldiersMgr.instance.f_dictPvpEnemyPlayerSoldierInfos)
		{
			result += CSHeroProperyData.GetEnemyFightValue(list.Key);
		}
		
		return result;
	}
	
	private int GetEnemyFight(string sName)//进攻方会用来计算的防御者战斗力
	{
		return 100;
	}

    public void OnClickChange()
    {
		// The button is ignored in guide mode.
		if (m_bGuide)
        {
            return;
        }
		CSAudioMgr.PlaySound("换对手按钮");
        // Requests a new opponent and creates a collider again, which the next SetPVPCheckPanel
        // call removes.
        _scrPVPBtn.StartPVPCheck(false);
		CreateCollider();
    }

    public void OnClickFight()
    {
		// Shows an error wave label instead of starting when no enemy icons were built.
		if (!m_bCanStart)
		{
			I_Unity2Dll.PlaySound("点击界面错误反馈");
			CSShowWaveLabel.ShowWaveLabel("当前阶段暂无匹配数据",Vector3.zero,false,1f);
			return;
		}
		
		CSAudioMgr.PlaySound("点击界面正确响应");
        // Destroy takes effect at the end of the frame, so InvokeCheck still runs and opens hero
        // selection.
        Destroy(gameObject);
        _scrPVPBtn.InvokeCheck();
    }
	
	private void ClosePVPCheckPanel(GameObject go)
	{
		CSAudioMgr.PlaySound("关闭界面");
		// After scheduling its own destruction, the panel enters PVP again and replaces the shared
		// SCR_PVPBtn collider under UIRoot.
		Destroy(gameObject);
		I_Unity2Dll.EnterPVP();
		if (SCR_PVPBtn.ms_Collider != null)
		{ //关闭碰撞器
			Destroy(SCR_PVPBtn.ms_Collider);
		}
		SCR_PVPBtn.ms_Collider = CSPrefabMgr.CreateGameObject("DebugToolBackground");
		SCR_PVPBtn.ms_Collider.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
	}
	
	public void CreateCollider()
	{
		// Creates at most one collider, placed next to the panel under the same parent.
		if (_Collider == null)
		{
			_Collider = CSPrefabMgr.CreateGameObject("DebugToolBackground");
			_Collider.transform.parent = gameObject.transform.parent;
		}
	}

}
