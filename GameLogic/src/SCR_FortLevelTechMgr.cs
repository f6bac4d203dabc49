/*
 * Runs the fort level and tech panel. It shows the main fort child and hides the others, drives
 * the upgrade cooldown sprite, and stacks progress bars in a grid. Each bar made by
 * CreateBarAddToGrid or CreateBarAddToGridNext gets a reference back to this manager and calls
 * DestoryBar when its animation ends. While m_bIsUpgradeing is set, Update fills the cooldown
 * sprite and then reports FortUpgradeFinish. UpGradeLevelFinish, reached through
 * AutoUpgradeLevelFinish, clears the flags, refreshes the arms buttons and empties the sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic;
using GameLogic.ConcretEntity.Building.Fort;

public class SCR_FortLevelTechMgr : MonoBehaviour
{

    public UIGrid _progressGrid;
    public GameObject _notClickSprite;
    public UILabel _upgradeConsume;
    public UISprite _cdSprite;
    public UISprite _LittleMagic;
    public UISprite _FortButtonbase;
    public GameObject _unlockObj;
    public UIButton _lockUIButton;
    /// <summary>
    /// Holds the first instance to run Awake. A later instance logs an error and leaves this field
    /// as it is, but it still subscribes to OnDieEvent.
    /// </summary>
    public static SCR_FortLevelTechMgr ms_instance;
    public GameObject _goFortControlDisabled;


    private Dictionary<int, GameObject> m_dicFortLevelItem;
    /// <summary>
    /// Created in Start. f_dicStudiedTech returns this same dictionary, so callers that change it
    /// change the manager's state.
    /// </summary>
    private Dictionary<string, int> m_dicStudiedTech;

    private List<SCR_FortTechItem> m_lstFortTechItem;
    private int m_uCurMP;
    private float m_fHeight;
    private float m_fWidth;
    private float m_fUpgradSpeed;
    private SCR_ArmsBtnMgr m_csArmsBtnMgr;
    /// <summary>
    /// Filled in Start from the first six children, in child order.
    /// </summary>
    private GameObject[] m_goFortIndex;
    private bool m_bIsUpgradeing;

    void Awake()
    {

        SCR_Dll2Unity.OnDieEvent += OnDie;

        if (ms_instance == null)
        {
            ms_instance = this;
        }
        else
        {
            Debug.LogError("已存在SCR_FortLevelTechMgr");
        }
    }

    void Start()
    {
        m_goFortIndex = new GameObject[6];

        gameObject.SetActive(true);
        UISprite fortLevelSp = gameObject.GetComponent<UISprite>();
        fortLevelSp.spriteName = "透明贴图";

        // 默认主基地激活，分基地失活
        for (int i = 0; i < 6; i++)
        {
            // The object needs at least six children, or GetChild fails. Index 4 is the main fort
            // and stays active, and every other index is hidden.
            m_goFortIndex[i] = gameObject.transform.GetChild(i).gameObject;
            if (i != 4)
            {
                m_goFortIndex[i].SetActive(false);
            }

            if (i == 4)
            {
                m_goFortIndex[i].SetActive(true);
            }
        }

        m_bIsFort = false;

        m_dicFortLevelItem = new Dictionary<int, GameObject>();
        m_dicStudiedTech = new Dictionary<string, int>();

        m_lstFortTechItem = new List<SCR_FortTechItem>();

        Vector4 tempVec4 = GetComponent<UISprite>().drawingDimensions;
        // drawingDimensions holds left, bottom, right and top. For example, (-100, -50, 100, 50)
        // gives a width of 200 and a height of 100.
        m_fHeight = tempVec4.w - tempVec4.y;
        m_fWidth = tempVec4.z - tempVec4.x;

        Dictionary<string, string> techContainer = SCR_AccountDataMgr.f_dicUserFinalOwn;
        GameObject goArmsMgr = GameObject.FindGameObjectWithTag("ArmsBtnMgr");
        // Start needs a scene object tagged ArmsBtnMgr that carries SCR_ArmsBtnMgr, because
        // UpGradeLevelFinish later calls RefreshArms on it.
        m_csArmsBtnMgr = goArmsMgr.GetComponent<SCR_ArmsBtnMgr>();

        // Assigning with = replaces any click delegate already on the listener instead of adding
        // to it.
        UIEventListener.Get(_lockUIButton.gameObject).onClick = OnClickLock;
    }

    public void limitPopulation(float CurPopDex)
    {
    }

    public void ShowFortSprite()
    {
        // Hides the blocking sprite that OnDie shows, which makes the fort clickable again.
        _notClickSprite.SetActive(false);
    }

    private void OnDie()
    {
        _notClickSprite.SetActive(true);
    }


    void Update()
    {
        // 基地升级
        if (m_bIsUpgradeing)
        {
            if (_cdSprite.fillAmount < 1.0f)
            {
                // The fill rises by m_fUpgradSpeed per second, so a speed of 0.1 takes ten seconds
                // to fill from empty.
                _cdSprite.fillAmount += m_fUpgradSpeed * Time.deltaTime;
            }
            else
            {
                if (!m_bIsAutoUpgrade)
                {
                    // Once the sprite is full, this call repeats every frame until
                    // UpGradeLevelFinish clears m_bIsUpgradeing.
                    I_Unity2Dll.FortUpgradeFinish();
                }
            }
        }
    }

    private void OnClickLock(GameObject go)
    {
        SCR_GuideMgr.DestroyGuideMark();

        // Marks the fort-upgrade guide step done only if it isn't already finished.
        if (!I_Unity2Dll.CheckFinished("基地升级"))
        {
            SCR_GuideMgr.FinishedGuide("基地升级");
        }

        if (m_bIsGuide)
        {
            // In guide mode, clicking the lock sets the time scale back to 1.
            SCR_GameMain.SetTimeScale(1.0f);
        }
    }

    private void UpGradeLevelFinish()
    {
        m_bIsUpgradeing = false;
        m_bIsAutoUpgrade = false;
        m_csArmsBtnMgr.RefreshArms();

        // Emptying the sprite lets the next upgrade's fill start from zero.
        _cdSprite.fillAmount = 0.0f;
    }

    public void CreateBarAddToGridNext(string sSpriteName, float fSpeed, string sLabelText)
    {
        // The grid is laid out before the new bar is added, and repositionNow asks for another
        // layout that includes it.
        _progressGrid.Reposition();

        GameObject goBar = I_Unity2Dll.CreateGameObject("ProgressBar");
        goBar.transform.parent = _progressGrid.transform;
        // Unlike CreateBarAddToGrid, this also moves the whole grid to y = -145 each time a bar is
        // added.
        _progressGrid.transform.localPosition = new Vector3(0.0f, -145f, 0.0f);
        goBar.transform.localPosition = Vector3.zero;
        goBar.transform.localScale = Vector3.one;

        _progressGrid.repositionNow = true;

        SCR_ProgressBar csBar = goBar.GetComponent<SCR_ProgressBar>();
        csBar.f_sIconName = sSpriteName;
        csBar.f_fSpeed = fSpeed;
        csBar.f_csFortLevelTechMgr = transform.GetComponent<SCR_FortLevelTechMgr>();
        // The icon name, speed and manager must be set before Init, which applies the icon and
        // starts the fill timer. The label text is set afterwards, which works because it is read
        // only when the fill completes.
        csBar.Init();
        csBar.f_sLabelText = sLabelText;
    }

    public void CreateBarAddToGrid(string sSpriteName, float fSpeed, string sLabelText)
    {
        _progressGrid.Reposition();

        GameObject goBar = I_Unity2Dll.CreateGameObject("ProgressBar");
        goBar.transform.parent = _progressGrid.transform;
        goBar.transform.localPosition = Vector3.zero;
        goBar.transform.localScale = Vector3.one;

        _progressGrid.repositionNow = true;

        SCR_ProgressBar csBar = goBar.GetComponent<SCR_ProgressBar>();
        csBar.f_sIconName = sSpriteName;
        csBar.f_fSpeed = fSpeed;
        csBar.f_csFortLevelTechMgr = transform.GetComponent<SCR_FortLevelTechMgr>();
        csBar.Init();
        csBar.f_sLabelText = sLabelText;
    }

    public void DestoryBar(GameObject obj)
    {
        // 销毁进度条
        GameObject.Destroy(obj);
        // Destroy takes effect later in the frame, so this immediate layout may still count the
        // bar; repositionNow asks for another pass after it is gone.
        _progressGrid.Reposition();
        _progressGrid.repositionNow = true;
    }

    public void Gradual(bool m_bShowOrHide, UISprite sprite)
    {
    }


    public void AutoUpgradeLevel()
    {

    }

    public void AutoUpgradeLevelFinish()
    {
        UpGradeLevelFinish();
    }

    public Dictionary<string, int> f_dicStudiedTech
    {
        get { return m_dicStudiedTech; }
    }

    public int f_uCurMP
    {
        get { return m_uCurMP; }
        set { m_uCurMP = value; }
    }

    public float f_fHeight
    {
        get { return m_fHeight; }
    }

    public float f_fWidth
    {
        get { return m_fWidth; }
    }

    public SCR_ArmsBtnMgr f_csArmsBtnMgr
    {
        get { return m_csArmsBtnMgr; }
    }

    /// <summary>
    /// When set, a click on the lock sets the time scale back to 1.
    /// </summary>
    public bool m_bIsGuide;
    private bool m_bIsAutoUpgrade;
    private bool m_bIsFort;

    public bool f_bIsFort
    {
        get { return m_bIsFort; }
    }

    void OnDestroy()
    {
        // The static event outlives this object, so the handler must be removed here.
        SCR_Dll2Unity.OnDieEvent -= OnDie;
    }
}
