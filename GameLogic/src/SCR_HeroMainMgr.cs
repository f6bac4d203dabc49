/*
 * Drives the hero screen, which shows one hero's level, stage, aptitude, stars, equipment slots,
 * rune slots and 3D model, and holds the buttons that open the add-exp, stone-source, advance and
 * star-rise flows. The static ShowHeroMainWnd is the entry point. It creates or reactivates the
 * single instance and requests the hero's data. The reply comes back through SCR_Dll2Unity events
 * subscribed in Awake, mainly SetHeroMainData, which rebuilds the whole view. Moving between the
 * main view and the detail view is a chain of TweenPosition slides sequenced with Invoke, and
 * m_bIsShowDetatilInfo and m_bIsDetailFlyOut record where that chain stands. Property gains are
 * queued in m_lstAddProperty and shown as one floating label per timer tick.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.Load;
using GameLogic.InitData;
using GameEngine;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.Item;
using GameLogic.Item.Equip;
using GameLogic.Item.Hero;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Rpc;

public class SCR_HeroMainMgr : MonoBehaviour
{
    /// <summary>
    /// The single instance, assigned only in Awake while still null and read by the static
    /// ShowHeroMainWnd and by other windows through f_instance.
    /// </summary>
    private static SCR_HeroMainMgr ms_instance;

    public GameObject _goAdvanceFx;
    public GameObject _goAdvanceBtn;
    public GameObject _advancedWnd;
    public GameObject _heroImg;
    public GameObject _level;
    public GameObject _exp;
    public GameObject _goDirectEquipAll;
    public GameObject _power;
    public GameObject _goStoneBtn;
    public GameObject _goExitBtn;
    public GameObject _risingStar;
    public GameObject _heroDetial;
    public GameObject _Collider;
    public GameObject _data;
    public GameObject _goCloseBtn;
    public GameObject _goEatFoodBtn;
    public GameObject _SkillTip;//技能升级提示

    public GameObject _goStarRising;
    public GameObject _goLeftHeroCheck;
    public GameObject _goRightHeroCheck;
    public GameObject _goReceiveSkillResearchParent;
    public GameObject _goMainLeftObj;
    public GameObject _goMainRightObj;
    public GameObject _goAptitudetion;
    public GameObject _goAptitudetionValue;
    public GameObject _goRuneParentObj;
    public GameObject _goRuneLabelObj;
    public GameObject _goRuneIconObj;
    public GameObject _goRuneLockObj;


    public UILabel _nameLabel;
    public UILabel _stageDescLabel;
    public UILabel _GoldLabel;
    public UILabel _DiamondLabel;
    /// <summary>
    /// Equipment slots indexed from zero; callers holding one-based slot numbers subtract one, and
    /// SetHeroMainData initialises the first m_uNeedEquipCount entries.
    /// </summary>
    public GameObject[] _equip;
    public GameObject[] _arrGoRune;
    public GameObject[] _arrGoRuneAdd;
    /// <summary>
    /// SetRisingStarInfo indexes entries 0 to 4 of both star lists, so each needs at least five
    /// objects; golden entries below the star level are shown, blue entries carry progress through
    /// UISprite.fillAmount.
    /// </summary>
    public List<GameObject> _goldenStarList;
    public List<GameObject> _blueStarList;
    public SCR_HeroAdvancedWnd _scrAdvancedWnd;
    public SCR_HeroAdvanceSucceed _scrHeroAdvanceSucceed;
    public SCR_ShowModelHeroDetialWnd _scrHeroModelDetailWnd;

    /// <summary>
    /// Main panels rest at x=0 and slide to -500 or +500 to leave; detail panels rest at -500 and
    /// +500 and slide to 0 to enter.
    /// </summary>
    public TweenPosition _goMainLeft;
    public TweenPosition _goMainRight;
    public TweenPosition _goDetailLeft;
    public TweenPosition _goDetailRight;


    /// <summary>
    /// Set true by ShowHeroMainWnd and ShowOrHideModel(true), cleared when a sub-window opens or
    /// the window closes; other classes read it through f_bNeedShowHeroModel.
    /// </summary>
    private bool m_bNeedShowHeroModel;



    private string m_sHeroRealName;
    /// <summary>
    /// Hero whose model InitModelValue last showed; empty until the first model callback, and used
    /// to hide that model when a different hero is shown.
    /// </summary>
    private string m_sPreHeroName = "";
    /// <summary>
    /// Hero whose model and effect are cached in m_goHeroModel and m_goHeroFx by ShowOrHideModel.
    /// </summary>
    private string m_sHero = "";
    private float m_fHpPre;
    private float m_fAtkPre;
    /// <summary>
    /// Current and required soul stones from SetHeroMainData; the star-rise button appears when the
    /// first reaches the second and the hero has fewer than 5 stars.
    /// </summary>
    private int m_uStoneNum;
    private int m_uMaxStoneNum;
    private int m_uStarLevel;
    /// <summary>
    /// Count of queued property labels; zero means no InvokeShowProperty timer is running yet, so
    /// the next batch starts one.
    /// </summary>
    private int m_uLabelNum;
    private int m_uNeedEquipCount;
    /// <summary>
    /// Alternates between 0 and 1 across CreateEquipeWireFrame calls during the equip guide steps.
    /// </summary>
    private int m_uGuideIndex;
    private int m_uCurHeroIndex;
    /// <summary>
    /// One-based slot above which floating property labels appear; CallBackHeroProperty subtracts
    /// one to index _equip.
    /// </summary>
    private int m_uEquipIndex = 1;

    /// <summary>
    /// True once the detail panels have finished sliding in and false again after the main panels
    /// return; HeroMainCloseBtn uses it to choose between closing the window and leaving the detail
    /// view.
    /// </summary>
    private bool m_bIsShowDetatilInfo;
    /// <summary>
    /// True from the start of the detail slide-out until FlyInMainEnd, so repeated close clicks do
    /// not restart the slide.
    /// </summary>
    private bool m_bIsDetailFlyOut;
    private bool m_bFromHeroMainMgr;
    /// <summary>
    /// Remembers that the detail view was requested, so switching to another hero reopens it.
    /// </summary>
    private bool m_bCheckWhetherDetailWndOpen;
    private bool m_bShowModel;
    /// <summary>
    /// Guards HeroMainUpgrade against repeated clicks; only the f_bHeroUpgrade setter clears it.
    /// </summary>
    private bool m_bHeroUpgrade;
    /// <summary>
    /// Set by ShowHeroMainWnd so the next SetHeroMainData builds the model once; SetHeroMainData
    /// then clears it.
    /// </summary>
    private bool m_bIsRefresh;

    private GameObject m_showModelFx;
    private GameObject m_goHeroModel;
    private GameObject m_goHeroFx;
    private GameObject m_modelshowParent;

    private UISprite m_spriteAptitudetion;
    private UILabel m_labelAptitudetionValue;
    private Transform m_transUIRoot;
    private UILabel m_labelPower;
    private UIButton m_UIButton;
    /// <summary>
    /// m_boxCollider, m_UIButton and m_spriteEatFood are fetched in SetBagItemBtn, so the
    /// eat-button state helpers need that method to have run first.
    /// </summary>
    private BoxCollider m_boxCollider;
    private UISprite m_spriteEatFood;


    public List<GameObject> f_lstEquip
    {
        get { return m_lstEquip; }
    }
    public List<GameObject> f_StarLabellst
    {
        get { return m_StarLabellst; }
    }
    public string f_sHeroName
    {
        get { return m_sHeroRealName; }
    }
    public int f_uStoneNum
    {
        get { return m_uStoneNum; }
    }
    public int f_uMaxStoneNum
    {
        get { return m_uMaxStoneNum; }
    }

    private List<GameObject> m_StarLabellst = new List<GameObject>();
    private List<string> m_lstSunmmonHeroList;
    private List<string> m_lstAddProperty;
    private List<GameObject> m_lstEquip;
    /// <summary>
    /// Per-slot inlay data refreshed by CheckEquip; fewer than four entries keeps the advance
    /// effect hidden.
    /// </summary>
    private Dictionary<int, string> m_EquipInlayMsgData;
    public static SCR_HeroMainMgr f_instance
    {
        get { return ms_instance; }
    }


    public float f_fHpPre
    {
        get { return m_fHpPre; }
    }
    public float f_fAtkPre
    {
        get { return m_fAtkPre; }
    }
    public int f_uEquipIndex
    {
        get { return m_uEquipIndex; }
        set { m_uEquipIndex = value; }
    }
    public bool f_bShowModel
    {
        get { return m_bShowModel; }
    }
    public bool f_bNeedShowHeroModel
    {
        get { return m_bNeedShowHeroModel; }
        set { m_bNeedShowHeroModel = value; }
    }

    public bool f_bFromHeroMainMgr
    {
        get { return m_bFromHeroMainMgr; }
        set { m_bFromHeroMainMgr = value; }
    }

    public int f_uStarLevel
    {
        get { return m_uStarLevel; }
    }

    public bool f_bHeroUpgrade
    {
        get { return m_bHeroUpgrade; }
        set { m_bHeroUpgrade = value; }
    }

    public bool f_bCheckWhetherDetailWndOpen
    {
        get { return m_bCheckWhetherDetailWndOpen; }
    }
    public bool f_bIsRefresh
    {
        get { return m_bIsRefresh; }
        set { m_bIsRefresh = value; }
    }
    private void Awake()
    {
        // Only the first instance becomes ms_instance; any later copy still subscribes its own
        // handlers below.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
        // SetStoneBtnState can run here because field initialisers such as m_sarrBtnState are
        // already set before Awake.
        _goAdvanceFx.SetActive(false);
        SetStoneBtnState();
        //启动事件
        m_spriteAptitudetion = _goAptitudetion.GetComponent<UISprite>();
        m_labelAptitudetionValue = _goAptitudetionValue.GetComponent<UILabel>();
        // These events carry the answers to requests made through I_Unity2Dll back into this
        // window; OnDestroy removes the same six handlers, so a destroyed instance is no longer
        // called.
        SCR_Dll2Unity.SetHeroMainDataEvent += SetHeroMainData;
        SCR_Dll2Unity.ShowAdvancePropertyEvent += ShowAdvanceProperty;
        SCR_Dll2Unity.CreateEquipeWireFrameEvent += CreateEquipeWireFrame;
        SCR_Dll2Unity.CreateCloseHeroMainWireFrameEvent += CreateCloseHeroMainWireFrame;
        SCR_Dll2Unity.CreateAdvanceWireFrameEvent += CreateAdvanceWireFrame;
        SCR_Dll2Unity.SetHeroMainRuneDataEvent += SetHeroMainRuneData;
        m_labelPower = _power.GetComponent<UILabel>();
    }

    /// <summary>
    /// When ShowHeroMainWnd has just created the instance, it sets the hero name before Start runs,
    /// so CheckEquip, SetBagItemBtn and SetHeroData read that hero.
    /// </summary>
    void Start()
    {
        I_Unity2Dll.InitUserIntegral();
        m_uLabelNum = 0;
        m_uGuideIndex = 0;
        m_lstAddProperty = new List<string>();
        m_lstEquip = new List<GameObject>();
        // The wire-frame methods later overwrite this with the transform tagged UIRoot.
        m_transUIRoot = SCR_MainLineRoot.f_instance.f_transfrom;
        UIEventListener.Get(_goStoneBtn).onClick = OpenHeroStoneWayWnd;
        UIEventListener.Get(_heroDetial).onClick = OpenHeroDetailWnd;
        UIEventListener.Get(_goDirectEquipAll).onClick = DirectEquipAll;
        UIEventListener.Get(_goCloseBtn).onClick = HeroMainCloseBtn;
        UIEventListener.Get(_goAdvanceBtn).onClick = HeroAdvanceBtn;
        UIEventListener.Get(_risingStar).onClick = HeroMainUpgrade;
        UIEventListener.Get(_goEatFoodBtn).onClick = ShowHeroAddExpWnd;
        UIEventListener.Get(_goLeftHeroCheck).onClick = GetLeftHeroName;
        UIEventListener.Get(_goRightHeroCheck).onClick = GetRightHeroName;
        CheckEquip();
        SetBagItemBtn();
        SetHeroData();
        //技能开启提示
        if (I_Unity2Dll.CheckFinished("英雄技能升级") == false && SCR_GuideMgr.m_sCurGuide != "英雄技能升级")
        {
            _SkillTip.GetComponent<UILabel>().text = CSBattleStrValueCfg.GetData("技能开启提示").Value;
            _SkillTip.SetActive(true);
        }
        // The equip-all button is visible only at VIP level 6 and above.
        if (CSUserData.f_uVIPLevel >= 6)
        {
            _goDirectEquipAll.SetActive(true);
        }
        else
        {
            _goDirectEquipAll.SetActive(false);
        }
    }

    /// <summary>
    /// Outside guide mode the button is left unchanged; in guide mode it is enabled with sprite
    /// index 1 after the step is finished, otherwise disabled with sprite index 2.
    /// </summary>
    private void SetStoneBtnState()
    {
        if (SCR_GuideMgr.m_bGuideState)
        {
            UIButton Btn = _goStoneBtn.GetComponent<UIButton>();
            UISprite sprite = _goStoneBtn.GetComponent<UISprite>();
            Btn.enabled = I_Unity2Dll.CheckFinished("升星");
            sprite.spriteName = I_Unity2Dll.CheckFinished("升星") ? m_sarrBtnState[1] : m_sarrBtnState[2];
        }
    }
    private string[] m_sarrBtnState = new string[] { "英雄进阶技能_正常", "英雄进阶技能_不正常", "英雄进阶技能_不可用" };
    /// <summary>
    /// Destroys every tracked object and starts a new list; SetHeroMainData calls it first so
    /// nothing from the previous hero remains.
    /// </summary>
    public void DestoryEquip()
    {
        if (m_lstEquip != null)
        {
            for (int i = 0; i < m_lstEquip.Count; i++)
            {
                Destroy(m_lstEquip[i]);
            }
        }
        m_lstEquip = new List<GameObject>();
    }

    /// <summary>
    /// Refreshes the unlocked-hero list, finds the current hero and takes the previous one,
    /// wrapping around: with A,B,C the current A gives C and B gives A. The loop has no break, so
    /// with duplicates the last match decides, and an unknown current hero passes an empty name on.
    /// </summary>
    private void GetLeftHeroName(GameObject go)
    {
        string sHeroName = "";
        CSHeroMain.SaveUnLockedHeroName();
        for (int i = 0; i < CSHeroMain.m_HeroNamelst.Count; i++)
        {
            if (CSHeroMain.m_HeroNamelst[i] == m_sHeroRealName)
            {
                if (i == 0)
                {
                    sHeroName = CSHeroMain.m_HeroNamelst[CSHeroMain.m_HeroNamelst.Count - 1];
                }
                else
                {
                    sHeroName = CSHeroMain.m_HeroNamelst[i - 1];
                }
            }
        }
        OpenNextHeroMainWnd(sHeroName, go);
    }
    /// <summary>
    /// Mirror of GetLeftHeroName that takes the next hero: with A,B,C the current A gives B and C
    /// wraps to A.
    /// </summary>
    private void GetRightHeroName(GameObject go)
    {
        string sHeroName = "";
        CSHeroMain.SaveUnLockedHeroName();
        for (int i = 0; i < CSHeroMain.m_HeroNamelst.Count; i++)
        {
            if (CSHeroMain.m_HeroNamelst[i] == m_sHeroRealName)
            {
                if (i == CSHeroMain.m_HeroNamelst.Count - 1)
                {
                    sHeroName = CSHeroMain.m_HeroNamelst[0];
                }
                else
                {
                    sHeroName = CSHeroMain.m_HeroNamelst[i + 1];
                }
            }
        }
        OpenNextHeroMainWnd(sHeroName, go);
    }
    private void OpenNextHeroMainWnd(string sHeroName, GameObject go)
    {
        // The detail panels are parked off-screen first, so a detail view that was open replays
        // its main-out then detail-in slide for the new hero.
        _goDetailLeft.transform.localPosition = new Vector3(-500, 0, 0);
        _goDetailRight.transform.localPosition = new Vector3(500, 0, 0);
        ShowHeroMainWnd(sHeroName);
        if (m_bCheckWhetherDetailWndOpen)
        {
            OpenHeroDetailWnd();
        }
    }

    public static void ShowHeroMainWnd(string sHeroName)
    {
        // With no instance the window is created, and the lines below use ms_instance directly,
        // relying on the new object's Awake having assigned it during creation.
        if (ms_instance == null)
        {
            I_Unity2Dll.CreateGameObject("HeroMainWnd");
        }
        else
        {
            ms_instance.gameObject.SetActive(true);
        }
        ms_instance.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        ms_instance.transform.localPosition = Vector3.zero;
        ms_instance.transform.localScale = Vector3.one;

        // The model parent is found before the data request because InitModelValue, reached
        // through SetHeroMainData while m_bIsRefresh is set, needs it.
        ms_instance.InitCreateModelData();
        ms_instance.f_bIsRefresh = true;
        ms_instance.f_bNeedShowHeroModel = true;
        //关闭英雄列表
        if (SCR_HeroListWnd.f_instance != null)
        {
            SCR_HeroListWnd.f_instance.gameObject.SetActive(false);
        }

        CSSceneMgr.ShowMainCity(false);
        SCR_ShowSpot.ms_goShowSpot.SetActive(true);


        //传到底层

        I_Unity2Dll.GetHeroMainData(sHeroName);

        ms_instance.m_sHeroRealName = sHeroName;
        // These read m_sHeroRealName, so they must follow the assignment above.
        ms_instance.SetBagItemBtn();
        ms_instance.SetHeroData();
        ms_instance.InitPos();
        //异步

        ms_instance.Invoke("CloseHeroList", 0.2f);
    }

    private void CloseHeroList()
    {
        if (SCR_HeroListWnd.f_instance != null)
        {
            CSPoolManager.Despawn(SCR_HeroListWnd.f_instance.gameObject);
        }
    }

    /// <summary>
    /// Stops any running slide and snaps the panels to their main-view rest positions, with the
    /// main panels at the origin and the detail panels 500 units off to each side.
    /// </summary>
    private void InitPos()
    {
        _goMainLeft.enabled = false;
        _goMainRight.enabled = false;
        _goDetailLeft.enabled = false;
        _goDetailRight.enabled = false;
        _goMainLeft.gameObject.transform.localPosition = Vector3.zero;
        _goMainRight.gameObject.transform.localPosition = Vector3.zero;
        _goDetailLeft.gameObject.transform.localPosition = Vector3.right * -500;
        _goDetailRight.gameObject.transform.localPosition = Vector3.right * 500;
    }
    public void ShowHeroAddExpWnd(GameObject goClick)
    {
        SCR_GuideMgr.m_bShowGiftGuide = false;
        I_Unity2Dll.PlaySound("点击确认");
        m_bNeedShowHeroModel = false;
        m_bFromHeroMainMgr = true;
        // When the window was not reached from the main-hero button, the scene UI root is loaded
        // and the main city hidden before the new window is parented under UIRoot.
        if (!SCR_HeroBtn.ms_bClickMainHero)
        {
            CSLoadSceneUIRoot.LoadSceneUIRoot("mainlineScene");
            CSSceneMgr.ShowMainCity(false);
        }
        GameObject goHeroAddWnd = CSPrefabMgr.CreateGameObject("HeroAddExpWnd");
        goHeroAddWnd.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        goHeroAddWnd.transform.localPosition = Vector3.zero;
        goHeroAddWnd.transform.localScale = Vector3.one;
        SCR_HeroAddExpMgr heroAddScrMgr = goHeroAddWnd.GetComponent<SCR_HeroAddExpMgr>();
        heroAddScrMgr.ShowItemName(false, SCR_HeroBtn.ms_bClickMainHero);
        I_Unity2Dll.ShowAddExpHeroList();
        // The model and this window are hidden while the add-exp window is open.
        ShowOrHideModel(false);
        gameObject.SetActive(false);
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, true, false);
    }

    /// <summary>
    /// Picks the eat button's sprite from bag contents and hero progress, and caches the button
    /// components that SetUnEnableEatBtnState and SetEnableEatState use.
    /// </summary>
    public void SetBagItemBtn()
    {
        Dictionary<string, CSBagItemData> dictItem = CSBagItemData.GetBagItem(1);
        m_boxCollider = _goEatFoodBtn.GetComponent<BoxCollider>();
        m_UIButton = _goEatFoodBtn.GetComponent<UIButton>();
        m_spriteEatFood = _goEatFoodBtn.GetComponent<UISprite>();
        // An empty or missing bag disables the button outright.
        if (dictItem == null || dictItem.Count == 0)
        {
            SetUnEnableEatBtnState();
        }
        else
        {
            List<string> lst = new List<string>();
            foreach (string sKey in dictItem.Keys)
            {
                lst.Add(sKey);
            }
            // Only the first key of the bag dictionary is used. With a property value of 50 and a
            // count of 4 the bag holds 200 exp; a hero at 150/300 needs 150, so bIs is true, and
            // haha is true when the hero level is below the cap from the user-level config.
            string sItemName = lst[0];
            float exp = CSItemPropertyCfg.GetData(sItemName)[0].f_uPropertyValue * CSInitHeroData.GetBagItemCount(sItemName);
            float fExpTemp = CSHeroData.GetHeroData(m_sHeroRealName).f_uMaxHeroLevelExp - CSHeroData.GetHeroData(m_sHeroRealName).f_uCurHeroLevelExp;
            bool bIs = fExpTemp < exp;
            bool haha = CSHeroData.GetHeroData(m_sHeroRealName).f_uCurHeroLevel < CSUserLevelExpCfg.GetData(CSUserData.f_uLevel).f_uSoliderLevel;
            // The first two entries of m_sarrEatState are equal strings, so both outcomes set the
            // same sprite name.
            m_UIButton.normalSprite = (bIs && haha) ? m_sarrEatState[0] : m_sarrEatState[1];
        }
        // While this guide step is unfinished the button is disabled, and it is re-enabled only
        // when the add-exp window is in its guided item-use state and the bag holds items.
        if (SCR_GuideMgr.m_bGuideState && !I_Unity2Dll.CheckFinished("升级穿装备"))
        {
            SetUnEnableEatBtnState();
            if (SCR_HeroAddExpMgr.f_instance != null && SCR_HeroAddExpMgr.f_instance.f_bGuideUseItem && dictItem != null && dictItem.Count > 0)
            {
                SetEnableEatState();
            }
        }
    }

    /// <summary>
    /// Disables input and shows the unavailable sprite at index 2; SetEnableEatState restores input
    /// but leaves the sprite as it was.
    /// </summary>
    private void SetUnEnableEatBtnState()
    {
        m_boxCollider.enabled = false;
        m_UIButton.enabled = false;
        m_spriteEatFood.spriteName = m_sarrEatState[2];
    }
    private void SetEnableEatState()
    {
        m_boxCollider.enabled = true;
        m_UIButton.enabled = true;
    }
    void SetRuneState(int uHeroStage)
    {
        // Stages below 4 show the lock and hide the label, so stage 3 is locked and stage 4 is
        // open; the parent is shown in both cases.
        bool bStageLevel = uHeroStage < 4;
        _goRuneLockObj.SetActive(bStageLevel);
        _goRuneLabelObj.SetActive(!bStageLevel);
        _goRuneParentObj.SetActive(true);

        List<string> lstRuneValueText = new List<string>();
        CSHeroRuneData csHeroRuneData = CSHeroRuneData.GetData(m_sHeroRealName);
        if (csHeroRuneData != null)
        {
            // Each suit entry becomes text such as type+value%, where the value comes from the
            // suit config for the count held in the dictionary.
            Dictionary<string, int> dicSuitInfo = csHeroRuneData.GetSuitInfo();
            foreach (var temp in dicSuitInfo)
            {
                string sSuitName = temp.Key;
                int value = temp.Value;
                float fProValue = CSRuneSuitPropertyCfg.GetData(sSuitName).GetProValue(value);
                string sProType = CSRuneSuitPropertyCfg.GetData(sSuitName).f_sProType;
                string sPropText = sProType + "+" + fProValue + "%";
                lstRuneValueText.Add(sPropText);
            }
        }
        // Each pass overwrites the same label, so only the text of the last suit in dictionary
        // order stays visible.
        for (int i = 0; i < lstRuneValueText.Count; i++)
        {
            _goRuneLabelObj.GetComponent<UILabel>().text = lstRuneValueText[i];
        }
        // With no rune data or no suits, placeholder text is shown and the hero's stored rune data
        // is cleared.
        if (lstRuneValueText == null || lstRuneValueText.Count == 0)
        {
            _goRuneLabelObj.GetComponent<UILabel>().text = "尚未装备符文";
            CSHeroRuneData.ClearHeroRuneData(m_sHeroRealName);
        }
    }

    private void HeroAdvanceGuide(string sGuideName)
    {
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    private void DirectEquipAll(GameObject go)
    {
        // Slots are one-based here, one inlay request for each of slots 1 to 4.
        for (int i = 1; i <= 4; ++i)
        {
            I_Unity2Dll.HeroEquipInLay(m_sHeroRealName, i);
        }
    }

    public void InitCreateModelData()
    {
        // Looked up by object name; if it is not found, m_modelshowParent stays null and
        // InitModelValue creates nothing.
        m_modelshowParent = GameObject.Find("ModelShowObj");
        if (m_modelshowParent != null)
        {
            m_modelshowParent.transform.localPosition = Vector3.zero;
            m_modelshowParent.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void CreateEquipeWireFrame()
    {
        // In the two equip guide steps, the first call frames slot 0 and sets the index to 1; the
        // next call resets it to 0 and opens the communication window instead.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "升级穿装备":
            case "穿装备":
                if (m_uGuideIndex == 1)
                {
                    m_uGuideIndex = 0;
                    I_Unity2Dll.ShowCommunicationWnd("装备2");
                    return;
                }
                UISprite border = _equip[m_uGuideIndex].GetComponent<UISprite>();
                m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
                // Slot positions are converted into UIRoot local space, and the frame is 30 units
                // larger than the sprite in each dimension.
                Vector3 pos = m_transUIRoot.InverseTransformPoint(border.transform.position);
                CSWireFrame.CreateWireFrame(pos, border.width + 30, border.height + 30, CSWireFrame.TipPos.Up, "穿上这件装备吧", false);
                m_uGuideIndex++;
                return;
            case "扫荡":
                Debug.Log(CSEquipInlayState.m_uGuideEquipIndex);
                // In the sweep guide the framed slot comes from
                // CSEquipInlayState.m_uGuideEquipIndex rather than from m_uGuideIndex.
                UISprite border2 = _equip[CSEquipInlayState.m_uGuideEquipIndex].GetComponent<UISprite>();
                m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
                Vector3 pos2 = m_transUIRoot.InverseTransformPoint(border2.transform.position);
                CSWireFrame.CreateWireFrame(pos2, border2.width + 30, border2.height + 30, CSWireFrame.TipPos.Up, "扫荡", false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Frames the exit button, centred, without text, padded by 10 units and placed in UIRoot
    /// space.
    /// </summary>
    public void CreateCloseHeroMainWireFrame()
    {
        UISprite border = _goExitBtn.GetComponent<UISprite>();
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 pos = m_transUIRoot.InverseTransformPoint(_goExitBtn.transform.position);
        CSWireFrame.CreateWireFrame(pos, border.width + 10, border.height + 10, CSWireFrame.TipPos.Center, "", false);
    }

    /// <summary>
    /// Same 10-unit padded frame in UIRoot space, here with the tip above the advance button.
    /// </summary>
    private void CreateAdvanceWireFrame()
    {
        UISprite border = _goAdvanceBtn.GetComponent<UISprite>();
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 pos = m_transUIRoot.InverseTransformPoint(_goAdvanceBtn.transform.position);
        CSWireFrame.CreateWireFrame(pos, border.width + 10, border.height + 10, CSWireFrame.TipPos.Up, "进入进阶界面", false);
    }
    public void CreateRisingStarWireFrame()
    {
        UISprite border = _risingStar.GetComponent<UISprite>();
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 pos = m_transUIRoot.InverseTransformPoint(_risingStar.transform.position);
        CSWireFrame.CreateWireFrame(pos, border.width + 10, border.height + 10, CSWireFrame.TipPos.Up, "升星", false);
    }
    /// <summary>
    /// Besides framing the button, refreshes its sprite and enables it through SetEatFoodBtn.
    /// </summary>
    public void CreateBageItmeWireFrame()
    {
        UISprite border = _goEatFoodBtn.GetComponent<UISprite>();
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 pos = m_transUIRoot.InverseTransformPoint(_goEatFoodBtn.transform.position);
        CSWireFrame.CreateWireFrame(pos, border.width + 10, border.height + 10, CSWireFrame.TipPos.Up, "升级", false);
        SetEatFoodBtn();
    }

    private void SetEatFoodBtn()
    {
        UIButton UIBtn = _goEatFoodBtn.GetComponent<UIButton>();
        // Compares the hero level with the player level, not with the level cap from the config
        // that SetBagItemBtn uses.
        bool bCanUp = CSHeroData.GetHeroData(m_sHeroRealName).f_uCurHeroLevel < CSUserData.f_uLevel;
        UIBtn.normalSprite = bCanUp ? m_sarrEatState[0] : m_sarrEatState[1];
        UIBtn.isEnabled = true;
    }
    /// <summary>
    /// Index 2 is the unavailable sprite used by SetUnEnableEatBtnState.
    /// </summary>
    private string[] m_sarrEatState = new string[] { "英雄进阶加号_正常", "英雄进阶加号_正常", "英雄进阶加号_不可用" };

    /// <summary>
    /// 初始化模型，如果存在模型则显示之前模型不存在则创建
    /// </summary>
    private void InitModelValue()
    {
        // Runs once SCR_CreateModel has the model. It creates the effect object on first use,
        // switches the visible model, applies the hero's rotation, plays the birth animation and
        // hands the model to the detail window script.
        SCR_CreateModel.CreateModelCallBack initModellCallBack = delegate(GameObject go)
        {
            if (m_showModelFx == null)
            {
                m_showModelFx = CSPrefabMgr.CreateGameObject("Zhanshi");
            }
            m_showModelFx.transform.parent = transform;
            m_showModelFx.transform.localPosition = Vector3.zero;
            m_showModelFx.transform.localScale = Vector3.one;

            // There are three cases: no model shown yet, a different hero (whose model parent is
            // hidden first), or the same hero shown again.
            if (m_sPreHeroName == "")
            {
                go.SetActive(true);
                m_showModelFx.SetActive(true);
                m_sPreHeroName = m_sHeroRealName;
            }
            else if (m_sPreHeroName != "" && m_sPreHeroName != m_sHeroRealName)
            {
                SCR_CreateModel.f_instance.GetModelParent(m_sPreHeroName).SetActive(false);
                go.SetActive(true);
                m_showModelFx.SetActive(true);
                m_sPreHeroName = m_sHeroRealName;
            }
            else
            {
                go.SetActive(true);
                m_showModelFx.SetActive(true);
            }

            Vector3 pos = go.transform.localEulerAngles;
            // Only the yaw is replaced, using the rotation the model creator holds for this hero.
            pos.y = SCR_CreateModel.f_instance.GetModelRotate(m_sHeroRealName);
            go.transform.localEulerAngles = pos;

            Animation m_animation = go.GetComponent<Animation>();
            // AlwaysAnimate keeps the birth clip playing even when the renderer is culled, and
            // WrapMode.Once stops it after one pass.
            m_animation.cullingType = AnimationCullingType.AlwaysAnimate;
            string sBirthAni = I_Unity2Dll.GetBirthAni(m_sHeroRealName);
            m_animation.Play(sBirthAni, PlayMode.StopAll);
            m_animation.wrapMode = WrapMode.Once;
            SCR_ShowModelHeroDetialWnd scrShowModelWnd = _heroImg.GetComponent<SCR_ShowModelHeroDetialWnd>();
            //传送名字
            scrShowModelWnd.f_sModelName = m_sHeroRealName;
            scrShowModelWnd.f_modelObj = go;
        };
        // Without a model parent the callback is never invoked.
        if (m_modelshowParent != null)
        {
            SCR_CreateModel m_scrCreateModel = m_modelshowParent.GetComponent<SCR_CreateModel>();
            m_scrCreateModel.CreateModel(m_sHeroRealName, initModellCallBack);
        }
    }

    private delegate void InitShowModelCallBack(GameObject go);

    private void DoEquipmentGuide(string sGuideName)
    {
        // Uses a fixed 80x80 frame positioned in this window's local space rather than UIRoot
        // space, then opens the guide dialog.
        Vector3 pos = transform.InverseTransformPoint(_equip[0].transform.position);
        CSWireFrame.CreateWireFrame(pos, 80, 80, CSWireFrame.TipPos.Center, "", false);
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    private void DoExitGuide(string sGuideName)
    {
        // The frame takes its size from the first UISprite found under the exit button, padded by
        // 10.
        UISprite spriteEnhance = _goExitBtn.GetComponentInChildren<UISprite>();
        Vector3 pos = transform.InverseTransformPoint(_goExitBtn.transform.position);
        CSWireFrame.CreateWireFrame(pos, spriteEnhance.width + 10, spriteEnhance.height + 10, CSWireFrame.TipPos.Center, "", false);
        I_Unity2Dll.ShowCommunicationWnd(sGuideName);
    }

    public void HeroMainUpgrade(GameObject go)
    {
        // Only the first click sends the star-rise request; later clicks do nothing until
        // f_bHeroUpgrade is reset.
        if (!m_bHeroUpgrade)
        {
            m_bHeroUpgrade = true;
            I_Unity2Dll.PlaySound("升星成功");
            SCR_GuideMgr.DestroyGuideMark();
            I_Unity2Dll.HeroRisingStar(m_sHeroRealName);
        }
    }

    public void HeroAdvanceBtn(GameObject go)
    {
        I_Unity2Dll.PlaySound("弹出二级菜单");
        m_bNeedShowHeroModel = false;
        ShowOrHideModel(false);
        UIButton UIBtn = _goAdvanceBtn.GetComponent<UIButton>();
        // The advance button stays disabled after the click, and the advanced window receives the
        // hero through SetValuesToAdvancedWnd.
        UIBtn.isEnabled = false;
        SetValuesToAdvancedWnd();
    }

    public void HeroMainCloseBtn(GameObject go = null)
    {
        // In main view the close button closes the whole window and reopens the hero list; in
        // detail view it only starts the slide back to main view.
        CSGac2GasShellCall.RetSkillPointNum();
        if(SCR_HeroMainSkill.f_instance != null)
        {
            SCR_HeroMainSkill.f_instance.ResetRedCode();
        }
        SCR_GuideMgr.m_bShowGiftGuide = false;
        // The delayed CloseHeroList is cancelled so it cannot despawn the hero list that this
        // method reopens below.
        CancelInvoke("CloseHeroList");
        I_Unity2Dll.PlaySound("返回关闭按钮");


        if (!m_bIsShowDetatilInfo)
        {
            gameObject.SetActive(false);
            m_bNeedShowHeroModel = false;

            if (SCR_HeroMainSkill.f_instance != null)
                SCR_HeroMainSkill.f_instance._goSkillConl.SetActive(false);

            SCR_GuideMgr.DestroyGuideMark();
            if (m_modelshowParent != null)
            {
                // The model parent is detached from its current parent before the model is hidden.
                m_modelshowParent.transform.parent = null;
            }
            ShowOrHideModel(false);
            // Entering from the main-hero button returns to the main city; otherwise only the
            // select-level player info is hidden.
            if (SCR_HeroBtn.ms_bClickMainHero)
            {
                SCR_MainLineRoot.f_instance._goPlayerInfo.SetActive(false);
                CSSceneMgr.ShowMainCity(true);
            }
            else
            {
                SCR_SelectLevelRoot.f_instance._goPlayerInfo.SetActive(false);
            }
            SCR_ShowSpot.ms_goShowSpot.SetActive(false);
            CSHeroList.f_instance.SetGuideHreoName(m_sHero, false);
            if (SCR_HeroListWnd.f_instance != null)
            {
                SCR_HeroListWnd.f_instance.gameObject.SetActive(false);
                CSPoolManager.Despawn(SCR_HeroListWnd.f_instance.gameObject);
            }
            // Pending slide callbacks are cancelled so none fire on the hidden window.
            UnitiveCancelInvoke();
            SCR_HeroListWnd.ShowHeroListWnd(m_sHeroRealName, true);
        }
        else
        {
            // If the detail panels are already sliding out, a second click only clears the open
            // flag and shows the main objects again.
            if (!m_bIsDetailFlyOut)
            {
                FlayOutDetail();
            }

            m_bCheckWhetherDetailWndOpen = false;

            _goMainLeftObj.SetActive(true);
            _goMainRightObj.SetActive(true);
        }
    }

    /// <summary>
    /// Cancels each of the four Invoke callbacks of the slide chain that is still pending.
    /// </summary>
    private void UnitiveCancelInvoke()
    {
        if (IsInvoking("FlyInDetail"))
        {
            CancelInvoke("FlyInDetail");
        }
        if (IsInvoking("FlyInDetailEnd"))
        {
            CancelInvoke("FlyInDetailEnd");
        }
        if (IsInvoking("FlyOutDetailEnd"))
        {
            CancelInvoke("FlyOutDetailEnd");
        }
        if (IsInvoking("FlyInMainEnd"))
        {
            CancelInvoke("FlyInMainEnd");
        }
    }

    private void OpenHeroStoneWayWnd(GameObject go)
    {
        // Until that guide step is finished, the click plays an error sound and shows a short
        // message instead of opening the window.
        if (SCR_GuideMgr.m_bGuideState && !I_Unity2Dll.CheckFinished("精英本"))
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel("该功能暂时未开启", Vector3.zero, false, 1.0f);
            return;
        }
        m_bNeedShowHeroModel = false;
        I_Unity2Dll.PlaySound("弹出二级菜单");
        GameObject goHeroStoneWay = I_Unity2Dll.CreateGameObject("HeroStoneWay");
        // The stone-source window is parented under this window, and the hero model is hidden
        // while it is open.
        goHeroStoneWay.transform.parent = transform;
        goHeroStoneWay.transform.localPosition = Vector3.zero;
        goHeroStoneWay.transform.localScale = Vector3.one;
        SCR_HeroStoneWay scrHeroStoneWay = goHeroStoneWay.GetComponent<SCR_HeroStoneWay>();
        scrHeroStoneWay.SetHeroStoneInfo(m_sHeroRealName, true);
        ShowOrHideModel(false);
    }

    private void OpenHeroDetailWnd(GameObject go = null)
    {
        m_bCheckWhetherDetailWndOpen = true;
        _goMainLeftObj.SetActive(false);
        _goMainRightObj.SetActive(false);
        I_Unity2Dll.PlaySound("弹出二级菜单");
        _risingStar.SetActive(false);
        _goStoneBtn.SetActive(false);

        // Each slide starts from the panel's current position, so a panel caught mid-slide
        // continues smoothly; ResetToBeginning restarts the tween.
        _goMainLeft.from = _goMainLeft.gameObject.transform.localPosition;
        _goMainLeft.to = Vector3.right * -500;
        _goMainRight.from = _goMainRight.gameObject.transform.localPosition;
        _goMainRight.to = Vector3.right * 500;
        _goMainLeft.enabled = true;
        _goMainRight.enabled = true;
        _goMainLeft.ResetToBeginning();
        _goMainRight.ResetToBeginning();
        // The detail panels start moving only after the main panels' tween duration, once the main
        // panels are off-screen.
        Invoke("FlyInDetail", _goMainLeft.duration);
    }

    private void SetHeroData()
    {
        // The aptitude number from the soldier config selects the picture in the aptitude config
        // and is also shown as text.
        int uAptitudetion = CSSoldierCfg.GetData(m_sHeroRealName).f_uAptitudetion;
        m_spriteAptitudetion.spriteName = CSAptitudetionDataCfg.GetData(uAptitudetion).f_sAptitudetionPicture;
        m_labelAptitudetionValue.text = uAptitudetion.ToString();
    }

    private void FlyInDetail()
    {
        FlyDetatil();
    }

    private void FlayOutDetail()
    {
        FlyDetatil(false);
    }

    /// <summary>
    /// Slides both detail panels in to the origin or out to -500 and +500 from where they are, then
    /// schedules the matching end step after the tween duration.
    /// </summary>
    private void FlyDetatil(bool bIsIn = true)
    {
        if (!bIsIn)
        {
            // Set at the start of the slide-out, so HeroMainCloseBtn does not start the slide
            // again.
            m_bIsDetailFlyOut = true;
        }
        _goDetailLeft.from = _goDetailLeft.gameObject.transform.localPosition;
        _goDetailLeft.to = bIsIn ? Vector3.zero : Vector3.right * -500;
        _goDetailRight.from = _goDetailRight.gameObject.transform.localPosition;
        _goDetailRight.to = bIsIn ? Vector3.zero : Vector3.right * 500;
        _goDetailLeft.enabled = true;
        _goDetailRight.enabled = true;
        _goDetailLeft.ResetToBeginning();
        _goDetailRight.ResetToBeginning();
        if (bIsIn)
        {
            Invoke("FlyInDetailEnd", _goDetailLeft.duration);
        }
        else
        {
            Invoke("FlyOutDetailEnd", _goDetailLeft.duration);
        }        
    }

    private void FlyInDetailEnd()
    {
        m_bIsShowDetatilInfo = true;
    }

    /// <summary>
    /// Second step of leaving detail view: the main panels slide back to the origin, and
    /// FlyInMainEnd runs when they arrive.
    /// </summary>
    private void FlyOutDetailEnd()
    {
        _goMainLeft.from = _goMainLeft.gameObject.transform.localPosition;
        _goMainLeft.to = Vector3.zero;
        _goMainRight.from = _goMainRight.gameObject.transform.localPosition;
        _goMainRight.to = Vector3.zero;
        _goMainLeft.enabled = true;
        _goMainRight.enabled = true;
        _goMainLeft.ResetToBeginning();
        _goMainRight.ResetToBeginning();
        Invoke("FlyInMainEnd", _goMainLeft.duration);
    }

    /// <summary>
    /// Last step of the chain: clears both view flags and restores the buttons hidden by
    /// OpenHeroDetailWnd, using the same star-rise rule as SetRisingStarInfo; missing hero data
    /// counts as 1 star.
    /// </summary>
    private void FlyInMainEnd()
    {
        m_bIsShowDetatilInfo = false;
        m_bIsDetailFlyOut = false;
        CSHeroData ScrHero = CSHeroData.GetHeroData(m_sHeroRealName);
        int uStarLevel = ScrHero != null ? ScrHero.f_uStarLevel : 1;
        _risingStar.SetActive(m_uStoneNum >= m_uMaxStoneNum && uStarLevel < 5);
        _goStoneBtn.SetActive((uStarLevel < 5));
    }

    public void CheckEquip()
    {
        // The advance effect shows only with at least four inlay entries and a stage below 11, the
        // same cap SetAdvanceEnable uses; in that case current max HP and attack are cached for
        // f_fHpPre and f_fAtkPre.
        int heroStage = CSHeroData.GetHeroData(m_sHeroRealName).f_uHeroStage;
        m_EquipInlayMsgData = CSInitHeroData.GetHeroEquipInlayMsg(m_sHeroRealName);
        if (m_EquipInlayMsgData == null || m_EquipInlayMsgData.Count < 4 || heroStage >= 11)
        {
            _goAdvanceFx.SetActive(false);
        }
        else
        {
            CSHeroProperyData Pro = CSHeroProperyData.GetData(m_sHeroRealName, true);
            m_fHpPre = Pro.f_fMaxHP;
            m_fAtkPre = Pro.f_fATK;
            _goAdvanceFx.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the view for one hero: it clears old equip objects, stores the name and stone
    /// counts, builds the model once after ShowHeroMainWnd, then fills the labels, runes, stars,
    /// advance button, slots and detail window in that order.
    /// </summary>
    public void SetHeroMainData(string sHeroRealName, Dictionary<int, string> dicEguipImgId,
        Dictionary<int, string> dicEquipLabel, Dictionary<int, string> dicEquipStage, 
        int uStoneNum, int uMaxStoneNum, List<string> sunmmonHeroList)
    {
        DestoryEquip();
        m_sHeroRealName = sHeroRealName;
        m_uStoneNum = uStoneNum;
        m_uMaxStoneNum = uMaxStoneNum;
        _Collider.SetActive(false);
        // The number of slots to initialise comes from the main-line config, not from the size of
        // the dictionaries passed in.
        m_uNeedEquipCount = I_Unity2Dll.RetMainLineValueCfgNum("装备个数");

        if (m_lstSunmmonHeroList == null)
        {
            m_lstSunmmonHeroList = new List<string>();
        }
        m_lstSunmmonHeroList = sunmmonHeroList;
        
        SetHeroIndex();

        if (m_bIsRefresh)
        {
            InitModelValue();
            m_bIsRefresh = false;
        }
        // Missing hero data falls back to 1 for every value, including both exp numbers.
        CSHeroData ScrHero = CSHeroData.GetHeroData(m_sHeroRealName);
        int uStarLevel = ScrHero != null ? ScrHero.f_uStarLevel : 1;
        int uHeroLevel = ScrHero != null ? ScrHero.f_uCurHeroLevel : 1;
        int uHeroStage = ScrHero != null ? ScrHero.f_uHeroStage : 1;
        int uCurExp = ScrHero != null ? ScrHero.f_uCurHeroLevelExp : 1;
        int uMaxExp = ScrHero != null ? ScrHero.f_uMaxHeroLevelExp : 1;
        m_uStarLevel = uStarLevel;
        SetContent(uHeroLevel, uHeroStage);
        SetRuneState(uHeroStage);
        SetRisingStarInfo(uStarLevel, uCurExp, uMaxExp);
        SetAdvanceEnable();
        // Requires dicEquipLabel to hold keys 0 to m_uNeedEquipCount-1 and _equip to have that
        // many entries; each slot gets its one-based number.
        for (int nValue = 0; nValue < m_uNeedEquipCount; nValue++)
        {
            SCR_ComplexEquip scrComplexEquip = _equip[nValue].GetComponent<SCR_ComplexEquip>();
            scrComplexEquip.Init(m_sHeroRealName, dicEquipLabel[nValue], uHeroLevel, uHeroStage, nValue + 1);
        }
        SCR_HeroDetailWnd scrHeroDetailWnd = gameObject.GetComponent<SCR_HeroDetailWnd>();
        scrHeroDetailWnd.SetHeroDetailInfo(m_sHeroRealName);
    }

    private void SetContent(int uHeroLevel, int uHeroStage)
    {
        _level.GetComponent<UILabel>().text = uHeroLevel.ToString();
        _nameLabel.text = CSSoldierCfg.GetData(m_sHeroRealName).f_sDisplayName;

        m_labelPower.text = CSHeroProperyData.GetSoliderFightValue(m_sHeroRealName).ToString();
        //VIP等级刷新
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, false, false);
        // The stage text joins the stage number, fixed text, the colour name and the level from
        // CSStageCfg; GetColor turns the same colour name into the label colour.
        string sLevel = CSStageCfg.GetData(uHeroStage).f_slevel;
        string sColor = CSStageCfg.GetData(uHeroStage).f_sColor; 
        _stageDescLabel.text = uHeroStage + "阶" + sColor + "色品质" + sLevel;
        _stageDescLabel.color = GetColor(sColor);
    }

    private void SetRisingStarInfo(int uStarLevel, int uCurExp, int uMaxExp)
    {
        // Stars below uStarLevel are golden and the rest hidden, so with 2 stars indices 0 and 1
        // show and 2 to 4 hide.
        for (int i = 0; i < uStarLevel; i++)
        {
            _goldenStarList[i].SetActive(true);
        }
        for (int i = uStarLevel; i < 5; i++)
        {
            _goldenStarList[i].SetActive(false);
        }
        for(int nValue = 0; nValue < 5;nValue++)
        {
            _blueStarList[nValue].SetActive(true);
        }
        if (uStarLevel < 5)
        {
            _blueStarList[uStarLevel].SetActive(true);
            // The next star first gets current over required stones, for example 30/40 gives 0.75;
            // the loop below can overwrite this fill.
            _blueStarList[uStarLevel].GetComponent<UISprite>().fillAmount = (float)m_uStoneNum / (float)m_uMaxStoneNum;
            int uStoneNum = m_uStoneNum;
            for (int i = 0; i < 5; i++)
            {
                CSHeroSoulStoneCfg csSoulStone = CSHeroSoulStoneCfg.GetData(m_sHeroRealName, i + 1);
                int upgradeStoneNum = csSoulStone != null ? csSoulStone.f_sRisingStarNeedStoneNum : 0;
                // The stone count rolls forward through later stars. With 2 stars and 30 stones,
                // at i=1 the star-2 config needing 20 fills blue star 2 completely and leaves 10;
                // at i=2 a need of 50 fills blue star 3 to 0.2.
                if (i < 4 && i >= uStarLevel - 1)
                {
                    _blueStarList[i + 1].SetActive(true);
                    float fNeedStoneNum = (float)uStoneNum / (float)upgradeStoneNum;
                    // A ratio of one or more is clamped, so surplus stones never overfill a star.
                    if (fNeedStoneNum >= 1)
                    {
                        fNeedStoneNum = 1;
                    }
                    _blueStarList[i + 1].GetComponent<UISprite>().fillAmount = fNeedStoneNum;
                    uStoneNum -= upgradeStoneNum;
                }
                // Stars already earned are drawn full.
                if (i < uStarLevel)
                {
                    _blueStarList[i].SetActive(true);
                    _blueStarList[i].GetComponent<UISprite>().fillAmount = 1;
                }
                _exp.GetComponent<UILabel>().text = uCurExp.ToString() + "/" + uMaxExp.ToString();
                _goStoneBtn.SetActive(true);
            }
        }
        else if (uStarLevel == 5)
        {
            _exp.GetComponent<UILabel>().text = uCurExp.ToString() + "/" + uMaxExp.ToString();
            _goStoneBtn.SetActive(false);
        }
        // For example, 40 of 40 stones at 3 stars shows the star-rise button, while at 5 stars it
        // stays hidden.
        _risingStar.SetActive(m_uStoneNum >= m_uMaxStoneNum && uStarLevel < 5);
    }

    public void SetAdvanceEnable()
    {
        // Stage 11 is the advance cap, so the button is enabled only below it.
        if (CSHeroData.GetHeroData(m_sHeroRealName).f_uHeroStage < 11)
        {
            _goAdvanceBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            _goAdvanceBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void SetHeroMainRuneData(Dictionary<int, int> dictRuneState, string sHeroRealName)
    {
        // Reads dictRuneState with keys 0 to Count-1, so the keys must be contiguous from zero and
        // _arrGoRune must have that many entries; each slot gets its one-based number.
        for (int i = 0; i < dictRuneState.Count; ++i)
        {
            SCR_ComplexRune scrComplexRune = _arrGoRune[i].GetComponent<SCR_ComplexRune>();
            scrComplexRune.InitState(dictRuneState[i], sHeroRealName, i + 1);
        }
    }

    public void ClearRune(int uPart)//uPart从1开始
    {
        // Hides the equipped item in the slot and shows its add placeholder; uPart 0 would index
        // -1.
        _arrGoRune[uPart - 1].GetComponent<SCR_ComplexRune>().f_commonBaseItemObj.SetActive(false);
        _arrGoRuneAdd[uPart - 1].SetActive(true);
    }

    public void ShowAddProperty(string sItemName)
    {
        // Replaces the queue with this item's property texts. A timer starts only when m_uLabelNum
        // is zero, so a call made while labels are still showing reuses the running timer.
        m_lstAddProperty = I_Unity2Dll.GetEquipProperty(sItemName, m_sHeroRealName);
        if (m_lstAddProperty != null && m_lstAddProperty.Count != 0)
        {
            if (m_uLabelNum == 0 && m_lstAddProperty.Count != 0)
            {
                InvokeRepeating("InvokeShowProperty", 0.2f, 0.4f);
            }
            m_uLabelNum = m_lstAddProperty.Count;
        }
    }

    public void ShowOrHideModel(bool bIsShow = true)
    {
        if (bIsShow)
        {
            m_bNeedShowHeroModel = true;
        }
        m_bShowModel = bIsShow;

        // For a hero not yet cached, the model parent is fetched from SCR_CreateModel and the
        // shared effect object is created or reparented; both are cached, and later calls just
        // toggle that pair.
        if (m_sHero != m_sHeroRealName)
        {
            GameObject goModelParnet = SCR_CreateModel.f_instance.GetModelParent(m_sHeroRealName);
            goModelParnet.SetActive(bIsShow);
            if(m_showModelFx == null)
            {
                m_showModelFx = CSPrefabMgr.CreateGameObject("Zhanshi");
            }
            m_showModelFx.transform.parent = transform;
            m_showModelFx.transform.localPosition = Vector3.zero;
            m_showModelFx.transform.localScale = Vector3.one;
            m_showModelFx.SetActive(bIsShow);
            m_goHeroModel = goModelParnet;
            m_goHeroFx = m_showModelFx;
            m_sHero = m_sHeroRealName;
        }
        else
        {
            m_goHeroModel.SetActive(bIsShow);
            m_goHeroFx.SetActive(bIsShow);
        }
    }

    private void InvokeShowProperty()
    {
        // Each tick loads the label prefab, and CallBackHeroProperty takes one queued text.
        SCR_ResourcesLoad.ResourcesLoad(CallBackHeroProperty, "Prefabs/Gui/Hero/PRE_HeroProperty", typeof(GameObject));
    }

    private void CallBackHeroProperty(UnityEngine.Object Obj)
    {
        // An empty queue stops the repeating timer without creating a label.
        if (m_lstAddProperty == null || m_lstAddProperty.Count == 0)
        {
            CancelInvoke("InvokeShowProperty");
            return;
        }
        GameObject goValue = Object.Instantiate(Obj) as GameObject;
        // The label floats 60 units above slot m_uEquipIndex, takes the first queued text and is
        // destroyed after 1 second.
        goValue.transform.parent = _equip[m_uEquipIndex - 1].transform;
        goValue.transform.localPosition = Vector3.up * 60f;
        goValue.transform.localScale = Vector3.one;
        goValue.GetComponent<TweenAlpha>().duration = 2.5f;
        goValue.GetComponent<UILabel>().text = m_lstAddProperty[0];
        // The label is hidden while the advance-success window is active, keeps its prefab state
        // when that window exists but is inactive, and is shown when that window does not exist.
        if (SCR_HeroAdvanceSucceed.f_instance != null)
        {
            if (SCR_HeroAdvanceSucceed.f_instance.gameObject.activeSelf)
            {
                goValue.SetActive(false);
            }
        }
        else
        {
            goValue.SetActive(true);
        }
        Destroy(goValue, 1.0f);

        // Taking the last entry stops the timer, and the counter is decremented so it matches the
        // queue length.
        if (m_lstAddProperty.Count <= 1)
        {
            CancelInvoke("InvokeShowProperty");
        }
        m_lstAddProperty.RemoveAt(0);
        m_uLabelNum--;
    }

    private void ShowAdvanceProperty(Dictionary<string, string> dicChangePro)
    {
        _scrHeroAdvanceSucceed.InitData(dicChangePro);
        foreach (var item in dicChangePro)
        {
            // Only the first comma-separated field is parsed and printed with one decimal, so a
            // value of 12.345 produces Key + 12.3; the list must already exist, which Start
            // ensures.
            string[] str = item.Value.Split(',');
            string sPropertyAdd = item.Key + " + " + float.Parse(str[0]).ToString("#0.0");
            m_lstAddProperty.Add(sPropertyAdd);
        }
        if (m_lstAddProperty != null && m_lstAddProperty.Count != 0)
        {
            // Uses a 0.2 second interval, faster than the 0.4 used by ShowAddProperty.
            if (m_uLabelNum == 0)
            {
                InvokeRepeating("InvokeShowProperty", 0.2f, 0.2f);
            }
            m_uLabelNum = m_lstAddProperty.Count;
        }
        else
        {
            Debug.Log("进阶增加属性个数为0");
        }
    }

    public void PlayEquipParticle(int uIndex)
    {
        // The particle object is placed at the one-based slot uIndex and destroyed after its start
        // lifetime.
        SCR_ResourcesLoad.ResourcesLoadCallback Callback = delegate(Object Obj)
        {
            GameObject goValue = Object.Instantiate(Obj) as GameObject;
            Destroy(goValue, goValue.GetComponent<ParticleSystem>().startLifetime);
            goValue.transform.parent = _equip[uIndex - 1].transform;
            goValue.transform.localPosition = Vector3.zero;
            goValue.transform.localScale = Vector3.one;
        };
        SCR_ResourcesLoad.ResourcesLoad(Callback, "Prefabs/Effect/UI_Effect/PRE_ZBpick", typeof(GameObject));
    }

    private Color GetColor(string sColor)
    {
        // Maps the colour names from CSStageCfg to label colours; any other name gets dark grey.
        switch (sColor)
        {
            case "白":
                return Color.white;
            case "绿":
                return new Color(0f, 1, 0.15f, 1);
            case "蓝":
                return new Color(0.376f, 0.729f, 0.78f, 1);
            case "紫":
                return new Color(0.675f, 0.075f, 0.675f, 1);
            case "橙":
                return new Color(0.984f, 0.224f, 0, 1);
            case "红":
                return Color.red;
            default:
                return new Color(0.122f, 0.122f, 0.122f, 1);
        }
    }

    private void SetHeroIndex()
    {
        // Has no break, so if the name appears more than once the last index is kept.
        for (int i = 0; i < m_lstSunmmonHeroList.Count; i++)
        {
            if (m_lstSunmmonHeroList[i] == m_sHeroRealName)
            {
                m_uCurHeroIndex = i;
            }
        }
    }

    /// <summary>
    /// Moves to the next hero in the summon list, wrapping from the last to the first, and stops at
    /// the first match.
    /// </summary>
    private void NextHeroDetail()
    {
        for (int i = 0; i < m_lstSunmmonHeroList.Count; i++)
        {
            if (m_lstSunmmonHeroList[i] == m_sHeroRealName)
            {
                if (i == m_lstSunmmonHeroList.Count - 1)
                {
                    m_sHeroRealName = m_lstSunmmonHeroList[0];
                    m_uCurHeroIndex = 0;
                    break;
                }
                else
                {
                    m_sHeroRealName = m_lstSunmmonHeroList[i + 1];
                    m_uCurHeroIndex = i + 1;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Moves to the previous hero in the summon list, wrapping from the first to the last, and
    /// stops at the first match.
    /// </summary>
    private void PreHeroDetail()
    {
        for (int i = 0; i < m_lstSunmmonHeroList.Count; i++)
        {
            if (m_lstSunmmonHeroList[i] == m_sHeroRealName)
            {
                if (i == 0)
                {
                    m_sHeroRealName = m_lstSunmmonHeroList[m_lstSunmmonHeroList.Count - 1];
                    m_uCurHeroIndex = m_lstSunmmonHeroList.Count - 1;
                    break;
                }
                else
                {
                    m_sHeroRealName = m_lstSunmmonHeroList[i - 1];
                    m_uCurHeroIndex = i - 1;
                    break;
                }
            }
        }
    }

    public void SetValuesToAdvancedWnd()
    {
        // The advanced window gets the hero name and a back-reference to this manager before Init
        // runs.
        _scrAdvancedWnd.f_sHeroName = m_sHeroRealName;
        _scrAdvancedWnd.f_scrheromainMgr = this;
        _scrAdvancedWnd.Init();
    }

    private void OnDestroy()
    {
        //注销事件
        SCR_Dll2Unity.SetHeroMainDataEvent -= SetHeroMainData;
        SCR_Dll2Unity.ShowAdvancePropertyEvent -= ShowAdvanceProperty;
        SCR_Dll2Unity.CreateEquipeWireFrameEvent -= CreateEquipeWireFrame;
        SCR_Dll2Unity.CreateCloseHeroMainWireFrameEvent -= CreateCloseHeroMainWireFrame;
        SCR_Dll2Unity.CreateAdvanceWireFrameEvent -= CreateAdvanceWireFrame;
        SCR_Dll2Unity.SetHeroMainRuneDataEvent -= SetHeroMainRuneData;
        m_showModelFx = null;
    }
}
