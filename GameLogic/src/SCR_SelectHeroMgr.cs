/*
 * Drives the soldier selection screen shown before a battle. It builds a scrollable list of
 * unlocked soldiers sorted by level, stage and star, lets the player move them into a fixed-size
 * row of battle slots, and keeps the average fighting value label up to date. Init sets the level
 * name from m_sSelectType and must run before Start, because Start builds the list, preselects the
 * level's soldier group and fields a system soldier, all reading that level name and select type.
 * AddToArms and RemoveFromArms are the entry points for picking and dropping a soldier; each
 * updates m_lstChooseArms, the slot array m_chosenArr with its index map, the button states and
 * the fighting value together. Awake stores the instance statically so other scripts reach the
 * screen through f_instance, and DoReturn tears the screen down and reopens whichever screen it
 * was entered from.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using GameLogic.Common;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Scene.Mainline;
using GameLogic.Item.Hero;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Snatch;

public class SCR_SelectHeroMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and not cleared in OnDestroy, so the most recently woken screen is the one
    /// f_instance returns.
    /// </summary>
    private static SCR_SelectHeroMgr ms_instance;
    /// <summary>
    /// Static flag set true when a system soldier is fielded and false when it is removed; Awake
    /// resets it so each new screen starts without one.
    /// </summary>
    public static bool ms_bHasSystemHero = false;
    /// <summary>
    /// Appended to "pvp" to build the level name in Init, so the default of -1 gives "pvp-1".
    /// </summary>
    public int m_uGuidePVPNum = -1;
    //竞技需要的属性
    [HideInInspector]
	public SCR_PVPBtn _scrPVPBtn;
    [HideInInspector]
    public GameObject _SelectLevelWnd;
	public SCR_FightBtn _scrFightBtn;
    public GameObject _unlockedHeroWnd;
    public GameObject _heroObj;
    public GameObject _chosenGridObj;
    public GameObject _goFlyShow;
    public GameObject _ReturnBtn;
    public GameObject _goHeroLocked;
    public GameObject _goFightingValue;
    public GameObject _goEnemyFightingValue;
    public GameObject _StaminaSp;
    public GameObject _goEnemySolider;
    public UILabel _labelTitle;
    [HideInInspector]
    public string m_sActivityName { get; set; }
    /// <summary>
    /// Compared case-sensitively against "pvp", "PVC", "ACTIVITY", "Woodcutting", "OneVSSeven" and
    /// "Snatch" throughout; it must be set before Start, because SetPrafabsName and
    /// HasSystemSoldier read it there.
    /// </summary>
    public string m_sSelectType { get; set; }             //选兵的入口的类型
    public UIGrid _gridUnlockedHeroWnd;

    /// <summary>
    /// One button per unlocked soldier, keyed by soldier name. Most methods index it directly, so
    /// looking up a name that has no button throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, SCR_UnlockedHeroBtn> m_dictUnlockedHeroBtn = new Dictionary<string, SCR_UnlockedHeroBtn>();
    /// <summary>
    /// Holds names in display order after the sort in SetPrafabsName; for Woodcutting the system
    /// soldiers are left out.
    /// </summary>
    private List<string> m_sPrefabsName = new List<string>();   //用于得到所有解锁兵种预制、名称 
    private List<GameObject> m_sHeroNamelst = new List<GameObject>();               //用于存储解锁了的兵种
    /// <summary>
    /// Chosen-row object per fielded soldier name, the system soldier included; entries are added
    /// with Add, so fielding the same name twice throws ArgumentException.
    /// </summary>
    private Dictionary<string, GameObject> m_chosenNameDic = new Dictionary<string, GameObject>();                    //用于存储已被选择的兵种 表现
    /// <summary>
    /// Slot index of each regular chosen object, kept equal to its position in m_chosenArr by
    /// ToAfterMove and ToForwardMove; the system soldier is never stored here.
    /// </summary>
    Dictionary<GameObject, int> m_chosenIndexDic = new Dictionary<GameObject, int>();                       //同名称(索引值)，用于存储该Hero的索引 数值
    private Vector3 vecHeroGridOne = Vector3.zero;                      //网格一的坐标
    private Color m_colorEnemyFightingValue;        //敌方战力颜色
    private UILabel m_labelFightingValue;           //战力标签
    private UILabel m_labelEnemyFightingValue;           //敌方战力标签
    private UIGrid m_chosenGrid;
    private UIScrollView m_scrollView;

    private Transform m_transUIRoot;    //UI根

    /// <summary>
    /// Names of every fielded soldier, system soldier included, in the order they were added; its
    /// count is the divisor for the average in CalculateFighting.
    /// </summary>
    private List<string> m_lstChooseArms = new List<string>();
    private List<string> m_lstChoseHero = new List<string>();           //选择的兵种
    private List<string> m_lstUnLimitHero = new List<string>();

    private List<string> m_lstSystemHero = new List<string>();           //系统兵种

    /// <summary>
    /// Four buckets of button objects: 0 front row ("前排"), 1 back row ("后排"), 2 air ("空军") and 3
    /// every button. Each button sits in bucket 3 and in at most one other.
    /// </summary>
    private ArrayList[] m_UnlockedHeroArr;                          //解锁兵种数组(按兵种类型)
    /// <summary>
    /// Starts from a config value in Start and may be replaced by
    /// SCR_AccountDataMgr.GetFightHeroNum. The final value sizes m_chosenArr and is the cap that
    /// greys out the remaining buttons.
    /// </summary>
    private int m_uFightHeroNum;                  	                //最多携带英雄个数      
    /// <summary>
    /// Counts only fielded non-system soldiers, so the system soldier never takes one of the
    /// m_uFightHeroNum slots.
    /// </summary>
    private  int m_uHeroCount;							            //当前战斗英雄数量
    private int m_uUnlockedHeroTextCount;                           //已经解锁的兵种的数目
    private int m_uUnLockHeroCount;
    private float m_fClearTimer = 0.0f;
    /// <summary>
    /// Sum of the fight values of all fielded soldiers; the label shows this sum divided by the
    /// soldier count.
    /// </summary>
    private float m_fFightingValue = 0.0f;//总战力
    public int f_uHeroCount { get { return m_uHeroCount; } }
    public int f_uFightHeroNum { get { return m_uFightHeroNum; } }
    public int f_uUnlockedHeroTextCount { get { return m_uUnlockedHeroTextCount; } set { m_uUnlockedHeroTextCount = value; } }
    public GameObject[] f_chosenArr { get { return m_chosenArr; } }
    public float f_fClearTimer { get { return m_fClearTimer; } set { m_fClearTimer = value; } }
    public bool f_bIsClick { get { return m_bIsClick; } set { m_bIsClick = value; } }
    private bool m_bIsClick = false;	                //是否可以选择英雄		
    private string m_sChooseModelName = "";	            //选中的预制名
    public string f_sChooseModelName { get { return m_sChooseModelName; } }
    private string m_sCurShowHeroType;                  //当前展示兵种
    private string[] m_sBattleHero;                         //战场使用英雄{战士形态}
    /// <summary>
    /// Number of unlocked soldiers that can still be used: all buttons, minus the dead regular
    /// ones, minus every system soldier when any is listed. For 5 buttons with 1 dead regular
    /// soldier and 1 system soldier this gives 5 - 1 - 1 = 3.
    /// </summary>
    public int f_UnlockedHeroCount
    {
        get
        {
            int uCount = 0;
            int sSystemCount = 0;
            foreach(KeyValuePair<string, SCR_UnlockedHeroBtn> Pair in m_dictUnlockedHeroBtn)
            {
                string sType = CSSoldierCfg.GetData(Pair.Key).f_sSystemSoldierType;
                if ((Pair.Value.f_bDie) && sType != "系统兵种")
                {
                    uCount++;
                }
                if (sType == "系统兵种")
                {
                    sSystemCount++;
                }
            }
            if (!HasSystemSoldier())
            {
                return (m_dictUnlockedHeroBtn.Count - uCount);
            }
            else
            {
                return (m_dictUnlockedHeroBtn.Count - uCount - sSystemCount);
            }
        }
    }
    public List<string> f_lstChooseArms { get { return m_lstChooseArms; } }
    public static SCR_SelectHeroMgr f_instance { get { return ms_instance; } }
    public List<string> f_lstChoseHero { get { return m_lstChoseHero; } }
    public List<string> f_lstUnLimitHero { get { return m_lstUnLimitHero; } }

    /// <summary>
    /// One slot per allowed soldier, filled from index 0 with no gaps, because insertion shifts
    /// later slots right and removal pulls them left. FindIndex places soldiers with longer attack
    /// ranges first. A null entry marks a free slot.
    /// </summary>
    private GameObject[] m_chosenArr;                              //战场列                        
    /// <summary>
    /// Runs before Init and Start. It caches the labels and the UIRoot transform, registers the two
    /// guide steps that OnDestroy removes again, and clears the static system soldier flag.
    /// </summary>
    void Awake()
    {
        m_sActivityName = "";
        m_sSelectType = "";
        ms_instance = this;
        ms_bHasSystemHero = false;
        m_fFightingValue = 0f;
        m_labelFightingValue = _goFightingValue.GetComponentInChildren<UILabel>();
        m_labelEnemyFightingValue = _goEnemyFightingValue.GetComponentInChildren<UILabel>();
        
        SCR_GuideMgr.RegisterGuide("普通1_1士兵展示", DoHeroGuide);
        SCR_GuideMgr.RegisterGuide("普通1_1士兵上阵", DoHeroGuide);
        
        _goHeroLocked.SetActive(false);
        _goEnemySolider.SetActive(false);
        m_labelFightingValue.text = "0";
        m_labelEnemyFightingValue.text = "0";
        // Keeps the enemy label's starting colour so CalculateFighting can give the player label
        // this colour again after showing it in red.
        m_colorEnemyFightingValue = m_labelEnemyFightingValue.color;
        // Needs an object tagged UIRoot in the scene; DoGuide converts button positions into its
        // local space.
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
    }
	
	/// <summary>
	/// 初始化
	/// </summary>
    public void Init(int uIndex = 0)
    {
        if (m_sSelectType == "pvp")
        {
            _scrFightBtn.SetCurLevel("pvp" + m_uGuidePVPNum);
            _StaminaSp.SetActive(true);
            SetEnemySoldier();
        }
        else if (m_sSelectType == "PVC")
        {
            _scrFightBtn.SetCurLevel("pvc");
        }
        else if (m_sSelectType == "ACTIVITY")
        {
            _scrFightBtn.SetCurLevel(m_sActivityName);
        }
        else if (m_sSelectType == "Woodcutting")
        {
            // Woodcutting shows the locked-hero notice that Awake hid.
            _goHeroLocked.SetActive(true);
            _scrFightBtn.SetCurLevel("Woodcutting" + uIndex);
        }
        else if (m_sSelectType == "OneVSSeven")
        {
            _scrFightBtn.SetCurLevel("OneVSSeven");
            SetEnemySoldier();
        }
        else if (m_sSelectType == "Snatch")
        {
            _scrFightBtn.SetCurLevel("Snatch");
            _StaminaSp.SetActive(true);
            SetEnemySoldier();
        }

		// Every type ends with the enemy fighting value panel hidden. While it stays hidden,
		// CalculateFighting never colours the player value red.
		_goEnemyFightingValue.gameObject.SetActive (false);
    }

    /// <summary>
    /// Hides the title and fills the enemy row with one icon per enemy soldier. During the PvP
    /// guide the soldiers come from the "教官士兵" config value. Otherwise they come from
    /// CSPVPMgr.ms_sEnemyHeroInfos, and no icons are added when that string is empty.
    /// </summary>
    private void SetEnemySoldier()
    {
        _labelTitle.gameObject.SetActive(false);
        _goEnemySolider.SetActive(true);
        UIGrid grid = _goEnemySolider.GetComponentInChildren<UIGrid>();
        Transform tf = grid.transform;
        // SCR_PVPCheckMgr may not exist on this screen, so its instance is null-checked before the
        // guide flag is read.
        if (SCR_PVPCheckMgr.f_instance != null && SCR_PVPCheckMgr.f_instance.f_bGuide)
        {
            string sTotalSoldierData = CSPVPValueCfg.GetData("教官士兵").s_sPVPValue;
            // Drops the first and last characters before splitting on commas, so "[a,b]" becomes
            // "a,b".
            sTotalSoldierData = sTotalSoldierData.Substring(1, sTotalSoldierData.Length - 2);
            string[] sSoldierDataArr = sTotalSoldierData.Split(',');
            for (int i = 0; i < sSoldierDataArr.Length;i++ )
            {
                CreatePVPHeroIcon(sSoldierDataArr[i],tf);
            }
            
        }
        else if (CSPVPMgr.ms_sEnemyHeroInfos.Length > 0)
        {
            string[] sSoldiers = CSPVPMgr.ms_sEnemyHeroInfos.Split(',');
            for (int i = 0; i < sSoldiers.Length; i++)
            {
                CreatePVPHeroIcon(sSoldiers[i],tf);
            }
        }
        // Asks the grid to lay out the newly parented icons on its next update.
        grid.repositionNow = true;
    }

    /// <summary>
    /// Creates one enemy icon. Each entry must have at least four '/'-separated fields: fields 0, 1
    /// and 3 are passed as strings and field 2 must parse as an int. For example, "a/b/7/c" calls
    /// CreateHero("a", "b", "c", 7, false). Fewer fields throw IndexOutOfRangeException, and a
    /// non-numeric field 2 throws FormatException.
    /// </summary>
    private void CreatePVPHeroIcon(string sSoldierData, Transform transParent)
    {
        GameObject obj = CSPrefabMgr.CreateGameObject("SnatchDefenceIcon");
        obj.transform.parent = transParent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        string[] sArr = sSoldierData.Split('/');
        SCR_SnatchDefenceIcon icon = obj.GetComponent<SCR_SnatchDefenceIcon>();
        icon.CreateHero(sArr[0], sArr[1], sArr[3], int.Parse(sArr[2]), false);
    }

    /// <summary>
    /// m_scrollView is assigned in Start, so this must not be called before Start has run.
    /// </summary>
    public void RePositionHeroPanel()
    {
        m_scrollView.ResetPosition();
    }

    void DoHeroGuide(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    void DoPVPBattle(string sGuideName)
    {
        _scrFightBtn.ShowWireFrame();
    }

    /// <summary>
    /// Frames the named soldier's list button with a 130 by 130 wireframe for the guide. The scroll
    /// view is switched off first so the list cannot scroll the button out from under the frame.
    /// The button's world position is converted to UIRoot-local coordinates before being passed to
    /// CreateWireFrame. Names without a button do nothing.
    /// </summary>
    public void DoGuide(string sHeroName, CSWireFrame.TipPos uTipPos = CSWireFrame.TipPos.Center, string sTipPos = "")
    {
        if (m_dictUnlockedHeroBtn.ContainsKey(sHeroName))
        {
            m_scrollView.enabled = false;
            Vector3 vecPos = m_transUIRoot.InverseTransformPoint(m_dictUnlockedHeroBtn[sHeroName].transform.position);
            CSWireFrame.CreateWireFrame(vecPos, 130, 130, uTipPos, sTipPos, false, true, true, false);
        }
    }

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(_ReturnBtn).onClick = DoReturn;
        m_uFightHeroNum = I_Unity2Dll.RetBattleValueCfgNum("选兵界面兵种栏位个数");
        m_scrollView = _unlockedHeroWnd.GetComponent<UIScrollView>();
        m_chosenGrid = _chosenGridObj.GetComponent<UIGrid>();
        m_sChooseModelName = "";     					//选中的预制名
        m_lstChoseHero.Clear();
        m_lstUnLimitHero.Clear();
        SetPrafabsName();       //得到所有兵种预制名
        // May overwrite the config slot count through ref; m_chosenArr is created only after this
        // call, so it is sized from the final value.
        SCR_AccountDataMgr.GetFightHeroNum(ref m_uFightHeroNum);   //可上阵兵种

        m_chosenArr = new GameObject[m_uFightHeroNum];
        // With no unlocked soldiers, the button list, guide hooks, group preselection and type
        // filter are all skipped.
        if (m_sPrefabsName.Count != 0)
        {
            InitUnlockedHeroWnd();      						//初始化解锁的兵种界面
        }
        I_Unity2Dll.ResetSelectHero();
        _chosenGridObj.SetActive(true);
        SetSystemSoldier();     //到最后该函数,会立即选择系统兵种上阵,避免劣势兵种都满了无法选择直接跳过战斗
    }
	
	//退出选兵界面
	void DoReturn(GameObject go)
	{
        I_Unity2Dll.PlaySound("返回关闭按钮");
        // A live wireframe means a guide step is on screen, so the guide mark and the guided
        // selection are cleared as well.
        if (CSWireFrame.ms_goWireFrame != null)
        {
            SCR_GuideMgr.DestroyGuideMark();
            CSShowHero.f_instance.ResetSelectHero();
        }
        CSMainlineMgr.f_instance.DestroyBubble();
        Destroy(gameObject);
        if (_SelectLevelWnd != null)				//主线副本
        {
            _SelectLevelWnd.SetActive(true);
            SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(true);

            //锦标赛
            if (SCR_TournamentChapMgr.f_instance != null)
            {
                SCR_TournamentChapMgr.f_instance.SetFightBtnAni();
            }

            if (SCR_TournamentEliteChapMgr.f_instance != null)
            {
                SCR_TournamentEliteChapMgr.f_instance.SetFightBtnAni();
            }
        }
        else if (_scrPVPBtn != null)					//机甲竞技有返回到竞技主页后运行动画
        {
            _scrPVPBtn.ResetMainPanel();
            _scrPVPBtn = null;
            if (SCR_SelectLevelRoot.f_instance)
            {
                SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(true);
            }
            if (SCR_MainLineRoot.f_instance)
            {
                SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(true);
            }
        }
        else
        {
            if (m_sSelectType == "Woodcutting") //伐木
            {
                if (SCR_Woodcutting.f_instance != null)
                {
                    SCR_Woodcutting.f_instance.CloseSelectHero();
                }
            }
            else if (m_sSelectType == "OneVSSeven") //夺塔
            {
                if (SCR_OneVSSeven.f_instance != null)
                {
                    SCR_OneVSSeven.f_instance.CloseSelectHero();
                }
            }
            else if (m_sSelectType == "Snatch")    //演武
            {
                if (SCR_SnatchFight.f_instance != null)
                {
                    SCR_SnatchFight.f_instance.CloseSelectHero();
                }
            }
            else															//除过主线副本之外的活动
            {
                SCR_MainLineWndMgr.f_instance.CloseActivitiesSelectHero(false);
                SCR_ActivityMgr.ShowActivityPanel();
            }
        }	
	}
	
	//得到初始化解锁兵种预制名
    void SetPrafabsName()
    {
        m_lstSystemHero.Clear();    //系统兵种
        m_sHeroNamelst.Clear();
        string sHeroName = I_Unity2Dll.RetUnlockedSoldierName();
        if (sHeroName.Length != 0)
        {
            string[] strArray = sHeroName.Split(',');
            if (m_sSelectType == "Woodcutting")     //伐木没有系统兵种
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    string sSystemSoldierType = CSSoldierCfg.GetData(strArray[i]).f_sSystemSoldierType;
                    if (sSystemSoldierType != "系统兵种")
                    {
                        m_sPrefabsName.Add(strArray[i]);
                    }

                }
            }
            else
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    string sSystemSoldierType = CSSoldierCfg.GetData(strArray[i]).f_sSystemSoldierType;
                    if (sSystemSoldierType == "系统兵种")
                    {
                        m_lstSystemHero.Add(strArray[i]);
                    }
                    m_sPrefabsName.Add(strArray[i]);
                }
            }
        }

        //对士兵进行战力排序

        for (int i = 0; i < m_sPrefabsName.Count - 1; i++)
        {
            string sCurHeroName = m_sPrefabsName[i];
            CSHeroData curHeroData = CSHeroData.GetHeroData(sCurHeroName);
            for (int j = i + 1; j < m_sPrefabsName.Count; j++)
            {
                string sNextHeroName = m_sPrefabsName[j];
                CSHeroData nextHeroData = CSHeroData.GetHeroData(sNextHeroName);
                //比较战士等级
                if (nextHeroData.f_uCurHeroLevel > curHeroData.f_uCurHeroLevel || //根据战士等级比较
                    (nextHeroData.f_uCurHeroLevel == curHeroData.f_uCurHeroLevel && nextHeroData.f_uHeroStage > curHeroData.f_uHeroStage) || //根据进阶等级比较
                    (nextHeroData.f_uCurHeroLevel == curHeroData.f_uCurHeroLevel && nextHeroData.f_uHeroStage == curHeroData.f_uHeroStage && nextHeroData.f_uStarLevel > curHeroData.f_uStarLevel))//根据星级比较
                {
                    m_sPrefabsName[i] = sNextHeroName;
                    m_sPrefabsName[j] = sCurHeroName;

                    sCurHeroName = sNextHeroName;
                    curHeroData = nextHeroData;
                }
            }
        }
    }

    /// <summary>
    /// 设置系统兵种到已选兵种列表
    /// </summary>
    void SetSystemSoldier()
    {
        if (HasSystemSoldier())
        {
            string sSysGuid = I_Unity2Dll.RetClientDataInfo("系统兵种上阵");
            if (sSysGuid != "")
            {
                if (m_sSelectType.Contains("OneVSSeven") && CSOneVSSeven.SoldierCardBlood(sSysGuid) >= 30) //雇不起监狱兵,扣除50%生命,不扣除其他血量
                {
                    CSBattleMgr.f_sSystemHeroName = "";
                    return;
                }
                if (m_sSelectType.Contains("Snatch") && CSSnatch.ms_lstUsedHero.Contains(sSysGuid)) //结伴而来
                {
                    CSBattleMgr.f_sSystemHeroName = "";
                    return;
                }
                AddToArms(sSysGuid, Vector3.zero, false);
            }
            else
            {
                CSBattleMgr.f_sSystemHeroName = "";
            }
        }
    }
    
    /// <summary>
    /// True when any listed soldier is configured as "系统兵种". Woodcutting always gives false,
    /// matching SetPrafabsName, which leaves those soldiers out for that type.
    /// </summary>
    public bool HasSystemSoldier()
    {
        bool bFlag = false;
        if (m_sSelectType != "Woodcutting" && m_sPrefabsName != null)
        {
            for (int i = 0; i < m_sPrefabsName.Count; i++ )
            {
                if (CSSoldierCfg.GetData(m_sPrefabsName[i]).f_sSystemSoldierType == "系统兵种")
                {
                    bFlag = true;
                    break;
                }
            }
        }
        return bFlag;
    }

	//初始化解锁兵种界面
    void InitUnlockedHeroWnd()
    {
        m_uUnLockHeroCount = 0;
        m_UnlockedHeroArr = new ArrayList[4];
        m_uUnlockedHeroTextCount = 0;
        for (int i = 0; i < m_UnlockedHeroArr.Length; i++)
        {
            m_UnlockedHeroArr[i] = new ArrayList();
        }

        _labelTitle.text = "兵种上阵";
        for (int i = 0; i < m_sPrefabsName.Count; i++)
        {
            //解锁兵种界面
            m_uUnLockHeroCount++;

            string sType = I_Unity2Dll.GetSoldierTypeName(m_sPrefabsName[i]);

            GameObject goUnlockedHero = I_Unity2Dll.CreateGameObject("UnlockedHero");
            goUnlockedHero.name = "U" + i;
            goUnlockedHero.transform.parent = _gridUnlockedHeroWnd.transform;
            goUnlockedHero.transform.localPosition = new Vector3(0f, 0f, 0f);
            goUnlockedHero.transform.localScale = new Vector3(1f, 1f, 1f);

            SCR_UnlockedHeroBtn scUnlockedHeroBtn = goUnlockedHero.GetComponent<SCR_UnlockedHeroBtn>();
            scUnlockedHeroBtn.Init(m_sPrefabsName[i], m_sSelectType);
            // This is an indexer assignment, so a repeated name replaces the earlier button in the
            // dictionary while both objects stay in the buckets.
            m_dictUnlockedHeroBtn[m_sPrefabsName[i]] = scUnlockedHeroBtn;

            m_UnlockedHeroArr[3].Add(goUnlockedHero);
            if (sType == "前排")
            {
                m_UnlockedHeroArr[0].Add(goUnlockedHero);
            }
            else if (sType == "后排")
            {
                m_UnlockedHeroArr[1].Add(goUnlockedHero);
            }
            else if (sType == "空军")
            {
                m_UnlockedHeroArr[2].Add(goUnlockedHero);
            }
        }
        _gridUnlockedHeroWnd.repositionNow = true;

        InitHeroGuide();
        InitBattleHero();
        ChangeShowHeroType("全部");
    }

    /// <summary>
    /// If one of the listed guide steps is current, it advances the tutorial to its selection step
    /// and returns. Otherwise it lets Woodcutting or the tournament chapter add its own show-hero
    /// event, checking Woodcutting first.
    /// </summary>
    void InitHeroGuide()
    {
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "普通1_1士兵展示":
                SCR_GuideMgr.TriggerEvent("选兵界面");
                return;
            case "指引Woodcutting":     //直接不换
            case "进入普通1_1":
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.TriggerEvent("选兵界面");
                return;
        }

        if (SCR_Woodcutting.f_instance != null && SCR_Woodcutting.f_instance.f_bAddHero)
        {
            SCR_Woodcutting.f_instance.AddEventShowHero();
        }
        else if (SCR_TournamentChapMgr.f_instance != null)
        {
            SCR_TournamentChapMgr.f_instance.AddEventShowHero();
        }
    }

    /// <summary>
    /// 选择兵种展示
    /// </summary>
    /// <param name="sType"></param>
    public void ChangeShowHeroType(string sType)
    {
        m_sCurShowHeroType = sType;
        //排序解锁兵
        bool[] bFlagArr = new bool[4];
        int uIndex = 0;
        if (m_sCurShowHeroType == "前排")
        {
            bFlagArr[0] = true;
            uIndex = 0;
        }
        else if (m_sCurShowHeroType == "后排")
        {
            bFlagArr[1] = true;
            uIndex = 1;
        }
        else if (m_sCurShowHeroType == "空军")
        {
            bFlagArr[2] = true;
            uIndex = 2;
        }
        else
        {
            bFlagArr[3] = true;
            uIndex = 3;
        }
        
        for (int i = 0; i < m_UnlockedHeroArr.Length; i++)          //移除其他组
        {
            for (int j = 0; j < m_UnlockedHeroArr[i].Count; j++)
            {
                if (i != uIndex)
                {
                    GameObject goHero = (GameObject)m_UnlockedHeroArr[i][j];
                    goHero.transform.parent = null;
                    goHero.SetActive(false);
                }
            }
        }

        for (int i = 0; i < m_UnlockedHeroArr[uIndex].Count; i++)    //将相应组加入进来
        {
            GameObject goHero = (GameObject)m_UnlockedHeroArr[uIndex][i];
            if (bFlagArr[uIndex])
            {
                SCR_UnlockedHeroBtn scHeroBtn = goHero.GetComponent<SCR_UnlockedHeroBtn>();
                if (scHeroBtn != null)
                {
                    goHero.transform.parent = _gridUnlockedHeroWnd.transform;
                    goHero.SetActive(true);
                    scHeroBtn.f_bEnable = true;
                    scHeroBtn._goHeroGreyIcon.SetActive(false);
                }             
                
                goHero.transform.parent = _gridUnlockedHeroWnd.transform;
                goHero.transform.localScale = Vector3.one;
                goHero.SetActive(true);

                //新手引导
                if (SCR_GuideMgr.m_sCurGuide == "普通1_1士兵展示")
                {
                    GuideHeroType(goHero);//新手引导
                }
                
            }
            else
            {
                goHero.transform.parent = null;
                goHero.SetActive(false);
            }
        }

        _gridUnlockedHeroWnd.Reposition();
        _gridUnlockedHeroWnd.repositionNow = true;

        if (m_uHeroCount == m_uFightHeroNum)
        {
            ButtonUnable();
        }
        ButtonEnableGray();
    }

    //展示兵种的类型的兵种
    void GuideHeroType(GameObject unlockHero)
    {
        //新手引导,如果开始战斗按钮可点击,则设置为不可点击
        GameObject goStartBattle = GameObject.FindGameObjectWithTag("FightButton");
        if (goStartBattle.GetComponent<UIButton>().enabled)
        {
            goStartBattle.GetComponent<UIButton>().enabled = false;
            goStartBattle.GetComponent<BoxCollider>().enabled = false;
        }

        for (int i = 0; i < m_sPrefabsName.Count; i++)
        {
            if (unlockHero.GetComponent<SCR_UnlockedHeroBtn>().f_sHeroName == m_sPrefabsName[i])
            {
                if (CSShowHero.f_instance.m_SelectHero.Contains(unlockHero)) //已选择的引导兵种
                {
                    break;
                }
                CSShowHero.f_instance.m_SelectHero.Add(unlockHero);
                unlockHero.GetComponent<BoxCollider>().enabled = false;
                break;
            }
        }
    }

    #region 已选兵种网格操作

    /// <summary>
    /// 生成已选兵种
    /// </summary>
    /// <param name="sHeroName"></param>
    /// <param name="heroBtn"></param>
    /// <returns></returns>
    GameObject CreateChosenHero(string sHeroName, SCR_UnlockedHeroBtn heroBtn)
    {
        float fAttackType = 0;
        int uArmsDamge = 0;
        int uIndex = 0;
        GameObject goChoose = I_Unity2Dll.CreateGameObject("UnlockedHero");
        float fWide = m_chosenGrid.cellWidth;
        string sSystemSoldierType = CSSoldierCfg.GetData(sHeroName).f_sSystemSoldierType;
        
        if (sSystemSoldierType == "系统兵种")
        {
            goChoose.transform.parent = _heroObj.transform;
            goChoose.transform.localPosition = new Vector3(fWide * uIndex, 0f, 0f);
            goChoose.transform.localScale = Vector3.one;

            SCR_UnlockedHeroBtn scUnlockedHeroBtn = goChoose.GetComponent<SCR_UnlockedHeroBtn>();
            scUnlockedHeroBtn._spriteLieHeng.spriteName = heroBtn._spriteLieHeng.spriteName;
            scUnlockedHeroBtn.InitNext(sHeroName, heroBtn.f_sNormalSprite, heroBtn._AttackType.spriteName, I_Unity2Dll.RetHeroRaceType(sHeroName));
            m_chosenNameDic.Add(sHeroName, goChoose);

            CSBattleMgr.f_sSystemHeroName = sHeroName;
        }
        else
        {
        
            fAttackType = I_Unity2Dll.GetHeroAttakRange(sHeroName); 				//兵种攻击类型
            uArmsDamge = I_Unity2Dll.RetArmsDamageFortMP(sHeroName);				//兵种攻击力  次序
            uIndex = FindIndex(fAttackType, uArmsDamge);  							//查找移动位置
            ToAfterMove(uIndex, fWide);												//后移动

            goChoose.name = "Chosen";
            goChoose.transform.parent = m_chosenGrid.transform;
            goChoose.transform.localPosition = new Vector3(fWide * uIndex, 0f, 0f);
            goChoose.transform.localScale = Vector3.one;

            SCR_UnlockedHeroBtn scUnlockedHeroBtn = goChoose.GetComponent<SCR_UnlockedHeroBtn>();
            scUnlockedHeroBtn._spriteLieHeng.spriteName = heroBtn._spriteLieHeng.spriteName;
            scUnlockedHeroBtn.InitNext(sHeroName, heroBtn.f_sNormalSprite, heroBtn._AttackType.spriteName, I_Unity2Dll.RetHeroRaceType(sHeroName));

            scUnlockedHeroBtn.f_sHeroName = sHeroName;
            m_chosenIndexDic.Add(goChoose, uIndex);
            m_chosenNameDic.Add(sHeroName, goChoose);
            m_chosenArr[uIndex] = goChoose;
        }

        return goChoose;
    }

    /// <summary>
    /// 移除数组列表的战士
    /// </summary>
    void RemoveChoseHero(string sHeroName)
    {
        GameObject goChose = m_chosenNameDic[sHeroName];

        float fWide = m_chosenGrid.cellWidth;
        string sSystemSoldierType = CSSoldierCfg.GetData(sHeroName).f_sSystemSoldierType;

        if (sSystemSoldierType == "系统兵种")
        {
            m_chosenNameDic.Remove(sHeroName);
            Destroy(goChose);
        }
        else
        {
            int index = m_chosenIndexDic[goChose];					//战士索引

            m_chosenArr[index] = null;								//后面战士移动数组
            m_chosenNameDic.Remove(sHeroName);
            m_chosenIndexDic.Remove(goChose);
            Destroy(goChose);
            ToForwardMove(index + 1, fWide);
        }
    }

    /// <summary>
    /// 寻找数组位置
    /// </summary>
    /// <param name="fAttackRange">兵种攻击类型</param>
    /// <param name="uMP">兵种攻击力</param>
    /// <returns></returns>
    int FindIndex(float fAttackRange, int uMP)
    {
        int index = 0;
        foreach (GameObject goMoveHero in m_chosenArr)
        {
            if (goMoveHero == null)
            {
                // IndexOf on null finds the first null slot, which is this one because the scan
                // runs left to right.
                index = System.Array.IndexOf(m_chosenArr, goMoveHero);
                break;
            }
            else
            {
                SCR_UnlockedHeroBtn curHeroBtn = goMoveHero.GetComponent<SCR_UnlockedHeroBtn>();
                string sHeroName = curHeroBtn.f_sHeroName;
                string sSystemSoldierType = CSSoldierCfg.GetData(sHeroName).f_sSystemSoldierType;
                float fArmsAttackRange = I_Unity2Dll.GetHeroAttakRange(sHeroName);
                if (fAttackRange > fArmsAttackRange)
                {
                    index = System.Array.IndexOf(m_chosenArr, goMoveHero);
                    break;
                }
                else if (fAttackRange == fArmsAttackRange)
                {
                    int u = I_Unity2Dll.RetArmsDamageFortMP(sHeroName);
                    if (u <= uMP)
                    {
                        index = System.Array.IndexOf(m_chosenArr, goMoveHero) + 1;
                        break;
                    }
                    else
                    {
                        index = System.Array.IndexOf(m_chosenArr, goMoveHero);
                        break;
                    }
                }
            }
        }
        return index;
    }

    /// <summary>
    /// 向后移动
    /// </summary>
    /// <param name="uStartIndex">开始位置</param>
    /// <param name="wide"></param>
    void ToAfterMove(int uStartIndex, float wide)
    {
        for (int i = m_chosenArr.Length - 1; i >= uStartIndex; i--)
        {
            if (m_chosenArr[i] != null)
            {
                GameObject goTempHero = m_chosenArr[i];
                goTempHero.transform.localPosition = new Vector3(wide * (i + 1), 0f, 0f);
                m_chosenArr[i + 1] = goTempHero;
                m_chosenIndexDic[goTempHero] = i + 1;
            }
        }
    }

    /// <summary>
    /// 向前移动
    /// </summary>
    /// <param name="uStartIndex">开始位置</param>
    /// <param name="wide"></param>
    void ToForwardMove(int uStartIndex, float wide)
    {
        for (int i = uStartIndex; i < m_chosenArr.Length; i++)
        {
            if (m_chosenArr[i] != null)
            {
                GameObject goTempHero = m_chosenArr[i];
                goTempHero.transform.localPosition = new Vector3(wide * (i - 1), 0f, 0f);
                m_chosenArr[i - 1] = goTempHero;
                m_chosenIndexDic[goTempHero] = i - 1;
                m_chosenArr[i] = null;
            }
        }
    }
    #endregion

    /// <summary>
    /// 伐木等部分关卡出战兵种初始化
    /// </summary>
    public void InitBattleHero()
    {
        m_sBattleHero = CSSoldierGroup.GetSoldierGroup(_scrFightBtn.m_sCurLevelName).Split(',');
        for (int i = 0; i < m_sBattleHero.Length; i++)
        {
            string sHeroName = m_sBattleHero[i];
            if (m_dictUnlockedHeroBtn.ContainsKey(sHeroName) && !m_dictUnlockedHeroBtn[sHeroName].f_bDie)
            {
                m_dictUnlockedHeroBtn[sHeroName].f_bSelected = true;
                m_dictUnlockedHeroBtn[sHeroName]._checkMark.SetActive(true);
                AddToArms(sHeroName, Vector3.zero, false);
            }
        }
    }

    /// <summary>
    /// 播放打击动画
    /// </summary>
    /// <param name="goChoose"></param>
    void PlayFlyFalsh(Vector3 startPos,  Vector3 endPos, string normalSprite, GameObject goChoose = null, bool bAdd = true)
    {
        GameObject goFly = I_Unity2Dll.CreateGameObject("ChosenHeroFly"); // flashPrefab
        SCR_CardFly scFly = goFly.GetComponent<SCR_CardFly>();
        scFly.Init(_goFlyShow.transform, startPos, endPos, normalSprite, goChoose, bAdd);
    }

    /// <summary>
    /// 计算总战力
    /// </summary>
    void CalculateFighting(string m_sHeroName, bool bAdd)
    {
        if (bAdd)
        {
            m_fFightingValue += CSHeroProperyData.GetSoliderFightValue(m_sHeroName);
        }
        else
        {
            m_fFightingValue -= CSHeroProperyData.GetSoliderFightValue(m_sHeroName);
        }
        int uSelectArmsLen = m_lstChooseArms.Count;
        int avgFighting = uSelectArmsLen == 0 ? 0 : Mathf.CeilToInt(m_fFightingValue / uSelectArmsLen);
        m_labelFightingValue.text = avgFighting.ToString();

        int uEnemeyFighting = CSBattlefieldSceneCfg.GetData(_scrFightBtn.m_sCurLevelName).f_uEnemyFightValue;
        m_labelEnemyFightingValue.text = uEnemeyFighting.ToString();

        if (avgFighting < uEnemeyFighting && _goEnemyFightingValue.activeSelf)
        {
            m_labelFightingValue.color = Color.red;
        }
        else
        {
            m_labelFightingValue.color = m_colorEnemyFightingValue;
        }
    }

    /// <summary>
    /// 增加兵种，点击兵种
    /// </summary>
    /// <param name="sName"></param>
    /// <param name="CardPos"></param>
    public void AddToArms(string sName, Vector3 CardPos, bool bFlag = true)
    {
        m_lstChooseArms.Add(sName);
        CalculateFighting(sName, true);

        GameObject goFightHero = CreateChosenHero(sName, m_dictUnlockedHeroBtn[sName]);
        string sSystemSoldierType = CSSoldierCfg.GetData(sName).f_sSystemSoldierType;
        if (sSystemSoldierType != "系统兵种")
        {
            m_uHeroCount++;
            if (m_uHeroCount == m_uFightHeroNum)
            {
                ButtonUnable();
            }
        }
        else
        {
            ms_bHasSystemHero = true;
            int uLen = m_lstSystemHero.Count;
            CSBattleMgr.f_sSystemHeroName = sName;
            for (int i = 0; i < uLen; i++)
            {
                m_dictUnlockedHeroBtn[m_lstSystemHero[i]].f_bSelected = true;
                m_dictUnlockedHeroBtn[m_lstSystemHero[i]]._checkMark.SetActive(true);
                m_dictUnlockedHeroBtn[m_lstSystemHero[i]]._goHeroGreyIcon.SetActive(true);
            }
        }
        ButtonEnableGray();
        if (bFlag)
        {
            I_Unity2Dll.AddSelectHero(sName);
            PlayFlyFalsh(CardPos, goFightHero.transform.position, m_dictUnlockedHeroBtn[sName].f_sNormalSprite, goFightHero);
        }
    }

    /// <summary>
    /// 移除兵种
    /// </summary>
    /// <param name="sName"></param>
    public void RemoveFromArms(string sName)
    {
        m_lstChooseArms.Remove(sName);
        CalculateFighting(sName, false);

        //播放音效
        I_Unity2Dll.PlaySound("取消兵种");
        I_Unity2Dll.DelSelectHero(sName);
        m_dictUnlockedHeroBtn[sName].f_bSelected = false;
        m_dictUnlockedHeroBtn[sName]._goHeroGreyIcon.SetActive(false);
        m_dictUnlockedHeroBtn[sName]._checkMark.SetActive(false);
        m_dictUnlockedHeroBtn[sName].SetHeroShow(false);

        Vector3 endPos = m_dictUnlockedHeroBtn[sName].gameObject.activeSelf ? m_dictUnlockedHeroBtn[sName].transform.position : new Vector3(50, 100, 0f);
        Vector3 startPos = m_chosenNameDic[sName].transform.position;
        PlayFlyFalsh(startPos, endPos, m_dictUnlockedHeroBtn[sName].f_sNormalSprite, null, false);

        RemoveChoseHero(sName);

        string sSystemSoldierType = CSSoldierCfg.GetData(sName).f_sSystemSoldierType;
        if (sSystemSoldierType != "系统兵种")
        {
            m_uHeroCount--;
            ButtonEnable();
        }
        else
        {
            ms_bHasSystemHero = false;
            CSBattleMgr.f_sSystemHeroName = "";
            int uLen = m_lstSystemHero.Count;
            for (int i = 0; i < uLen; i++)
            {
                m_dictUnlockedHeroBtn[m_lstSystemHero[i]].f_bSelected = false;
                m_dictUnlockedHeroBtn[m_lstSystemHero[i]]._checkMark.SetActive(false);
                m_dictUnlockedHeroBtn[m_lstSystemHero[i]]._goHeroGreyIcon.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 按钮可死亡可点击
    /// </summary>
    void ButtonEnable()
    {
        foreach (KeyValuePair<string, SCR_UnlockedHeroBtn> Pair in m_dictUnlockedHeroBtn)
        {
            if (!Pair.Value.f_bSelected)
            {
                Pair.Value.f_bEnable = true;
                Pair.Value.SetHeroShow(false);
                Pair.Value._goHeroGreyIcon.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 按钮不可点击
    /// </summary>
    void ButtonUnable()
    {
        foreach (KeyValuePair<string, SCR_UnlockedHeroBtn> Pair in m_dictUnlockedHeroBtn)
        {
            string sSystemSoldierType = CSSoldierCfg.GetData(Pair.Value.f_sHeroName).f_sSystemSoldierType;
            if (!Pair.Value.f_bSelected && sSystemSoldierType != "系统兵种")
            {
                Pair.Value.f_bEnable = false;
                Pair.Value.SetHeroShow(true);
                Pair.Value._goHeroGreyIcon.SetActive(!Pair.Value._goMaskLimit.activeSelf);
            }          
        }
    }

    //选中兵种按钮变灰色
    void ButtonEnableGray()
    {
        foreach (KeyValuePair<string, SCR_UnlockedHeroBtn> Pair in m_dictUnlockedHeroBtn)
        {
            string sSystemSoldierType = CSSoldierCfg.GetData(Pair.Value.f_sHeroName).f_sSystemSoldierType;
            if (Pair.Value.f_bSelected && sSystemSoldierType != "系统兵种")
            {
                Pair.Value.f_bEnable = true;
                Pair.Value.SetHeroShow(true);
                Pair.Value._goHeroGreyIcon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 按照兵种指引框出兵种
    /// </summary>
    void ShowCenterFrame(GameObject obj)
    {
        ArrayList arr = null;
        if (m_sCurShowHeroType == "全部")
        {
            arr = m_UnlockedHeroArr[3];
        }
        else if (m_sCurShowHeroType == "前排")
        {
            arr = m_UnlockedHeroArr[0];
        }
        else if (m_sCurShowHeroType == "后排")
        {
            arr = m_UnlockedHeroArr[1];
        }
        else if (m_sCurShowHeroType == "空军")
        {
            arr = m_UnlockedHeroArr[2];
        }

        for (int i = 0; i < arr.Count; i++)
        {
            foreach (Transform tf in ((GameObject)arr[i]).transform)
            {
                if (tf.gameObject.name == "FrameSprite")
                {
                    if ((GameObject)arr[i] == obj)
                    {
                        tf.gameObject.SetActive(true);
                    }
                    else
                    {
                        tf.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unregisters the two guide steps that Awake registered, so DoHeroGuide stays registered only
    /// while this screen exists.
    /// </summary>
    void OnDestroy()
    {
        SCR_GuideMgr.UnRegisterGuide("普通1_1士兵展示");
        SCR_GuideMgr.UnRegisterGuide("普通1_1士兵上阵");
    }
}
