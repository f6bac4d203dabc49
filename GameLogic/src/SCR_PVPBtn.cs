/*
 * Drives entry into PVP from the main-line UI. A click asks I_Unity2Dll to enter PVP, and
 * CanEnterPVPEvent from SCR_Dll2Unity is handled by building and showing the PVP panel. From there
 * it opens the opponent check panel, filled locally in guide mode and requested through
 * I_Unity2Dll otherwise, and then the hero selection window; it passes itself to both so they can
 * call back. The guide counter from the event decides whether the full or the guide panel is shown
 * and which guide step hero selection starts at. The static ms_Collider object is replaced each
 * time PVP is entered.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.DayTask;
using GameLogic.Guide;
using GameLogic.Config;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.UI.MainlineScene.PVP;

public class SCR_PVPBtn : MonoBehaviour 
{
	/// <summary>
	/// Set in Start, so it refers to the most recently started instance.
	/// </summary>
	public static SCR_PVPBtn ms_Instance;
	/// <summary>
	/// Used by static code and by SCR_PVPCheckMgr; whoever creates a new one destroys the previous
	/// one first, so only one is tracked.
	/// </summary>
	public static GameObject ms_Collider = null;
	
	public SCR_PVP3DUIMgr _pvp3dUIMgr;
	



	/// <summary>
	/// Holds -1 until CanEnterPVP stores a value, and goes back to -1 each time hero selection is
	/// opened.
	/// </summary>
	private int m_uPVPGuideNum = -1; //教官

	private GameObject _goPVPPanel;
	/// <summary>
	/// One-shot flag, written through f_bNeedOpenPVPPanel and consumed by OpenPVP.
	/// </summary>
	private static bool ms_bNeedOpenPVPPanel = false;

    private SCR_SelectHeroMgr m_scrSelectHeroMgr;
    public SCR_SelectCounsellorMgr _SelectCounsellorMgr;

    public GameObject _goPlayerInfo;
    public GameObject _BtnMenu;
    private GameObject goSelectHero;

	public int m_uPVPPos;
	public int m_uPVPScore ;
	public int m_uPVPLevel ;
	public string _sLevel;
	public string _sName;
	public string _sScore;
	public GameObject _PVPCheckPanel;
	public GameObject _PVPPanelBg;
	
	/// <summary>
	/// Read from PVP config in Start. A guide counter equal to this value selects the full PVP
	/// panel instead of the guide panel.
	/// </summary>
	private int uBattleNum;
	
    void Start()
    {
        ms_Instance = this;
        // The handler is removed in OnDestroy, so the static event never calls into a destroyed
        // component.
        SCR_Dll2Unity.CanEnterPVPEvent += CanEnterPVP;
		uBattleNum = (int)I_Unity2Dll.GetPVPValue("定级赛场数");
    }
	
	private void CanEnterPVP(int uPVPGuideNum, int uPVPScore, int uPVPLevel, int uPVPPos, string sLevel, string sName, string sScore, int uPVPCount, int uPVPDiffTime, bool bShowAllPos, int uAllPos, int uWinNum, int uLoseNum)
	{
        m_uPVPGuideNum = uPVPGuideNum;
        m_uPVPScore = uPVPScore;
        m_uPVPLevel = uPVPLevel;
        m_uPVPPos = uPVPPos;
		

        _sLevel = sLevel;
        _sName = sName;
        _sScore = sScore;
		
		// The PVP3DUI prefab is created only on the first event; later events reuse the same
		// panel.
		if (_goPVPPanel == null)
		{
			GameObject _go = I_Unity2Dll.CreateGameObject("PVP3DUI");
			_pvp3dUIMgr = _go.GetComponent<SCR_PVP3DUIMgr>();
			// Gives the panel's SCR_PVPMgr a link back to this button.
			_pvp3dUIMgr._goPVPPanel.GetComponent<SCR_PVPMgr>()._scrPVPBtn = this;
			_goPVPPanel =  _pvp3dUIMgr._goPVPPanel;
		}
		
		SCR_PVPMgr scrPVPMgr = _goPVPPanel.GetComponent<SCR_PVPMgr>();
        // Example: with a config value of 3, a counter of 3 shows the full panel with score, rank
        // and win/loss data, while 0, 1 or 2 shows the guide panel.
        if (m_uPVPGuideNum == uBattleNum)
		{
			scrPVPMgr.SetPVPPanel(uPVPScore,uPVPLevel,uPVPPos,uPVPCount,uPVPDiffTime,bShowAllPos,uAllPos,uWinNum, uLoseNum);
		}
		else
		{
			scrPVPMgr.SetGuidePVPPanel();
		}
		
		_goPVPPanel.SetActive(true);
		_PVPPanelBg.SetActive(true);
		CSSceneMgr.ShowMainCity(false);
	}
	
	/// <summary>
	/// Its OnDestroy also removes the colliders.
	/// </summary>
	public void PVPDisconnection()
	{
		if (_PVPCheckPanel !=null)
		{
			Destroy(_PVPCheckPanel);
		}
	}


    private void CreateSelectHero(GameObject go)
    {
        CreatePVPSelectHero();
    }

	public void CreatePVPSelectHero()
	{
		if (_goPVPPanel != null)
		{
			_goPVPPanel.SetActive(false);
		}
        // The window is created once and then reused. Each call moves it under the main-line root
        // and resets its position and scale.
        if (goSelectHero == null)
        {
			goSelectHero = I_Unity2Dll.CreateGameObject("SelectHero");
        }
        goSelectHero.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        goSelectHero.transform.localPosition = Vector3.zero;
        goSelectHero.transform.localScale = Vector3.one;
        goSelectHero.SetActive(true);

        m_scrSelectHeroMgr = goSelectHero.GetComponent<SCR_SelectHeroMgr>();
        m_scrSelectHeroMgr._SelectLevelWnd = GameObject.FindGameObjectWithTag("SelectLevelMgr");

        m_scrSelectHeroMgr._scrPVPBtn = this;
        m_scrSelectHeroMgr.m_sSelectType = "pvp";

        // Example: with a config value of 3 and a counter of 1, selection starts at guide step 2,
        // and a counter of 3 gives 0. After the reset below, a repeat call before the next event
        // always gives 0, either through this branch or as -1 + 1.
        if (m_uPVPGuideNum == uBattleNum)
        {
			m_scrSelectHeroMgr.m_uGuidePVPNum = 0;
        }
        else
        {
			m_scrSelectHeroMgr.m_uGuidePVPNum = m_uPVPGuideNum + 1;
        }
        m_uPVPGuideNum = -1; //不论教官笔试如何皆为-1

        _goPlayerInfo.SetActive(false);
        _BtnMenu.SetActive(false);

        //英雄进度条初始化
        m_scrSelectHeroMgr.Init(0);
	}

    /// <summary>
    /// Guide mode is the default, so callers must pass false to get a real opponent.
    /// </summary>
    public void StartPVPCheck(bool bIsPVPGuide = true)
    {
        if (_PVPCheckPanel == null)
        {
            // Created only once. Unity runs the panel's Start later, so the guide flag set below
            // is already in place when Start decides whether to create its collider.
            _PVPCheckPanel = CSPrefabMgr.CreateGameObject("PVPCheckPanel");
            _PVPCheckPanel.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            _PVPCheckPanel.transform.localScale = Vector3.one;
            _PVPCheckPanel.transform.localPosition = Vector3.zero;
        }

        SCR_PVPCheckMgr scrChallengeCheckMgr = _PVPCheckPanel.GetComponent<SCR_PVPCheckMgr>();
        scrChallengeCheckMgr.f_bGuide = bIsPVPGuide;
        scrChallengeCheckMgr._scrPVPBtn = this;

        if (bIsPVPGuide)
        {
            // SetPVPEnemyInfo runs before SetPVPCheckPanel, so the reward text uses this enemy
            // score.
            scrChallengeCheckMgr.SetPVPPlayerInfo("", 0, 0);
            float uScore = CSPVPValueCfg.GetData("教官积分").f_fPVPValue;
            scrChallengeCheckMgr.SetPVPEnemyInfo("教官", "", 0, (int)uScore);
            scrChallengeCheckMgr.SetPVPCheckPanel(0, 0, false);
        }
		else	
		{
			// Nothing is filled here; the opponent data is requested through I_Unity2Dll.
			I_Unity2Dll.CheckPVPEnemy();
		}
    }

    /// <summary>
    /// Brings back the player info and menu button that CreatePVPSelectHero hid, then enters PVP
    /// again.
    /// </summary>
    public void ResetMainPanel()
    {
        _goPlayerInfo.SetActive(true);
        _BtnMenu.SetActive(true);
		I_Unity2Dll.EnterPVP();
    }
	
	/// <summary>
	/// Called by the check panel's fight button after that panel has scheduled its own destruction.
	/// </summary>
	public void InvokeCheck()
	{
		CreatePVPSelectHero();
	}
	
	public static void OpenPVP()//强制竞技场开启
	{
		// A pending open runs only once; after that, calls go to the daily challenge tip.
		if (ms_bNeedOpenPVPPanel)
		{
			ms_bNeedOpenPVPPanel = false;
			I_Unity2Dll.EnterPVP();
			if (ms_Collider != null)
			{
				Destroy(ms_Collider);
			}
			ms_Collider = CSPrefabMgr.CreateGameObject("DebugToolBackground");
			ms_Collider.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
		}
		else
		{
			CSDayChallenge.CompleteChallengeTip();
		}
	}
	
	void OnClick()
	{
		// Returns before any sound or entry while the action is not open.
		if (!CSActionOpen.IsOpenAction("竞技",true,null))
		{
			return;
		}
		
		I_Unity2Dll.PlaySound("点击确认");
		I_Unity2Dll.EnterPVP();
		
		// The guide mark is removed only while the current guide is the one for entering PVP.
		if (SCR_GuideMgr.m_sCurGuide == "进入PVP")
        {
			SCR_GuideMgr.DestroyGuideMark();
        }
		
        // The previous collider is destroyed before the new one is made under UIRoot, so
        // ms_Collider tracks at most one.
        if (ms_Collider != null)
        {
			Destroy(ms_Collider);
		}
		ms_Collider = CSPrefabMgr.CreateGameObject("DebugToolBackground");
		ms_Collider.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
	}
	
	/// <summary>
	/// Write-only; there is no getter.
	/// </summary>
	public static bool f_bNeedOpenPVPPanel
	{
		set
		{
			ms_bNeedOpenPVPPanel = value;
		}
	}
	
	void OnDestroy()
	{
        SCR_Dll2Unity.CanEnterPVPEvent -= CanEnterPVP;
	}
}
