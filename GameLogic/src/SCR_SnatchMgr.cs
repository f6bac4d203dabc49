/*
 * Runs the snatch screen. Its single instance is reachable through f_instance, set in Awake and
 * cleared in OnDestroy, and the enemy and slave scripts call back into it. OpenSnatchWnd requests
 * slaves and enemies and can show the win panel. ShowSlave and ShowEnemy rebuild the slave row and
 * the enemy icons from the CSSnatch lists. Enemies are placed on random distinct anchor slots and
 * revealed one every 0.1 s. Clicking the background or an enemy hides the other enemies' details
 * through HideOtherEnemyInfo, and the rename panel sends the name typed for the ID given to
 * DoRename.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic;
using GameLogic.Snatch;
using GameLogic.Rpc;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Config;

public class SCR_SnatchMgr : MonoBehaviour
{
	/// <summary>
	/// Anchor slots for enemy icons; their count caps how many enemies can appear at once.
	/// </summary>
	public GameObject[]			_goArrEnemy;				//敌人节点
	public GameObject			_goColliderBg;
	public GameObject			_goExit;					//退出按钮
	public GameObject			_goFind;					//寻找对手按钮
	public GameObject			_goSnatchLog;				//掠夺战报按钮
    public GameObject           _goNewLogMark;              //新的战报标记
    public GameObject           _goDefenceLine;             //设置防御阵容按钮
	public GameObject			_goSlavGrid;				//奴隶节点列表
	public GameObject			_goSnatchSucPanel;			//掠夺成功后的展示面板
    public UILabel              _labelAddTotalRes;          //总资源收获

	private List<GameObject>	m_lstGoEnemy		= new List<GameObject>();		//敌人对象列表
	private List<GameObject>	m_lstGoSlave		= new List<GameObject>();		//奴隶对象列表
	/// <summary>
	/// Filled together with m_lstGoEnemy in ShowEnemy, so the same index refers to the same enemy
	/// in both lists.
	/// </summary>
	private List<SCR_SnatchEnemy> m_lstScrEnemy 	= new List<SCR_SnatchEnemy>();	//敌人脚本信息的列表

	/// <summary>
	/// Static so enemy and slave scripts can reach this screen; it is null once the screen is
	/// destroyed.
	/// </summary>
	private static SCR_SnatchMgr		ms_instance;

    //更名
    public GameObject _RenamePanel;                              //更名界面
    public GameObject _RenameOK;                                 //更名确认
    public GameObject _RenameNO;                                 //更名取消
    public UIInput _RenameInput;                                 //更名内容
    private string m_sCurRenameID = "";                          //当前更改名字的资源ID

	private SCR_SnatchSuccess	m_scrSnatchSuccess;

	private int					m_uShowIndex;						//展示敌人的序列
    /// <summary>
    /// Player level from config at or above which the defence lineup button is shown.
    /// </summary>
    private int m_uCanSetDenfenceLevel;                             //可设置防守阵容的角色等级限制

	void Awake()
	{
		ms_instance 		= this;
		m_uShowIndex 		= 0;
		_RenamePanel.SetActive (false);
		_goSnatchSucPanel.SetActive (false);
		m_scrSnatchSuccess	= _goSnatchSucPanel.GetComponent<SCR_SnatchSuccess>();
        m_uCanSetDenfenceLevel = CSActivitiesValueCfg.GetData("掠夺可匹配到真人玩家等级限制").f_uNum;
	}
	
	void Start()
	{
		UIEventListener.Get(_goExit).onClick				= DoExit;
		UIEventListener.Get(_goFind).onClick				= DoFind;
		UIEventListener.Get(_goSnatchLog).onClick			= OpenSnatchLogPanel;
        UIEventListener.Get(_goDefenceLine).onClick         = ShowDefenceLine;
        UIEventListener.Get(_RenameOK).onClick              = RenameOK;
        UIEventListener.Get(_RenameNO).onClick	            = RenameNO;
        UIEventListener.Get(_goColliderBg).onClick          = DoHide;
	}

	//打开"掠夺战报"窗口
	private void OpenSnatchLogPanel(GameObject go)
	{
		CSAudioMgr.PlaySound("点击界面正确响应");
		// Opening the log clears the new-log flag both in CSSnatch and on screen.
		CSSnatch.ms_bShowNewMark		= false;
		_goNewLogMark.SetActive(false);

        GameObject goSnatchLogUI        = CSPrefabMgr.CreateGameObject("SnatchLog");
        goSnatchLogUI.transform.parent 			= SCR_MainLineRoot.f_instance.f_transfrom;
        goSnatchLogUI.transform.localPosition	= Vector3.zero;
        goSnatchLogUI.transform.localScale		= Vector3.one;
        SCR_SnatchLog scrSnatchLog      = goSnatchLogUI.GetComponent<SCR_SnatchLog>();
        scrSnatchLog.ShowLogSwithBtn(true);
		CSSnatch.GetSnatchDefenceLog();
		CSSnatch.GetSnatchFightLog();
	}

    //打开"防御阵容"界面
    private void ShowDefenceLine(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        CSSnatch.GetPlayerDefenceLine();
    }

	/// <summary>
	/// 展示掠夺界面.
	/// </summary>
    public void ShowSalveRulePanel(string sCurSlaveID, int uAddRes, bool bRobot)
	{
        m_scrSnatchSuccess.Init(sCurSlaveID, uAddRes, bRobot);
	}

    //隐藏所有的敌人信息
    private void DoHide(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面响应");
        // -1 matches no enemy index, so every enemy hides its details.
        HideOtherEnemyInfo(-1);
    }

	/// <summary>
	/// 掠夺完成之后，打开掠夺界面并且展示新查找的对手.
	/// </summary>
	public void OpenSnatchWnd(bool bShowGuide, bool bSnatchSuc)
	{
        CSGac2GasShellCall.GetSlave();              //查新奴隶的情况
		CSGac2GasShellCall.CheckSnatchEnemy();		//刷新对手的项目

		_goNewLogMark.SetActive(CSSnatch.ms_bShowNewMark);

        //是否显示"设置防御阵容"按钮
        _goDefenceLine.SetActive(CSUserData.f_uLevel >= m_uCanSetDenfenceLevel);

		//当掠夺胜利之后需要展示"物资收获并刷新以下需要掠夺的对手（主城界面是已经刷新过了）"
		if(bSnatchSuc)
		{
			// Only a numeric enemy ID takes this branch. It shows the win panel with that enemy's
			// full resource count and then resets CSSnatch. Non-numeric IDs skip this branch.
			string sEnemyID = CSSnatch.ms_CurFightEnemy;
			int iID;
			if(int.TryParse(sEnemyID, out iID))
			{
                int uAddRes     = CSSnatch.ms_dicEnemyData[sEnemyID].m_uEnemyResCount;
                m_scrSnatchSuccess.Init(sEnemyID, uAddRes, false);
				CSSnatch.Reset();
			}
		}

		if(bShowGuide)
		{
			I_Unity2Dll.ShowCommunicationWnd("掠夺1");
		}
	}

    /// <summary>
    /// 展示现有奴隶
    /// </summary>
	public void ShowSlave()
	{
		// Old entries are destroyed and the list cleared first, so repeated calls do not stack
		// extra children under the grid.
		for(int i = 0; i < m_lstGoSlave.Count; i++)
		{
			Destroy(m_lstGoSlave[i]);
		}
		m_lstGoSlave.Clear();

		int uExistCount 			= CSSnatch.ms_lstSlaveID.Count;
		int uAllSlavePos			= CSSnatch.ms_uSlavePos;
        int uTotalRes               = 0;

		// Always five cells. The first ms_lstSlaveID.Count are slaves and the rest are empty slot
		// prefabs given the slot count and their 1-based position. With 2 slaves, cells 0 and 1
		// are slaves and cells 2 to 4 get positions 3, 4 and 5; slaves beyond the fifth are not
		// shown.
		for(int i = 0; i < 5; i++)
		{
			if(i < uExistCount)
			{
				GameObject go			= CSPrefabMgr.CreateGameObject("SnatchSlave");
				go.transform.parent 	= _goSlavGrid.transform;
				go.transform.localPosition	= Vector3.zero;
				go.transform.localScale 	= Vector3.one;
				SCR_SnatchSlave scrSlave	= go.GetComponent<SCR_SnatchSlave>();

				// Each listed slave ID must be a key in ms_dicSlaveData.
				CSSnatchSlaveData cfg	= CSSnatch.ms_dicSlaveData[CSSnatch.ms_lstSlaveID[i]];
                int uSlaveResCount      = cfg.m_uResCount;
                // The total label sums only the resource counts of the slaves actually shown.
                uTotalRes += uSlaveResCount;
				scrSlave.Init(cfg.m_sSlaveIcon,
				              cfg.m_uSlaveTime,
                              uSlaveResCount,
				              CSSnatch.ms_lstSlaveID[i]);
				m_lstGoSlave.Add(go);
			}
			else
			{
				GameObject go			= CSPrefabMgr.CreateGameObject("SnatchSlavePos");
				go.transform.parent 	= _goSlavGrid.transform;
				go.transform.localPosition	= Vector3.zero;
				go.transform.localScale 	= Vector3.one;
				SCR_SnatchSlavePos scrSlavePos	= go.GetComponent<SCR_SnatchSlavePos>();
				scrSlavePos.Init(uAllSlavePos, i+1);
				m_lstGoSlave.Add(go);
			}
		}
		_goSlavGrid.GetComponent<UIGrid>().repositionNow = true;
	    _labelAddTotalRes.text      = uTotalRes.ToString();
	}


    /// <summary>
    /// 展示敌人的信息
    /// </summary>
    public void ShowEnemy()
    {
        for(int i = 0; i < m_lstGoEnemy.Count; i++)
        {
            Destroy(m_lstGoEnemy[i]);
        }
        m_lstGoEnemy.Clear();
        m_lstScrEnemy.Clear();
        
        int uEnemyNum       = CSSnatch.ms_lstEnemyID.Count;

        //获取敌人位置展示的集合（屏幕下方展示哪些位置）
        List<int> lstPosTypeList    = GetEnemyShowPos(uEnemyNum);
 
        for(int i = 0; i < lstPosTypeList.Count; i++)
        {
            GameObject go       = CSPrefabMgr.CreateGameObject("SnatchEnemy");
            go.transform.parent     = _goArrEnemy[lstPosTypeList[i]].transform;
            go.transform.localPosition  = Vector3.zero;
            go.transform.localScale     = Vector3.one;
            m_lstGoEnemy.Add(go);

            // Kept hidden until ShowEnemyByTurn reveals it, so the enemies appear one by one.
            go.SetActive(false);

            SCR_SnatchEnemy scrEnemy    = go.GetComponent<SCR_SnatchEnemy>();
            // i is both the position in lstPosTypeList and the index into ms_lstEnemyID, so when
            // the list is capped only the first enemies are shown.
            scrEnemy.InitEnemyMainCity(i);
            m_lstScrEnemy.Add(scrEnemy);
        }

        //开始随机显示敌人
        m_uShowIndex        = 0;
        InvokeRepeating("ShowEnemyByTurn", 0.1f, 0.1f);
    }

    //轮流显示敌人
    private void ShowEnemyByTurn()
    {
        // Stops once every created enemy has been shown; with 3 enemies, the fourth call cancels
        // the repeat.
        if(m_uShowIndex >= m_lstGoEnemy.Count)
        {
            CancelInvoke("ShowEnemyByTurn");
            return;
        }
        m_lstGoEnemy[m_uShowIndex].SetActive(true);
        m_lstScrEnemy[m_uShowIndex].PlayBirthAni();
        m_uShowIndex++;
    }

    //获取敌人随机布局的位置
    private List<int> GetEnemyShowPos(int uEnemyNum)
    {
        List<int> lst       = new List<int>();
        // If there are at least as many enemies as anchors, every anchor is used in order.
        // Otherwise distinct random anchors are drawn until uEnemyNum are picked, so 2 of 5 might
        // give {3, 0}. The int overload of Random.Range excludes its upper bound, and zero enemies
        // gives an empty list.
        if(uEnemyNum >= _goArrEnemy.Length)
        {
            for(int i = 0; i < _goArrEnemy.Length; i++)
            {
                lst.Add(i);
            }
        }
        else
        {
            while(uEnemyNum > 0)
            {
                int iIndex  = Random.Range(0, _goArrEnemy.Length);
                if(!lst.Contains(iIndex))
                {
                    lst.Add(iIndex);
                    uEnemyNum--;
                }
            }
        }
        return lst;
    }
	/// <summary>
	/// 退出掠夺界面.
	/// </summary>
	/// <param name="go">Go.</param>
	private void DoExit(GameObject go)
	{
		CSAudioMgr.PlaySound("返回关闭按钮");
		// Destroying the screen object also clears ms_instance through OnDestroy, and CSSnatch
		// state is reset afterwards.
		Destroy(gameObject);
		CSSnatch.Reset();
	}

	/// <summary>
	/// 刷新所有可掠夺的玩家.
	/// </summary>
	/// <param name="go">Go.</param>
	private void DoFind(GameObject go)
	{
		CSAudioMgr.PlaySound("点击界面响应");

		CSGac2GasShellCall.CheckSnatchEnemy();
	}

	/// <summary>
	/// 隐藏除了选择之外的敌人资源信息.
	/// </summary>
	public void HideOtherEnemyInfo(int uIndex)
	{
		for(int i = 0; i < m_lstScrEnemy.Count; i++)
		{
			if(i != uIndex)
			{
				m_lstScrEnemy[i].HideEnemyInfo();
			}
		}
	}

    /// <summary>
    /// 重命名
    /// </summary>
    public void DoRename(string sSelfID)
    {
        _RenamePanel.SetActive(true);
        m_sCurRenameID      = sSelfID;
    }
    private void RenameOK(GameObject go)
    {
        // Only the length is checked: more than 4 characters is rejected with a tip and the panel
        // stays open, while an empty name passes.
        if(_RenameInput.value.Length > 4)
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel("不能超过4个字符", Vector3.zero);
            return;
        }
        CSGac2GasShellCall.SaveSnatchRename(m_sCurRenameID, _RenameInput.value);
        _RenamePanel.SetActive(false);
        CSAudioMgr.PlaySound("点击界面响应");
    }
    private void RenameNO(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面响应");
        _RenamePanel.SetActive(false);
    }


	/// <summary>
	/// 实例化掠夺功能管理器.
	/// </summary>
	/// <value>The f instance.</value>
	public static SCR_SnatchMgr f_instance
	{
		get{ return ms_instance; }
	}

    void OnDestroy()
    {
        ms_instance = null;
    }
}
