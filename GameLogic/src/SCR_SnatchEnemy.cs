/*
 * Shows one enemy on the snatch map together with its detail popup. SCR_SnatchMgr creates the
 * object, calls InitEnemyMainCity with the enemy's index in CSSnatch.ms_lstEnemyID, and later
 * calls PlayBirthAni. Clicking the icon toggles the details. Opening them hides the four detail
 * objects and plays Zoom. The line sprite then grows in steps of 50 up to 170, and the objects
 * come back one every 0.05 s. Closing cancels all pending invokes and restores everything at once.
 * The snatch button creates or reuses a SnatchFightPanel, initialises it and calls
 * CSSnatch.SnatchFight.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Snatch;
using System.Collections.Generic;
using GameLogic.Config;

public class SCR_SnatchEnemy : MonoBehaviour
{
	public GameObject			_goEnemyIcon;				//敌人头像
	public GameObject			_goSnatch;					//掠夺按钮
	public GameObject			_goResource;				//资源
	public GameObject			_goEnemyLevel;				//敌人等级
	public GameObject			_goResGrid;					//资源对象的根节点
	public UISprite				_spriteLine;				//敌人的引线
	public UILabel				_EnemyName;					//敌人名称
	public UILabel				_EnemyLevel;				//敌人等级
	public UILabel				_EnemyResCount;				//敌人产出的资源
	public UILabel				_labelSnatchText;			//掠夺按钮的文本
	public Animation			_aniEnemyIcon;

	//敌人信息
	private int					m_uIndex;					//位于敌人集合里的位置
	private string				m_sEnemyId;					//敌人的唯一性ID
	private bool				m_bAvenger;					//是否复仇，是否可反击
	/// <summary>
	/// True while the detail popup is open; ShowEnemyInfo toggles on it.
	/// </summary>
	private bool				m_bShow;

	private GameObject			m_goFightWnd;

	//以下是敌人详细信息展示的效果需要用到的变量

	private List<GameObject>	m_lstObjTurnShow	= new List<GameObject>();

	private int					m_uLineChange;				//引线伸展的变化值
	private int					m_uLineLength;				//引线的总长度
	private int					m_uObjIndex;				//显示位置的序列
    private string[]            m_arrSnatchOrder;             //可掠夺资源顺序 

	void Awake()
	{
		// Details start hidden and the level badge visible.
		m_bShow = false;
		_goResource.SetActive(false);
        string sSnatchOrder = CSActivitiesStrValueCfg.GetData("可掠夺资源顺序").f_sValue;
        m_arrSnatchOrder = sSnatchOrder.Split(',');
	}
	
	void Start()
	{
		UIEventListener.Get(_goEnemyIcon).onClick	= ShowEnemyInfo;
		UIEventListener.Get(_goSnatch).onClick		= DoSnatch;
	}


	//隐藏敌人的详细信息
	public void HideEnemyInfo()
	{
		// The manager also calls this on enemies that are not showing anything, where it only
		// cancels invokes, re-enables the list objects and resets the line.
		m_bShow = false;
		RefreshResState();
		_goResource.SetActive (false);
		_goEnemyLevel.SetActive (true);
	}

	//显示敌人的详细信息
	private void ShowEnemyInfo(GameObject go)
	{
		CSAudioMgr.PlaySound("点击界面响应");

		if(m_bShow)
		{
			m_bShow = false;
			HideEnemyInfo();
			return;
		}
		m_bShow = true;
		ShowEnemyResInfo();
		// Passing this enemy's own index hides every other enemy's details and keeps this one
		// open.
		SCR_SnatchMgr.f_instance.HideOtherEnemyInfo(m_uIndex);
	}

	//查阅对手资料，点击掠夺按钮
	private void DoSnatch(GameObject go)
	{
		CSAudioMgr.PlaySound("点击界面响应");

		// The fight panel is created on the first click only and reused after that; it is parented
		// under the main line root, not under this enemy.
		if(m_goFightWnd == null)
		{
			m_goFightWnd = CSPrefabMgr.CreateGameObject("SnatchFightPanel");
			m_goFightWnd.transform.parent			= SCR_MainLineRoot.f_instance.f_transfrom;
			m_goFightWnd.transform.localPosition	= Vector3.zero;
			m_goFightWnd.transform.localScale		= Vector3.one;
		}
        SCR_SnatchFight f = m_goFightWnd.GetComponent<SCR_SnatchFight>();
        f.Init(m_sEnemyId, m_bAvenger, false);

		CSSnatch.SnatchFight(m_sEnemyId);
	}

    //播放出生的动画
    public void PlayBirthAni()
    {
        _aniEnemyIcon.Play("Birth");
    }

    public void InitEnemyMainCity(int uEnemyIndex)
    {
        m_uIndex        = uEnemyIndex;

        // uEnemyIndex must be valid for ms_lstEnemyID, and that ID must be a key in
        // ms_dicEnemyData.
        m_sEnemyId      = CSSnatch.ms_lstEnemyID[uEnemyIndex];
        CSSnatchEnemyData cfg   = CSSnatch.ms_dicEnemyData[m_sEnemyId];
        m_bAvenger              = cfg.m_bAvenger;
        
        string sLevel = cfg.m_uEnemyLevel.ToString();
        _goEnemyIcon.GetComponent<UISprite>().spriteName    = cfg.m_sEmemyIcon;
        _EnemyLevel.text                = sLevel;
        _goEnemyLevel.GetComponent<UILabel>().text = sLevel;

        int iID;
        // Numeric IDs are players: the icon is resized to 86x86 and the name reads slave name
        // (player name). Other IDs are shown as a resource island with a count per two hours.
        if(int.TryParse(m_sEnemyId, out iID))
        {
            _goEnemyIcon.GetComponent<UISprite>().SetDimensions(86, 86);
            _EnemyResCount.text             = cfg.m_uEnemyResCount.ToString();
            _EnemyName.text = cfg.m_sEnemySlaveName + "(" + cfg.m_sEnemyName + ")";
        }
        else
        {
            _EnemyResCount.text             = cfg.m_uEnemyResCount + "/两小时";
            _EnemyName.text = "资源岛";
        }
        AddAll();
    }

    private void AddAll()
    {
        m_lstObjTurnShow.Add(_EnemyLevel.gameObject);
        m_lstObjTurnShow.Add(_EnemyName.gameObject);
        m_lstObjTurnShow.Add(_goResGrid);
        m_lstObjTurnShow.Add(_goSnatch);
    }

	//刷新展示敌人资源的间隔时间
	private void RefreshResState()
	{
		// CancelInvoke with no arguments stops Line, LineStretch and ShowObjByTurn, so a
		// half-played reveal cannot resume after hiding.
		CancelInvoke();
		for(int i = 0; i < m_lstObjTurnShow.Count; i++)
		{
			m_lstObjTurnShow[i].SetActive(true);
		}
		_spriteLine.height = 0;
	}


	//展示敌人的资源详情
	private void ShowEnemyResInfo()
	{
		int iID;
		// For a resource island the button is disabled once the slave count reaches the slot
		// count; for example, 3 slaves with ms_uSlavePos 3 gives 栏位不足. Players are never blocked
		// here.
		if(!int.TryParse(m_sEnemyId, out iID) && CSSnatch.ms_lstSlaveID.Count >= CSSnatch.ms_uSlavePos)
		{
			_labelSnatchText.text = "栏位不足";
			_goSnatch.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			_labelSnatchText.text = "查看阵容";
			_goSnatch.GetComponent<UIButton>().isEnabled = true;
		}

		for(int i = 0; i < m_lstObjTurnShow.Count; i++)
		{
			m_lstObjTurnShow[i].SetActive(false);
		}
		_aniEnemyIcon.Play("Zoom");
		// Line starts after a delay equal to the Zoom clip length, so the line grows only once the
		// zoom has finished.
		Invoke ("Line", _aniEnemyIcon["Zoom"].clip.length);
	}

	private void Line()
	{
		_goEnemyLevel.SetActive (false);
		_goResource.SetActive (true);
		m_uLineLength = 170;
		m_uLineChange = 0;
		_spriteLine.height = 0;
		InvokeRepeating("LineStretch", 0.01f, 0.01f);
	}

	//引线的伸展效果(从上至下)
	private void LineStretch()
	{
		// With steps of 50 and a length of 170, calls one to four set heights 0, 50, 100 and 150.
		// On the fifth call the value 200 is clamped to 170, the height becomes 170 and the object
		// reveal starts.
		if(m_uLineChange >= m_uLineLength)
		{
			CancelInvoke("LineStretch");
			m_uLineChange = m_uLineLength;
			m_uObjIndex = 0;
			InvokeRepeating("ShowObjByTurn", 0.01f, 0.05f);
		}

		//引线随变化值的增加而增长长度
		_spriteLine.height = m_uLineChange;
		//变化值递加
		m_uLineChange += 50;
	}

	//依次显示敌人信息的细节
	private void ShowObjByTurn()
	{
		// m_uObjIndex is reset to 0 by LineStretch, and the repeat stops right after the last list
		// object is shown.
		m_lstObjTurnShow[m_uObjIndex].SetActive(true);
		m_uObjIndex++;
		if(m_uObjIndex >= m_lstObjTurnShow.Count)
		{
			CancelInvoke("ShowObjByTurn");
		}
	}
}
