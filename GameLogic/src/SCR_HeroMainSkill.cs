/*
 * Drives a hero skill panel with four slots, each with an upgrade button, a gold cost, an upgrade
 * marker, a lock button that opens a random-skill window, and a press-and-hold description tip.
 * Awake caches components, binds the click handlers and subscribes SetHeroSkillData to
 * SCR_Dll2Unity.SetHeroSkillDataEvent. That handler stores the hero's per-slot names, levels,
 * costs and unlock states, which the click handlers and SetGoCodeRed then read. Skill points
 * regenerate over time: InitSkillPointNum sets the count, cap, interval and elapsed time; Update
 * adds one point per interval while m_bConSkill is true; SkillLabel redraws the counter and
 * decides whether regeneration continues. An upgrade click spends a point locally, sends the
 * server request and asks for a fresh point count a second later, and UpgradeSkillEnd plays the
 * result animations.
 */
using System.Collections.Generic;
using UnityEngine;

using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Common;
using GameLogic.Item;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.Scene.Mainline;
using GameLogic.Item.Hero;
using GameLogic.Config.HeroSkillRandom;

/// <summary>
/// Single panel instance: Awake publishes it through ms_instance / f_instance, and OnDestroy clears
/// it.
/// </summary>
public class SCR_HeroMainSkill : MonoBehaviour
{
  
    /// <summary>
    /// Written only in Awake and OnDestroy, so it is null before the panel wakes and after it is
    /// destroyed.
    /// </summary>
    public static SCR_HeroMainSkill ms_instance;
    /// <summary>
    /// Holds the UILabel that shows the remaining skill points; Awake hides it, and SkillConNow
    /// shows it after InitSkillPointNum.
    /// </summary>
    public GameObject _goSkillConl;
    //升级按钮Base
    public GameObject[] _arrGoSkillBase;
    public UISprite[] _arrSkillImg;
    public UISprite[] _arrskillmoneyPic;
    //技能名称Base
    public GameObject[] _arrgoSkillName;
    //技能按钮Base
    public GameObject[] _arrgoBattonBase;
    /// <summary>
    /// Shown for a slot whose unlock state is false, and hidden once the slot opens.
    /// </summary>
    public GameObject[] _arrGoMask;
    public GameObject[] _arrGoUpgrade;
    //升级的红色标记
    public GameObject[] _arrGoRandomSkillRedCode;
    //金钱数显示
    public UILabel[] _arrLabelMoney;
    /// <summary>
    /// Displays each slot's current skill level as plain text.
    /// </summary>
    public UILabel[] _arrSkillIndexContent;
    //区分颜色品质
    public UISprite[] _arrSkillQuality;
    public GameObject[] _skillObj;
    public GameObject[] _arrgoskillDescription;
    public GameObject[] _arrgoSkillResearch;
    public GameObject[] _arrSkillLevel;
    public GameObject[] _arrgoGoldTips;
    /// <summary>
    /// Upgrade-available marker; SetGoCodeRed keeps its sprite fillAmount at 1 when active and 0
    /// when inactive.
    /// </summary>
    public GameObject[] _arrgoCodeRed;
    //武将解锁技能
    public GameObject[] _arrLockHeroSkill;
    public GameObject[] _arrgoSkillMask;
    /// <summary>
    /// Blocking overlay that is active only while the upgrade guide step is pending.
    /// </summary>
    public GameObject _goButtonBase;


    /// <summary>
    /// Sprite names for the upgrade button: index 0 is normal, 1 is pressed and 2 is greyed out at
    /// the level cap.
    /// </summary>
    private string[] m_arrSkillUpgrade = new string[] {"技能按钮","技能按钮_按下","技能按钮_灰"};
    /// <summary>
    /// Maps each upgrade button to its slot; its Count also bounds the slot loops in OnBtnPress and
    /// SetGoCodeRed.
    /// </summary>
    private Dictionary<GameObject, int> m_dicSkillIndex = new Dictionary<GameObject,int>();

    //技能显示
    private UILabel m_SkillConlabel;

    private UILabel[] m_arrSkillNamelabel;
    private UISprite[] m_arrSpriteUp;
    private UISprite[] m_arrSpriteLockHeroSkill;
    private BoxCollider[] m_arrBoxSkillUpgrade;
    /// <summary>
    /// SetHeroSkillData replaces this and the next two arrays with the caller's arrays. An empty
    /// identifier name means the slot holds no skill.
    /// </summary>
    private string[] m_arrSkillName;
    private string[] m_arrSkillIdentifierName;
    private string[] m_arrSkillQualityName;
    /// <summary>
    /// Levels read from CSHeroSkillData when hero data arrives; they are compared with the hero
    /// level and the skill cap.
    /// </summary>
    private int[] m_arrSkillLevel;
    /// <summary>
    /// Gold cost for each slot's next upgrade, looked up by current level and 1-based slot number.
    /// </summary>
    private int[] m_arrMoney;
    private string m_sShowHeroName;
    
    /// <summary>
    /// Float point count that is compared with the int cap. InitSkillPointNum, SetHeroSkillData and
    /// each upgrade click overwrite the starting 5.
    /// </summary>
    private float m_uSkillPointNum = 5;

    /// <summary>
    /// Countdown text in mm:ss until the next point arrives.
    /// </summary>
    private string m_sShowTime;

    private Transform m_transUIRoot;
    
    /// <summary>
    /// Index into _skillObj that PlayAni animates; it is set from outside through f_uCurStage.
    /// </summary>
    private int m_uCurStage;             //当前穿越关卡
    
    /// <summary>
    /// Stage passed to the last GetSKillFlyEndPos call.
    /// </summary>
    private int m_uAdvanceStage;             //当前穿越关卡
    
    /// <summary>
    /// Slot picked by GetSKillFlyEndPos; AdvanceSkillAni and SkillAniReverse animate this slot, so
    /// GetSKillFlyEndPos has to run first.
    /// </summary>
    private int m_uCurSkillIndex;        //当前被召唤技能Index
    
    /// <summary>
    /// Slot of the lock button clicked most recently; it keeps its old value when the clicked
    /// object matches no slot.
    /// </summary>
    private int m_uGetCurSkillIndex;

    /// <summary>
    /// Diamond price of the next point purchase. ShowBuySkillPointWnd sets it and DoSkillPointBuy
    /// checks it.
    /// </summary>
    private int m_uNeedTicket;

    //CoolTime  到 0时开始进行倒计时
    private float m_fCountIndex;

    /// <summary>
    /// Seconds elapsed toward the next point, compared with m_fNumTime, the full regeneration
    /// interval.
    /// </summary>
    private float m_fCurTime;
    private float m_fNumTime;

    //技能点数的上限
    private int m_fSkillPointMax;

    /// <summary>
    /// Point count just after a spend, used to decide whether the regeneration timer restarts.
    /// </summary>
    private float m_fCountSkillPoint;

    //升级伴随gold变化可用
    private bool m_bConSkill;

    /// <summary>
    /// Allows one skill book use from the buy window until outside code sets it back through
    /// f_bCanUsePointBook.
    /// </summary>
    private bool m_bCanUsePointBook;

    /// <summary>
    /// Set when the buy window opens, so a later failed click does not open a second one; outside
    /// code resets it through the property.
    /// </summary>
    private bool m_bCreatBuySkillPointWnd;

    private bool[] m_barrIsPlay;
    
    /// <summary>
    /// Per-slot enabled flags copied from the unlock states. SetGoCodeRed clears them while the
    /// upgrade guide is unfinished, and they stay cleared until the next SetHeroSkillData.
    /// </summary>
    private bool[] m_bCommonOlusCanSet;

    /// <summary>
    /// Reference to the caller's unlock-state array from SetHeroSkillData, not a copy.
    /// </summary>
    private bool[] m_barrSkillState;

    private Animation m_ani;

    /// <summary>
    /// The one live description tip; it is created on press and destroyed on release.
    /// </summary>
    private GameObject m_skillTipObj;

    /// <summary>
    /// Returns the live list itself, so code outside this class sees and can change the same
    /// entries.
    /// </summary>
    public List<GameObject> f_goSkillDetailWndlst
    {
        get { return m_goSkillDetailWndlst; }
    }

    /// <summary>
    /// While it holds any window, CreateSkillRandomLibraryWnd opens no new one.
    /// </summary>
    private List<GameObject> m_goSkillDetailWndlst = new List<GameObject>();

    public static SCR_HeroMainSkill f_instance
    {

        get { return ms_instance; }
    }
    public string[] f_arrSkillIdentifierName
    {
        get 
        {
           return m_arrSkillIdentifierName; 
        }
    }
    public string[] f_arrSkillQualityName
    {
        get
        {
            return m_arrSkillQualityName;
        }
    }
    #region 属性
    public int f_uCurStage
    {
        get { return m_uCurStage; }
        set { m_uCurStage = value; }
    }
    public bool f_bCanUsePointBook
    {
        get { return m_bCanUsePointBook; }
        set { m_bCanUsePointBook = value; }
    }
    public int f_uGetCurSkillIndex
    {
        get { return m_uGetCurSkillIndex; }
    }
    public bool f_bCreatBuySkillPointWnd
    {
        get { return m_bCreatBuySkillPointWnd; }
        set { m_bCreatBuySkillPointWnd = value; }
    }
    #endregion

    /// <summary>
    /// Reads the main-line root singleton, so SCR_MainLineRoot must already exist when this panel
    /// wakes.
    /// </summary>
    private void Awake()
    {

        _goSkillConl.SetActive(false);
        m_bConSkill = false;
        m_bCanUsePointBook = true;

        m_transUIRoot = SCR_MainLineRoot.f_instance.f_transfrom;

        m_arrSkillName = new string[4];
        m_arrSkillIdentifierName = new string[4];
        m_arrSkillQualityName = new string[4];
        m_arrSkillLevel = new int[4];
        m_arrMoney = new int[4];
        m_arrSpriteUp = new UISprite[4];
        m_barrIsPlay = new bool[4];
        m_bCommonOlusCanSet = new bool[4];
        m_arrBoxSkillUpgrade = new BoxCollider[4];
        m_arrSkillNamelabel = new UILabel[4];
        m_arrSpriteLockHeroSkill = new UISprite[4];
        m_barrSkillState = new bool[4];

        m_SkillConlabel = _goSkillConl.GetComponent<UILabel>();

        // Add throws on a duplicate key, so every upgrade button object must be distinct.
        m_dicSkillIndex.Clear();
        for (int i = 0; i < _arrGoUpgrade.Length; i++)
        {
            m_arrSpriteUp[i] = _arrGoUpgrade[i].GetComponent<UISprite>();
            m_arrBoxSkillUpgrade[i] = _arrGoUpgrade[i].GetComponent<BoxCollider>();
            UIEventListener.Get(_arrGoUpgrade[i]).onClick = OnBtnClick;
            UIEventListener.Get(_arrGoUpgrade[i]).onPress = OnBtnPress;

            UIEventListener.Get(_arrgoGoldTips[i]).onClick = OnGoldClick;
            // A zero fill hides each marker's sprite until SetGoCodeRed decides otherwise.
            _arrgoCodeRed[i].GetComponent<UISprite>().fillAmount = 0;
            m_dicSkillIndex.Add(_arrGoUpgrade[i], i);

        }

        //技能简介btn
        for (int i = 0; i < _arrgoskillDescription.Length; i++)
        {
            UIEventListener.Get(_arrgoskillDescription[i]).onPress = OnSkillDesBtn;
        }

        for (int i = 0; i < _arrgoSkillName.Length; i++)
        {
            m_arrSkillNamelabel[i] = _arrgoSkillName[i].GetComponent<UILabel>();
        }
        for (int i = 0; i < _arrLockHeroSkill.Length; i++)
        {
            m_arrSpriteLockHeroSkill[i] = _arrLockHeroSkill[i].GetComponent<UISprite>();
        }
        // Unity calls Awake before Start and OnEnable, so the instance and the event subscription
        // exist before either runs. OnDestroy undoes both.
        ms_instance = this;
        SCR_Dll2Unity.SetHeroSkillDataEvent += SetHeroSkillData;
        // Default regeneration interval from battle config; InitSkillPointNum later replaces it
        // with the main-line manager's value.
        m_fNumTime = CSBattleValueCfg.GetData("技能点回复时间").f_uNum;
    }
    void Start()
    {
        for (int i = 0; i < _arrLockHeroSkill.Length; i++)
        {
            UIEventListener.Get(_arrLockHeroSkill[i]).onClick = CreateSkillRandomLibraryWnd;
        }
    }
    /// <summary>
    /// 技能随机，会有新的技能增加
    /// </summary>
    private void CreateSkillRandomLibraryWnd(GameObject go)
    {
        // Records which slot was clicked before the guard, so m_uGetCurSkillIndex updates even
        // when no window opens.
        for (int i = 0; i < 4; i++)
        {
            if (_arrLockHeroSkill[i] == go)
            {
                m_uGetCurSkillIndex = i;
            }
        }
        if (this.m_goSkillDetailWndlst != null)
        {
            if (this.m_goSkillDetailWndlst.Count >= 1)
            {
                return;
            }
        }
        // Creates the detail window under the hero manager's parent with unit scale and zero
        // offset, then hides the hero model. DoSkillPointCancel is what shows the model again.
        GameObject goSkillResearch = CSPrefabMgr.CreateGameObject("ShowSkillDetailWnd");//进行加载资源,进行加载资源的时候要判断,不然资源会替代
        goSkillResearch.transform.parent = SCR_HeroMainMgr.f_instance._goReceiveSkillResearchParent.transform;
        goSkillResearch.transform.localScale = Vector3.one;
        goSkillResearch.transform.localPosition = Vector3.zero;
        m_goSkillDetailWndlst.Add(goSkillResearch);
        SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
    }
    void OnEnable()
    {
        // Asks the server for the skill point count each time the panel becomes active.
        CSGac2GasShellCall.RetSkillPointNum();
    }
    void SkillConNow()
    {
        _goSkillConl.SetActive(true);
    }

    /// <summary>
    /// The countdown text is rebuilt only when a whole second passes. Example with interval 300: at
    /// 61.2s it shows 238.8 left, giving "03:58". At the frame that crosses 300 the timer resets to
    /// 0, one point is added and the text shows "05:00". SkillLabel then decides whether
    /// regeneration continues.
    /// </summary>
    void Update()
    {
        if (m_bConSkill)
        {

            int lasttime = (int)m_fCurTime;
            m_fCurTime += Time.deltaTime;
            int temp = (int)m_fCurTime;
            if (lasttime != temp)
            {
                int iMin = (int)(((m_fNumTime - m_fCurTime)) / 60f);
                int iSec = (int)(((m_fNumTime - m_fCurTime)) % 60f);
                m_sShowTime = iMin.ToString("00") + ":" + iSec.ToString("00");
                if (m_fCurTime >= m_fNumTime)
                {
                    m_fCurTime = 0;
                    m_uSkillPointNum++;
                    iMin = (int)(((m_fNumTime - m_fCurTime)) / 60f);
                    iSec = (int)(((m_fNumTime - m_fCurTime)) % 60f);
                    m_sShowTime = iMin.ToString("00") + ":" + iSec.ToString("00");
                }
                SkillLabel();
            }
        }
    }

    /// <summary>
    /// Updates the label and m_bConSkill from the point count: at or above the cap it shows MAX and
    /// stops regenerating; between 0 and the cap it shows green; at 0 it shows red. In both of the
    /// last two cases regeneration runs.
    /// </summary>
    void SkillLabel()
    {
        bool isConNow = m_bConSkill;
        m_SkillConlabel.color = new Color(0, 49 / 255f, 90 / 255f, 255 / 255f);
        if (m_uSkillPointNum >= m_fSkillPointMax)
        {
            m_SkillConlabel.text = "剩余魔法树叶:" + m_uSkillPointNum + "(MAX)";
            m_bConSkill = false;
            m_SkillConlabel.color = Color.green;
        }
        // The non-short-circuit & gives the same result here, because both sides are plain
        // comparisons.
        if (m_uSkillPointNum > 0 & m_uSkillPointNum < m_fSkillPointMax)
        {
            m_SkillConlabel.text = "剩余魔法树叶:" + m_uSkillPointNum;
            m_bConSkill = true;
            m_SkillConlabel.color = Color.green;
        }
        if (m_uSkillPointNum == 0)
        {
            m_SkillConlabel.text = "剩余魔法树叶:" + 0;
            m_SkillConlabel.color = Color.red;
            m_bConSkill = true;
        }
        // When regeneration switches from off to on, the timer restarts so a full interval shows.
        // Example with the cap at 5 and 300s: dropping from MAX starts at "05:00".
        if (isConNow == false && m_bConSkill == true)
        {
            m_fCurTime = 0;
            int iMin = (int)(((m_fNumTime - m_fCurTime)) / 60f);
            int iSec = (int)(((m_fNumTime - m_fCurTime)) % 60f);
            m_sShowTime = iMin.ToString("00") + ":" + iSec.ToString("00");
        }
        SetGoCodeRed();
    }
    /// <summary>
    /// Pressing shows the pressed sprite. Releasing recomputes whether the slot is below the skill
    /// cap for the hero's level, defaulting to level 1 when there is no hero data. At the cap it
    /// greys the button, disables its collider and shows the gold tip. The dictionary lookup throws
    /// for objects that are not upgrade buttons, but only those buttons have this handler.
    /// </summary>
    private void OnBtnPress(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            int iIndex = m_dicSkillIndex[go];
            for (int i = 0; i < m_dicSkillIndex.Count; i++)
            {
                if (i == iIndex)
                {
                    m_arrSpriteUp[i].spriteName = m_arrSkillUpgrade[1];
                }
            }
        }
        else
        {
            int iIndex = m_dicSkillIndex[go];
            for (int i = 0; i < m_dicSkillIndex.Count; i++)
            {
                if (i == iIndex)
                {
                    int uHeroLevel = CSHeroData.GetHeroData(m_sShowHeroName) != null ? CSHeroData.GetHeroData(m_sShowHeroName).f_uCurHeroLevel : 1;
                    int uSkillMaxLevel = CSHeroSkillData.RetSkillMaxLevel(uHeroLevel, i + 1);
                    bool bIsUpLevel = m_arrSkillLevel[i] < uSkillMaxLevel;
                    m_arrSpriteUp[i].spriteName = bIsUpLevel ? m_arrSkillUpgrade[0] : m_arrSkillUpgrade[2];
                    _arrgoGoldTips[i].SetActive(!bIsUpLevel);
                    m_arrBoxSkillUpgrade[i].enabled = bIsUpLevel;
                }
            }
        }
    }
    /// <summary>
    /// A slot's marker shows only when its level is below both the skill cap and the hero level,
    /// the slot is enabled, at least one point remains and the slot has a skill.
    /// </summary>
    private void SetGoCodeRed()
    {
        for (int i = 0; i < m_dicSkillIndex.Count; i++)
        {
            _arrgoCodeRed[i].SetActive(false);
            int uHeroLevel = CSHeroData.GetHeroData(m_sShowHeroName) == null ? 1 : CSHeroData.GetHeroData(m_sShowHeroName).f_uCurHeroLevel;
            int uSkillMaxLevel = CSHeroSkillData.RetSkillMaxLevel(uHeroLevel, i + 1);
            // During the unfinished upgrade guide the slot flags are cleared, so no marker can
            // appear while the guide runs.
            if (SCR_GuideMgr.m_bGuideState && I_Unity2Dll.CheckFinished("英雄技能升级") == false)  //卡红圈的逻辑
            {
                m_bCommonOlusCanSet[i] = false;
            }
            if (m_arrSkillLevel[i] < uSkillMaxLevel && m_arrSkillLevel[i] < uHeroLevel && m_bCommonOlusCanSet[i] && m_uSkillPointNum > 0 && m_arrSkillIdentifierName[i] != "")
            {
                _arrgoCodeRed[i].SetActive(true);
            }
            _arrgoCodeRed[i].GetComponent<UISprite>().fillAmount = _arrgoCodeRed[i].activeSelf ? 1 : 0;
            // By operator precedence this reads (count < 2 && enabled) ? i != 0 : false, so slot 0
            // never shows the research marker.
            _arrGoRandomSkillRedCode[i].SetActive(CSHeroSkillData.ms_SkillResearchCount < 2 && m_bCommonOlusCanSet[i] ? i != 0 : false);
        }
    }
    /// <summary>
    /// 重置升级标识
    /// </summary>
    public void ResetRedCode()
    {
        for (int i = 0; i < _arrgoCodeRed.Length; i++)
        {
            _arrgoCodeRed[i].GetComponent<UISprite>().fillAmount = 0;
        }
    }
    /// <summary>
    /// 按钮按下弹出提示框
    /// </summary>
    private void OnSkillDesBtn(GameObject go ,bool isPressed)
    {
        for (int i = 0; i < _arrgoskillDescription.Length; i++)
        {
            if (go == _arrgoskillDescription[i])
            {
                if (isPressed)
                {
                        if(m_skillTipObj == null)
                        {
                            m_skillTipObj = CSPrefabMgr.CreateGameObject("HeroSkillTip");//进行加载资源,进行加载资源的时候要判断,不然资源会替代 
                        }
                        m_skillTipObj.transform.parent = _arrgoBattonBase[i].transform;
                        m_skillTipObj.transform.localScale = Vector3.one;
                        m_skillTipObj.transform.localPosition = Vector3.one;
                        SCR_HeroSkillTip skilltip = m_skillTipObj.GetComponent<SCR_HeroSkillTip>();
                        skilltip.Init(m_arrSkillName[i], i, m_sShowHeroName);
                }
            }
            if (!isPressed)
            {
                I_Unity2Dll.PlaySound("点击界面正确响应");
                if (m_skillTipObj != null)
                {
                        GameObject.Destroy(m_skillTipObj);
                        m_skillTipObj = null;
                }
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke a second after an upgrade, so the point count is fetched again
    /// from the server.
    /// </summary>
    void SkillPointGet()
    {
         CSGac2GasShellCall.RetSkillPointNum();
    }
    /// <summary>
    /// If the current guide step is the skill upgrade, clicking completes it first. Then, for the
    /// matching slot, the upgrade needs enough gold for m_arrMoney and at least one point.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        if (SCR_GuideMgr.m_sCurGuide == "英雄技能升级")
        {
            SCR_GuideMgr.DestroyGuideMark();
            SCR_GuideMgr.CanFinishGuide();
            SCR_GuideMgr.FinishedGuide();
            SCR_TournamentShiftBtn.ms_instace.CheckGuideofElitebtn();//技能升级没有完成不生成精英按钮
        }
        for (int i = 0; i < _arrGoUpgrade.Length; i++)
        {
            if (go == _arrGoUpgrade[i])
            {
                int iUserGoldNow = CSInitIntegral.f_uGoldCoin;
                if (iUserGoldNow >= m_arrMoney[i] && m_uSkillPointNum > 0)
                {
                    I_Unity2Dll.PlaySound("兵种技能升级");
                    //扣除技能点数
                    m_uSkillPointNum -= 1;
                    CSHeroMainSkillData.m_uSkillPointNum = (int)m_uSkillPointNum;

                    //延迟1秒之后发送查询数据
                    Invoke("SkillPointGet", 1f);
                    m_fCountSkillPoint = m_uSkillPointNum;//技能点数的回复时间
                    if (m_fCountSkillPoint < m_fSkillPointMax)
                    {
                        m_bConSkill = true;
                    }
                    else
                    {
                        m_bConSkill = false;
                    }
                    // When the count has just dropped from the cap, regeneration was already on,
                    // so SkillLabel will not restart the timer; it is restarted here. Example: cap
                    // 5, count 5 → 4, timer reset to 0.
                    if (m_fCountSkillPoint == m_fSkillPointMax - 1)
                    {
                        m_fCurTime = 0;
                    }
                    SkillLabel();

                    //调用服务器技能升级协议
                    CSGac2GasShellCall.UpgradeHeroSkillLevel(m_sShowHeroName, m_arrSkillName[i], m_arrSkillIdentifierName[i], m_arrSkillQualityName[i], i + 1);
                    string sDiscription = "";
                    CSHeroFightSkillCfg herosilldata = CSHeroFightSkillCfg.GetData(m_arrSkillName[i]);
                    sDiscription = herosilldata != null ? herosilldata.f_sSkillUpgradeDescription : "";        //技能升级前
                    float rate = herosilldata != null ? herosilldata.f_uSkillProb : 0;
                    // The preview uses the level after the upgrade, read before the server
                    // replies. Example: level 3 gives a preview for level 4.
                    int uSkillLevelnIndex = CSHeroSkillData.GetSkillLevel(m_arrSkillName[i]) + 1;       //技能升级后
                    CSHeroFightSkillLevelPropertyCfg feaSkillLevelcfg = CSHeroFightSkillLevelPropertyCfg.GetData(uSkillLevelnIndex);
                    string sSkillDescription = "";
                    // Slot 0: if the unit's f_fSkillWay is not 1 it shows an attack bonus,
                    // otherwise damage plus success chance. The hero "木桶" instead shows recovery
                    // per second as base + (level − 1) × ratio, for example 10 + (3 − 1) × 2 = 14.
                    if (i == 0)
                    {
                        float hurt = CSSoldierCfg.GetData(m_sShowHeroName).f_fSkillWay;
                        if (hurt != 1)
                        {
                            float ExtraAtk = CSHeroSkillDetailContent.GetCurOneSkillLevelExtraAtk(uSkillLevelnIndex, m_sShowHeroName);
                            sSkillDescription = "当前技能效果攻击加成为" + ExtraAtk.ToString("#0.0");
                        }
                        else
                        {
                            float skillantage = CSHeroSkillDetailContent.GetCurOneSkillLevelSkillDamage(uSkillLevelnIndex, m_arrSkillName[i], m_sShowHeroName);
                            sSkillDescription = "当前技能伤害:" + skillantage.ToString("#0.0") + CSHeroSkillDetailContent.SkillSuccProb(m_sShowHeroName, m_arrSkillName[i], uSkillLevelnIndex);
                        }
                        if (m_sShowHeroName == "木桶")
                        {
                            float fBase = CSSkillValueCfg.GetData("木桶恢复基数").f_fNum;
                            float fRatio = CSSkillValueCfg.GetData("木桶恢复系数").f_fNum;
                            float fTriggerPercent = CSSkillValueCfg.GetData("木桶恢复触发百分比").f_fNum;
                            float fRecoverTime = CSSkillValueCfg.GetData("木桶恢复时间").f_fNum;
                            float dicValue = fBase + (float)(CSHeroSkillProperty.f_dicHeroSkillProperty[m_sShowHeroName][1].f_uSkillLevel - 1) * fRatio;
                            sSkillDescription = ("木桶每秒恢复血量为：") + dicValue.ToString();
                        }
                    }
                    else
                    {
                        // Slot 1 of the hero "英雄" shows the configured upgrade description. Other
                        // heroes and slots 2 and 3 show the random-skill property text, and a
                        // skill with no name shows empty text.
                        string sName = herosilldata.f_sSkillName;
                        if (sName != "")
                        {
                            if (i == 1)
                            {
                                if (m_sShowHeroName != "英雄")
                                {
                                    CSHeroSkillRandomLibraryCfg cfg = CSHeroSkillRandomLibraryCfg.GetData(sName);
                                }
                                sSkillDescription = m_sShowHeroName == "英雄" ? sDiscription : ("当前效果" + CSHeroSkillDetailContent.RandomSkillPropertyDetailContent(m_sShowHeroName, m_arrSkillName[i], uSkillLevelnIndex));
                            }
                            else
                            {
                                CSHeroSkillRandomLibraryCfg cfg = CSHeroSkillRandomLibraryCfg.GetData(sName);
                                sSkillDescription = "当前效果:" + CSHeroSkillDetailContent.RandomSkillPropertyDetailContent(m_sShowHeroName, m_arrSkillName[i], uSkillLevelnIndex);
                            }
                        }
                    }
                    CSShowWaveLabel.ShowWaveLabel(sSkillDescription, Vector3.zero, false, 1f);
                }
                else
                {
                    // A gold shortage is reported ahead of a point shortage. Running out of points
                    // opens the buy window only while m_bCreatBuySkillPointWnd is still false.
                    I_Unity2Dll.PlaySound("点击界面错误反馈");
                    if (iUserGoldNow < m_arrMoney[i])
                    {
                        SCR_TipsLabel.CreateTipsWnd("金币");
                    }
                    else if (m_uSkillPointNum == 0) //技能点不足的时候提示。
                    {
                        CSShowWaveLabel.ShowWaveLabel("技能点数不足", Vector3.zero, false, 1f);
                        if (!m_bCreatBuySkillPointWnd)
                        {
                            ShowBuySkillPointWnd();
                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// 设置花费的金币数量的颜色显示
    /// </summary>
    /// <param name="GoldCount"></param>
    public void SetGoldState(int GoldCount)
    {
        for (int i = 0; i < m_arrSkillName.Length; i++)
        {
            int skillLevel = CSHeroSkillData.GetSkillLevel(m_arrSkillName[i]);
            int SkillMoney = CSUpgradeHeroSkillMoneyCfg.GetMoney(skillLevel, i + 1);
            _arrLabelMoney[i].color = GoldCount >= SkillMoney ? Color.yellow : Color.red;
        }
    }

    /// <summary>
    /// The purchase tier is the purchases made so far + 1, capped at the config limit. Example with
    /// a limit of 10: 3 purchases give tier 4 and 12 purchases give tier 10. That tier's diamond
    /// price and point amount go to the shared buy window with four callbacks.
    /// </summary>
    public void ShowBuySkillPointWnd()
    {
        m_bCreatBuySkillPointWnd = true;

        int getTicketNum = CSBagItemData.GetItemCount("技能书");

        int BuySkillPointCountupLimit = CSUserValueCfg.GetData("兑换技能点次数变化上限").f_uNum;
        int userBuySkillPointCount = CSInitIntegral.f_uBuySkillPointCount;
        int skillPointNum = (userBuySkillPointCount + 1) > BuySkillPointCountupLimit ? BuySkillPointCountupLimit : (userBuySkillPointCount + 1);

        CSUserBuySkillPointCfg cfg = CSUserBuySkillPointCfg.GetData(skillPointNum);
        m_uNeedTicket = cfg.f_uTicket;

        SCR_BuyToken.BuyTokenWnd(DoSkillPointBuy, DoSkillPointUse, DoSkillPointGet, DoSkillPointCancel,
               m_uNeedTicket, cfg.f_uSkillPoint, getTicketNum,
               userBuySkillPointCount, CSInitIntegral.f_uBuySkillPointLimit, "技能点");
    }

    /// <summary>
    /// Checks diamonds locally before sending the purchase; the server grants the points.
    /// </summary>
    private void DoSkillPointBuy()
    {
        if (CSInitIntegral.f_uDiamond >= m_uNeedTicket)   //获取
        {
            CSGac2GasShellCall.BuySkillPoint();
        }
        else
        {
            CSShowWaveLabel.ShowWaveLabel("糟糕啊，钻石不足", Vector3.zero, false, 1f);
        }
    }
    /// <summary>
    /// Uses one skill book per window opening and blocks further uses until the flag is reset from
    /// outside.
    /// </summary>
    private void DoSkillPointUse()
    {
        if (m_bCanUsePointBook)
        {
            I_Unity2Dll.UseSkillBookItem("技能书");
            m_bCanUsePointBook = false;
        }
    }
    private void DoSkillPointGet()
    {
        // The [00ff00]…[-] pair is NGUI colour markup that turns the enclosed words green.
        string str = "请从" + "[00ff00]" + "主界面的" + "    " + "采集" + "[-]" + "建筑进入采集玩法获取";

        SCR_TipsWnd.CreateTipsWnd(str, false, "book");
    }
    /// <summary>
    /// Undoes the model hiding from CreateSkillRandomLibraryWnd, but only when the hero manager
    /// exists and wants its model shown.
    /// </summary>
    private void DoSkillPointCancel()
    {
        if (SCR_HeroMainMgr.f_instance)
        {
            if (SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
            {
                SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
            }
        }
    }

    /// <summary>
    /// Bound to the gold tip, which only shows at the level cap, so the click answers with an error
    /// sound and a floating message.
    /// </summary>
    void OnGoldClick(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面错误反馈");
        CSShowWaveLabel.ShowWaveLabel("技能等级不可超过兵种等级", Vector3.zero, false, 1f);
    }

    //获取召唤技能的FlyEndPos
    public Vector3 GetSKillFlyEndPos(int uStage)
    {
        // Stages 1–3 map to slots 0–2; every other value, including 0 and negatives, maps to slot
        // 3. Example: stage 2 gives slot 1 and returns that slot image's world position.
        switch (uStage)
        {
            case 1:
                {
                    m_uCurSkillIndex = 0;
                }
                break;
            case 2:
                {
                    m_uCurSkillIndex = 1;
                }
                break;
            case 3:
                {
                    m_uCurSkillIndex = 2;
                }
                break;
            default:
                {
                    m_uCurSkillIndex = 3;
                }
                break;
        }
        m_uAdvanceStage = uStage;
        
        return _arrSkillImg[m_uCurSkillIndex].gameObject.transform.position;
    }
    
    /// <summary>
    /// Plays the enter clip, then schedules the return clip after the enter clip's length. The slot
    /// object needs an Animation with both clips.
    /// </summary>
    public void AdvanceSkillAni()
    {
       Animation ani = _skillObj[m_uCurSkillIndex].GetComponent<Animation>();
       ani.Play("HeroMainSkill_Enter");
       Invoke("SkillAniReverse", ani["HeroMainSkill_Enter"].clip.length);
    }
    void SkillAniReverse()
    {
        Animation ani = _skillObj[m_uCurSkillIndex].GetComponent<Animation>();
        ani.Play("HeroMainSkill_Return");
      
    }
    /// <summary>
    /// Event handler for new hero data. The arrays are kept by reference, and each must hold at
    /// least four entries because the loop runs over the four name labels.
    /// </summary>
    public void SetHeroSkillData(string sHeroName, string[] arrSkillName, string[] arrSkillIdentifierName, string[] arrSkillQualityName, string[] arrSkillImg, string[] arrSkillDescription, bool[] arrSkillState)
    {
        m_barrSkillState = arrSkillState;
        m_sShowHeroName = sHeroName;
        m_arrSkillName = arrSkillName;
        m_arrSkillIdentifierName = arrSkillIdentifierName;
        m_arrSkillQualityName = arrSkillQualityName;
        _goButtonBase.SetActive(false);
        int iHeroGoldCount = CSInitIntegral.f_uGoldCoin;
        bool bIsOpenSkill = true;
        for (int i = 0; i < m_arrSkillNamelabel.Length; i++)
        {
            CSHeroFightSkillCfg skillCfg = CSHeroFightSkillCfg.GetData(arrSkillName[i]);
            string sSkillName = skillCfg != null ? skillCfg.f_sSkillName : "";
            string sQualityName = skillCfg != null ? skillCfg.f_sSkillQualityName : "";
            int iskillLevel = CSHeroSkillData.GetSkillLevel(arrSkillName[i]);
            int SkillMoney = CSUpgradeHeroSkillMoneyCfg.GetMoney(iskillLevel, i + 1);
            m_arrSkillLevel[i] = iskillLevel;
            _arrSkillIndexContent[i].text = m_arrSkillLevel[i].ToString();
            
            // An empty quality name clears the quality sprite instead of looking up config.
            _arrSkillQuality[i].spriteName = arrSkillQualityName[i] != "" ? CSHeroSkillQualityRandomLibraryCfg.GetData(arrSkillQualityName[i]).f_sSkillQualityImg : "";
            m_arrMoney[i] = SkillMoney;
            m_bCommonOlusCanSet[i] = arrSkillState[i];

            // True when the slot has no skill; such slots get a white name and a hidden level
            // display.
            bIsOpenSkill = arrSkillIdentifierName[i] == "";
            _arrSkillImg[i].spriteName = bIsOpenSkill ? arrSkillIdentifierName[i] : arrSkillImg[i];//砖石UI贴图

            //设置技能名字的Color
            m_arrSkillNamelabel[i].color = bIsOpenSkill ? Color.white : SetSkillNameColor(arrSkillQualityName[i]);

            _arrSkillLevel[i].SetActive(!bIsOpenSkill);
            _skillObj[i].transform.localScale = Vector3.one;//设置预置物的大小
        }
        int uHeroLevel = CSHeroData.GetHeroData(sHeroName) != null ? CSHeroData.GetHeroData(sHeroName).f_uCurHeroLevel : 1;
        // Reloads the point count that OnBtnClick mirrored into CSHeroMainSkillData.
        m_uSkillPointNum = CSHeroMainSkillData.m_uSkillPointNum;
        for (int i = 0; i < _arrGoMask.Length; i++)
        {
            int uSkillMaxLevel = CSHeroSkillData.RetSkillMaxLevel(uHeroLevel, i + 1);
            _arrGoMask[i].SetActive(!arrSkillState[i]);//遮罩
            _arrGoUpgrade[i].gameObject.SetActive(arrSkillState[i]);
            if(m_uSkillPointNum >= m_fSkillPointMax)
            {
                _arrgoCodeRed[i].SetActive(arrSkillState[i]);
            }
           
           
            _arrgoGoldTips[i].SetActive(arrSkillState[i]);
            _arrGoSkillBase[i].SetActive(!arrSkillState[i]);

            // Slot 0 never shows a lock button. Other enabled slots show "透明贴图" when a skill is
            // present and "解锁" otherwise, and slot 1 of "英雄" is always hidden.
            if (i == 0)
            {
                _arrLockHeroSkill[i].SetActive(false);
            }
            else
            {
                m_arrSpriteLockHeroSkill[i].spriteName = m_arrSkillIdentifierName[i] != "" ? "透明贴图" : "解锁";
                _arrLockHeroSkill[i].SetActive(arrSkillState[i]);
                if (sHeroName == "英雄" && i == 1)
                {
                    _arrLockHeroSkill[1].SetActive(false);//英雄第二天技能是固定的不需要加载
                }
            }

            // The second check overrides the first. Example: hero level 5, skill cap 10, skill
            // level 5 makes the button normal first, then 5 ≥ 5 greys it and shows the gold tip. A
            // level above the cap falls to the else branch, which hides the cost.
            if (arrSkillState[i] && m_arrSkillLevel[i] <= uSkillMaxLevel)
            {
                if (m_arrSkillLevel[i] < uSkillMaxLevel)
                {
                    m_arrSpriteUp[i].spriteName = m_arrSkillUpgrade[0];
                    m_arrBoxSkillUpgrade[i].enabled = true;
                    _arrgoGoldTips[i].SetActive(false);

                    if (SCR_GuideMgr.m_bGuideState && I_Unity2Dll.CheckFinished("英雄技能升级") == false)
                    {
                        m_arrSpriteUp[i].spriteName = m_arrSkillUpgrade[1];
                        m_arrBoxSkillUpgrade[i].enabled = false;
                        _arrgoGoldTips[i].SetActive(false);
                        _arrgoCodeRed[i].SetActive(false);
                    }

                }
                if (m_arrSkillLevel[i] >= uSkillMaxLevel || m_arrSkillLevel[i] >= uHeroLevel)
                {
                    m_arrSpriteUp[i].spriteName = m_arrSkillUpgrade[2];
                    m_arrBoxSkillUpgrade[i].enabled = false;
                    _arrgoGoldTips[i].SetActive(true);
                    _arrgoCodeRed[i].SetActive(false);
                }

                _arrskillmoneyPic[i].spriteName = "金币";
                _arrLabelMoney[i].gameObject.SetActive(true);
                // With this custom format, 12500 shows as "12,500" and 0 shows as an empty string.
                _arrLabelMoney[i].text = m_arrMoney[i].ToString("###,###,###");
                _arrLabelMoney[i].color = m_arrMoney[i] > iHeroGoldCount ? Color.red : Color.yellow;
            }
            else
            {
                
                _arrskillmoneyPic[i].spriteName = "";
                _arrLabelMoney[i].gameObject.SetActive(false);
            }

        }
        

        // These run last because SetContentUpGrade resets the upgrade button and cost visibility
        // chosen in the loop, based on whether each slot has a skill.
        SetSkillMask();
        SetSkillDescriptionState();
        SetContentUpGrade();
    }

    /// <summary>
    /// 给技能的名字添加颜色
    /// </summary>
    /// <param name="QualityName"></param>
    /// <returns></returns>
    private Color SetSkillNameColor(string QualityName ) 
    {
        switch (QualityName)
        {
            case "白":
                return Color.white;
            case "绿":
                return Color.green;
            case "蓝":
                return new Color(0.4f, 0.7f, 0.9f, 1);
            case "紫":
                return new Color(153f / 255f, 102f / 255f, 153f / 255f, 1);
            case "橙":
                return new Color(1, 0.38f, 0);
            default:
                return Color.white;
        }
    }
    //设置弹出的遮罩显示
    void SetSkillMask()
    {
        bool isGuideMask = false;
        if (SCR_GuideMgr.m_bGuideState)
        {
            isGuideMask = I_Unity2Dll.CheckFinished("英雄技能升级") || SCR_GuideMgr.m_sCurGuide == "英雄技能升级" ? false : true;
        }
       
        _goButtonBase.SetActive(isGuideMask);

        for (int i = 0; i < _arrgoSkillMask.Length; i++)
        {
            _arrgoSkillMask[i].SetActive(isGuideMask);
        }
    }
    /// <summary>
    /// 设置遮罩下的文本提示（问号）
    /// </summary>
    void SetSkillDescriptionState()
    {
        for (int i = 0; i < _arrgoskillDescription.Length; i++)
        {
            if (i == 0) //漏洞修改的按钮
            {
                _arrgoskillDescription[i].SetActive(true);
                _arrgoSkillResearch[i].SetActive(false);
            }
            else if (m_arrSkillIdentifierName[i] != "")
            {
                _arrgoskillDescription[i].SetActive(true);
                _arrgoSkillResearch[i].SetActive(false);

                if (i == 1 && m_sShowHeroName == "英雄")
                {
                    _arrgoskillDescription[i].SetActive(m_barrSkillState[i]);
                    _arrgoSkillResearch[i].SetActive(false);

                }
            }
            else
            {
                _arrgoskillDescription[i].SetActive(false);
                _arrgoSkillResearch[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// The name label appears when the slot has a skill or is enabled. An enabled empty slot reads
    /// "空技能栏位". Upgrade and cost are shown only for slots with a skill, except slot 1 of "英雄",
    /// which follows its unlock state.
    /// </summary>
    void SetContentUpGrade()
    {
        for (int i = 0; i < m_arrSkillIdentifierName.Length; i++)
        {
            bool bHaveSkillName = m_arrSkillIdentifierName[i] != "";
            m_arrSkillNamelabel[i].transform.gameObject.SetActive(bHaveSkillName || m_barrSkillState[i]);
            m_arrSkillNamelabel[i].text =  m_arrSkillIdentifierName[i] == "" && m_barrSkillState[i] ? "空技能栏位" : m_arrSkillIdentifierName[i] ;
            if (i == 1 && m_sShowHeroName == "英雄")
            {
                bHaveSkillName = m_barrSkillState[i];
            }
            _arrGoUpgrade[i].SetActive(bHaveSkillName);
            _arrLabelMoney[i].transform.gameObject.SetActive(bHaveSkillName);
            _arrskillmoneyPic[i].transform.gameObject.SetActive(bHaveSkillName);
        }
    }
   
    /// <summary>
    /// Entering clears the cached animation first, so an out-of-range m_uCurStage plays nothing.
    /// Returning keeps the previous animation when no slot matches, so it plays the return clip on
    /// the last entered slot.
    /// </summary>
    public void PlayAni(bool bIsEnter = true)
    {
        if (bIsEnter)
        {
            m_ani = null;
        }
        for (int i = 0; i < _skillObj.Length; i++)
        {
            if (i == m_uCurStage)
            {
                m_ani = _skillObj[i].GetComponent<Animation>();
                break;
            }
        }
        if (m_ani != null)
        {
            if (bIsEnter)
            {
                m_ani.Play("HeroMainSkill_Enter", PlayMode.StopAll);

            }
            else
            {
                m_ani.Play("HeroMainSkill_Return", PlayMode.StopAll);
            }
        }
    }
    /// <summary>
    /// A failed upgrade shows a message; either way the hero data is requested again. The level pop
    /// plays only if a "LevelLabel" child exists, and the cost label animates when it has an
    /// Animation. uIndex must be a 0..3 slot.
    /// </summary>
    public void UpgradeSkillEnd(bool bSuc,int uIndex)
    {
        string sot = bSuc ? "   " : "技能升级失败";
        if (!bSuc)
        {
            CSShowWaveLabel.ShowWaveLabel(sot, Vector3.zero, bSuc, 1f);
        }
        CSHeroMain.GetHeroMainData(m_sShowHeroName);
        Transform levelNum = _arrSkillLevel[uIndex].transform.FindChild("LevelLabel");
        if(levelNum != null)
        {
            Animation levelNumAni = _arrSkillLevel[uIndex].GetComponent<Animation>();
            if(levelNumAni != null)
            {
                levelNumAni.Play();
            }
        }

        Animation baseAni = _arrLabelMoney[uIndex].GetComponent<Animation>();
       
        if (baseAni != null && _arrLabelMoney[uIndex] != null)//排除非解锁技能的无脑跳动
        {
            baseAni.Play();
        }
    }
    /// <summary>
    /// uNextPointTime is taken as seconds already elapsed, and the first countdown takes off one
    /// extra second. Example: interval 300, elapsed 100 gives 199 left, shown as "03:19".
    /// </summary>
    public void InitSkillPointNum(int uPointNum, int uNextPointTime)
    {
       
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, false, false);
        m_fNumTime = CSMainlineMgr.f_instance.f_uSkillPointRecoverTime;
        m_uSkillPointNum = uPointNum;
        m_fCurTime = (float)uNextPointTime;
        int iMin = (int)(((m_fNumTime - m_fCurTime - 1f)) / 60f);
        int iSec = (int)(((m_fNumTime - m_fCurTime - 1f)) % 60f);
        m_sShowTime = iMin.ToString("00") + ":" + iSec.ToString("00");

        // The cap comes from battle config and regeneration runs only below it. Because
        // m_bConSkill is set before SkillLabel, the timer reset inside SkillLabel does not fire,
        // so the server's elapsed time is kept.
        int fMaxNum = CSBattleValueCfg.GetData("技能点上限").f_uNum;
        m_fSkillPointMax = fMaxNum;
        if (m_uSkillPointNum < fMaxNum)
        {
            m_bConSkill = true;
        }
        else
        {
            m_bConSkill = false;
        }
      
        SkillLabel();// 设置技能点数回复的提示脚本
        Invoke("SkillConNow", m_fCountIndex);

    }

    /// <summary>
    /// 新手引导中画框移动的计算
    /// </summary>
    public void CreateWireFrame()
    {
        GameObject goSkillUp = this.gameObject.transform.GetChild(0).Find("Upgrade").gameObject;
        Vector3 localpos = GameObject.FindGameObjectWithTag("UIRoot").transform.InverseTransformPoint(goSkillUp.transform.position);
        UISprite _goSkillUppSprite = goSkillUp.GetComponent<UISprite>();
        CSWireFrame.CreateWireFrame(localpos, _goSkillUppSprite.width, _goSkillUppSprite.height, CSWireFrame.TipPos.Down, "点击为士兵升级技能", false, true, true, false);
        SetUpgradeSkillBtn();
    }

    /// <summary>
    /// Forces slot 0's upgrade button into its normal, clickable state and hides its gold tip.
    /// </summary>
    void SetUpgradeSkillBtn()
    {
        m_arrSpriteUp[0].spriteName = m_arrSkillUpgrade[0];
        m_arrBoxSkillUpgrade[0].enabled = true;
        _arrgoGoldTips[0].SetActive(false);
    }
    /// <summary>
    /// Unsubscribes so the static event no longer calls this destroyed panel, and clears the
    /// singleton.
    /// </summary>
    void OnDestroy()
    {
        SCR_Dll2Unity.SetHeroSkillDataEvent -= SetHeroSkillData;
        ms_instance = null;
    }
}
