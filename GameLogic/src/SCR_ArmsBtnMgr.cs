/*
 * Builds and drives one row of soldier card buttons, the player's or the enemy's depending on
 * _bIsPlayer. Awake claims the matching static slot and subscribes to the matching click event.
 * InitArmsBtnPanel then reads a comma-separated soldier list, lays out the grid and creates one
 * SCR_ArmsBtn per name through AddArmsItem, with an optional system hero placed first at index 0.
 * m_lstArmsBtn is handed by reference to SCR_PopulationMaskMgr and SCR_AutoArmsBtn. Those classes,
 * and SetButtonMagicState's lookups into the CD manager, use a card's position in it as the index
 * into their own lists. Later calls update each card's mana state, highlight, population display
 * and colliders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.BattleAddSoldier;


public class SCR_ArmsBtnMgr : MonoBehaviour
{
    /// UI管理
    public static SCR_ArmsBtnMgr InstancePlayer;
    public static SCR_ArmsBtnMgr InstanceEnemy;

    public SCR_SetCurMagicValue _scrSetMagic;

    /// <summary>
    /// Cards in creation order; a card's position here is the index used by the click handlers,
    /// m_dictSoliderIndex, the highlight pool and the sibling CD and population-mask managers.
    /// </summary>
    private List<SCR_ArmsBtn> m_lstArmsBtn = new List<SCR_ArmsBtn>();
    private Dictionary<GameObject, string> m_dicArmsObj = new Dictionary<GameObject, string>();
    private Dictionary<string, GameObject> m_dicArmsCardObj = new Dictionary<string, GameObject>();
    /// <summary>
    /// Soldier name to card index for ClickPlayerArmsBtn; when a system hero exists it takes 0 and
    /// every listed soldier is shifted up by one.
    /// </summary>
    private Dictionary<String, int> m_dictSoliderIndex = new Dictionary<string, int>();
    private List<int> m_CountSoliderlst = new List<int>();
    /// <summary>
    /// Pool of card indexes not yet highlighted by FindNextArmsBtn; ResetArmsCountList fills it
    /// with 1..Count-1, so index 0 never enters it.
    /// </summary>
    private List<int> m_bCount = new List<int>();

    public GameObject _NotAllowChange;
    public GameObject _ChangeIsplayer;

    public GameObject _goProgress;
    public GameObject _goLabel;
    public UISprite _spriteBar;
    public bool _bIsPlayer = false;
    public bool m_bCanAddBuild;  // 开启卡牌预约速度加快的标记

    SCR_ArmsBtnCDMgr m_ArmsBtnCDMgr;
    SCR_PopulationMaskMgr m_PopulationMaskMgr;

    private string[] m_arrArmsName;
    private int m_uCount = 0;
    private int m_uCurMagic;
    private int m_uAddBuildCount = 0;
    private bool m_bHasNextArmBtn = true;       // 判断有没有下一个卡牌  true为有  false为没有
    /// <summary>
    /// Lets the cards be built once; InitArmsBtnWnd clears it, so later InitArmsBtnPanel calls
    /// create no further cards.
    /// </summary>
    private bool m_bInitArmsBtnWnd = true;

    UIGrid m_ArmsBtnWndgrid;
    TweenPosition m_tweenPosition;
    Vector3 m_vecTempPos = new Vector3(0, 0, 0);
    /// <summary>
    /// Grid position in UIRoot space, set by SetHeroGridPos and used as the origin by both
    /// RetCardEndPos overloads.
    /// </summary>
    Vector3 m_vecGridLocalPos = new Vector3(0, 0, 0);
    Vector3 slidingpos = new Vector3(0, 0, 0);  //当前滑动的position

    Vector3 m_vecEndPos = new Vector3(-50, -75, 0);  //起始位置

    //建造的卡牌英雄
    private List<string> m_ListBuildArmsHero = new List<string>();

    Transform m_transUIRoot;

    void Awake()
    {
        m_ListBuildArmsHero.Clear();
        m_CountSoliderlst.Clear();
        m_dicArmsObj.Clear();
        m_dicArmsCardObj.Clear();
        m_bInitArmsBtnWnd = true;
        m_bHasNextArmBtn = true;
        if (_bIsPlayer)
        {
            if (InstancePlayer == null)
            {
                InstancePlayer = this;
            }
            else
            {
                Debug.LogError("InstancePlayer已存在");
            }
            SCR_Dll2Unity.ClickPlayerArmsBtnEvent += ClickPlayerArmsBtn;
        }
        else
        {
            if (InstanceEnemy == null)
            {
                InstanceEnemy = this;
            }
            else
            {
                Debug.LogError("InstanceEnemy已存在");
            }
            SCR_Dll2Unity.ClickEnemyArmsBtnEvent += ClickEnemyArmsBtn;
        }

        // These four components are expected on this same GameObject; AddArmsItem, SetHeroGridPos
        // and SetButtonMagicState use them directly.
        m_ArmsBtnCDMgr = GetComponent<SCR_ArmsBtnCDMgr>();
        m_PopulationMaskMgr = GetComponent<SCR_PopulationMaskMgr>();

        m_tweenPosition = GetComponent<TweenPosition>();
        m_ArmsBtnWndgrid = GetComponent<UIGrid>();
        //在此设置，在预设中设置无效
        m_ArmsBtnWndgrid.cellWidth = 122;
    }

    void Start()
    {
        // SetHeroGridPos converts positions through this transform, so InitArmsBtnPanel has to run
        // after Start.
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;

        // Reservation is on only when the config entry's f_uNum is exactly 1.
        m_bCanAddBuild = GameLogic.Config.CSBattleValueCfg.GetData("开启卡牌预约").f_uNum == 1 ? true : false;
    }

    public void ArmsBreathOrStop(bool bBreath)
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i].ArmBatteryBreath(bBreath);
        }
    }

    /// <summary>
    /// When a battle-add event is configured, appends that event's action value to the comma list.
    /// It also gives each listed soldier level 1 hero data and skill data from the skill config
    /// keyed by the name followed by "1", e.g. "X" looks up "X1".
    /// </summary>
    void SetGuideAddSoldier(ref string name)
    {
        if (CSBattleAddSoldier.ms_BattleAddEventCfg != null)
        {
            name += "," + GameLogic.Config.CSActionEventCfg.GetData(CSBattleAddSoldier.ms_BattleAddEventCfg.f_sEventName).f_sActionEventValue;
            for (int i = 0; i < CSBattleAddSoldier.ms_lstSoldierName.Count; i++)
            {
                CSHeroData.AddHeroData(CSBattleAddSoldier.ms_lstSoldierName[i], 1, 1, 1, 1);
                string sSkillName = GameLogic.Config.CSHeroFightSkillCfg.GetData(CSBattleAddSoldier.ms_lstSoldierName[i] + 1).f_sSkillName;
                string sSkillQualityName = GameLogic.Config.CSHeroFightSkillCfg.GetData(CSBattleAddSoldier.ms_lstSoldierName[i] + 1).f_sSkillQualityName;
                CSHeroSkillData.UpdateSkillData(CSBattleAddSoldier.ms_lstSoldierName[i] + 1, sSkillName, sSkillQualityName, 1);
            }
        }
    }

    /// 初始化卡牌界面
    public void InitArmsBtnPanel()
    {
        //引导初始化点击
        GameLogic.UI.Demo2Scene.Guide.CSSoldierClickGuide.Init();
        // Player cards come from the current field's soldier group, enemy cards from
        // I_Unity2Dll.RetEnemySoliders; either way it is one comma-separated string, e.g. "A,B"
        // gives two cards.
        string armyname = _bIsPlayer ? CSSoldierGroup.GetSoldierGroup(CSSceneMgr.f_sCurFieldId) : I_Unity2Dll.RetEnemySoliders();
        SetGuideAddSoldier(ref armyname);
        // An empty list leaves the row without cards and the build flag still set.
        if (m_bInitArmsBtnWnd && armyname.Length != 0)
        {
            m_arrArmsName = armyname.Split(',');
            SetHeroGridPos((int)m_arrArmsName.Length);
            InitArmsBtnWnd();
        }
        // In PVP refresh style the enemy row's parent is hidden once set up.
        if (CSSceneMgr.f_bPVPRefreshStyle && (!_bIsPlayer))
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    /// 设置UIGrid的位置
    void SetHeroGridPos(int uHeroNum)
    {
        // Enemy rows keep their current grid position; both branches end with m_vecGridLocalPos in
        // UIRoot coordinates.
        if (!_bIsPlayer)
        {
            m_vecGridLocalPos = m_transUIRoot.InverseTransformPoint(m_ArmsBtnWndgrid.transform.position);
        }
        else
        {
            // 玩家
            int nPosX = Mathf.CeilToInt((1280 - (uHeroNum - 1) * m_ArmsBtnWndgrid.cellWidth) / 2.0f);
            // The player's tween start x centers the row in a 1280-wide layout: 5 cards with
            // cellWidth 122 give (1280 - 4*122) / 2 = 396.
            Vector3 vecPos = m_ArmsBtnWndgrid.transform.localPosition;
            vecPos.x = nPosX;

            m_tweenPosition.from = vecPos;
            // The grid itself is parked at a fixed spot and m_vecGridLocalPos is taken from there,
            // so RetCardEndPos measures from (144,-242), not from the tween start.
            m_ArmsBtnWndgrid.transform.localPosition = new Vector3(144, -242, 0);
            m_vecGridLocalPos = m_transUIRoot.InverseTransformPoint(m_ArmsBtnWndgrid.transform.position);
        }
    }

    /// 卡牌英雄
    SCR_ArmsBtn AddArmsItem(string sName, int uIndex,bool bShowMagic)
    {
        /// 玩家卡牌英雄的索引
        string showsoldier = sName;
        // A soldier whose config isn't marked as player is listed under its configured warning
        // soldier in m_ListBuildArmsHero; the card itself is still built from sName.
        if (!CSSoldierCfg.GetData(showsoldier).f_bIsPlayer)
            showsoldier = CSSoldierCfg.GetData(showsoldier).f_sShowWarnSolider;

        //获取旗子列表
        m_ListBuildArmsHero.Add(showsoldier);

        // Each card is a new instance named "A" plus its index, parented under this grid at the
        // origin; enemy cards are drawn at 60% scale.
        GameObject goArmsHero = I_Unity2Dll.CreateGameObject("ArmsHero");
        goArmsHero.name = "A" + uIndex;
        goArmsHero.transform.parent = gameObject.transform;
        goArmsHero.transform.localPosition = Vector3.zero;
        goArmsHero.transform.localScale = _bIsPlayer ? Vector3.one : Vector3.one * 0.6f;

        SCR_ArmsBtn scrArms = goArmsHero.GetComponent<SCR_ArmsBtn>();
        CSHeroData heroData = CSHeroData.GetHeroData(sName);
        // Missing hero data falls back to star 1 and level 1.
        int star = heroData == null ? 1 : heroData.f_uStarLevel;
        int lv = heroData == null ? 1 : heroData.f_uCurHeroLevel;
        scrArms.InitArmsBtn(sName, uIndex, bShowMagic, star, lv);
        m_lstArmsBtn.Add(scrArms);
        // The card's CD and population-mask children go to the sibling managers as it is created;
        // the mask manager's setter appends, so mask i belongs to card i.
        m_ArmsBtnCDMgr.f_ArmsBtnCD = goArmsHero.GetComponentInChildren<SCR_ArmsBtnCD>();
        m_PopulationMaskMgr.f_PopulationMask = goArmsHero.GetComponentInChildren<SCR_PopulationMask>();

        // Repositioning after each card spreads the row out by cellWidth.
        m_ArmsBtnWndgrid.repositionNow = true;
        m_ArmsBtnWndgrid.Reposition();


        // Dictionary.Add throws on a repeated key, so a name listed twice, or equal to the system
        // hero, stops card creation here.
        m_dicArmsObj.Add(goArmsHero, sName);
        m_dicArmsCardObj.Add(sName, goArmsHero);

        slidingpos = goArmsHero.transform.localPosition;


        //刷新的按钮不能点击
        if (CSSceneMgr.f_bPVPRefreshStyle || CSSceneMgr.f_sCurFieldId == "普通1_1" || (CSSceneMgr.f_sCurFieldId.Contains("Woodcutting") && SCR_GuideMgr.m_sCurGuide == "Woodcutting1战斗"))
		{
			// In PVP refresh style, on field 普通1_1, and during guide Woodcutting1战斗 on a
			// Woodcutting field, the card's collider is disabled so it can't be tapped.
			scrArms._goSelfChild.GetComponent<BoxCollider>().enabled = false;
		}
        return scrArms;

       
    }
    /// <summary>
    /// 卡牌英雄的控制 
    /// </summary>
    /// <param name="IsPlay"></param>
    public void SoliderControl(bool IsPlay)
    {
        IsPlay = false;
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i]._goArmsBtnDisabled.SetActive(IsPlay);
        }
    }
    public void RefreshArms()
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i].RefreshArms();
        }

    }

    // 卡牌英雄的初始化
    void InitArmsBtnWnd()
    {
        if (!m_bInitArmsBtnWnd)
            return;
        // Adds the system hero card first at index 0, which shifts every listed soldier one index
        // up.
        bool bHasSystem = ShowSystemHeroFirst();
        if (SCR_AutoFightFishResetSolider.f_instance != null)
        {
            if (bHasSystem)
            {
                // The fish reset component gets the system hero at the end, not the front: names
                // A,B with system hero S are passed as A,B,S.
                string[] tempString = new string[m_arrArmsName.Length + 1];
                Array.Copy(m_arrArmsName, tempString, m_arrArmsName.Length);
                tempString[tempString.Length - 1] = CSBattleMgr.f_sSystemHeroName;
                SCR_AutoFightFishResetSolider.f_instance.InitFishSolider(tempString);
            }
            else
            {
                SCR_AutoFightFishResetSolider.f_instance.InitFishSolider(m_arrArmsName);
            }
        }
       
        m_bInitArmsBtnWnd = false;
        
        m_dictSoliderIndex.Clear();
        if (bHasSystem)
        {
            for (int i = 0; i < m_arrArmsName.Length; i++)
            {
                AddArmsItem(m_arrArmsName[i], i + 1, true);
                m_dictSoliderIndex[m_arrArmsName[i]] = i + 1;
            }
        }
        else
        {
            for (int i = 0; i < m_arrArmsName.Length; i++)
            {
                AddArmsItem(m_arrArmsName[i], i, true);
                m_dictSoliderIndex[m_arrArmsName[i]] = i;
            }
            // Only without a system hero are cards for soldiers listed by the battle-add event
            // hidden.
            for (int i = 0; i < m_lstArmsBtn.Count; i++)
            {
                //将预约的卡牌隐藏
                if (CSBattleAddSoldier.ms_BattleAddEventCfg != null && CSBattleAddSoldier.ms_lstSoldierName.Contains(m_lstArmsBtn[i].f_sSoldierName))
                {
                    m_lstArmsBtn[i].gameObject.SetActive(false);
                }
            }
        }
        if (!_bIsPlayer)
        {
            // The enemy bar's right anchor ends half a cell before the last card's edge: 4 cards
            // with cellWidth 122 give 122*4 - 61 = 427.
            float distance = m_ArmsBtnWndgrid.cellWidth * m_lstArmsBtn.Count - m_ArmsBtnWndgrid.cellWidth / 2;
            _spriteBar.rightAnchor.SetHorizontal(gameObject.transform, distance);
            _spriteBar.gameObject.SetActive(true);
            _goProgress.SetActive(true);
            _goLabel.SetActive(true);
        }

        _NotAllowChange.SetActive(false);
        ArmsHeroFallAni();
    }

    /// 系统卡牌死了
    public void SystemHeroDie()
    {
        // Index 0 holds the system hero only if ShowSystemHeroFirst added one; otherwise this
        // reaches the first listed soldier.
        m_lstArmsBtn[0].SystemHeroBuildFinsh();
    }

    /// 系统卡牌出现
    bool ShowSystemHeroFirst()
    {
        // When CSBattleMgr names a system hero, it gets card 0 and its dictionary entry.
        if (CSBattleMgr.f_sSystemHeroName != "")
        {
            AddArmsItem(CSBattleMgr.f_sSystemHeroName, 0, true);
            m_dictSoliderIndex[CSBattleMgr.f_sSystemHeroName] = 0;
            return true;
        }
        return false;
    }

    void ArmsHeroFallAni()
    {
        //招募英雄建造动画
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i].f_aniArmsHero.Play("ArmsHeroFall_Ani");
        }
    }

    /// 设置卡牌按钮的法力状态
    public void SetButtonMagicState(int uCurMP)
    {
        // Kept so f_uCurMagic reports the last mana passed in.
        m_uCurMagic = uCurMP;
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            float f_uMagicConsume = m_lstArmsBtn[i].f_uMagicConsume;
            if (m_lstArmsBtn[i] != null)
            {
                // Affordable means cost at most current mana: cost 3 with mana 3 takes this
                // branch, mana 2 does not.
                if (f_uMagicConsume <= uCurMP)
                {
                    // The CD manager's list is indexed by the same i. The colored icon returns
                    // only for a card with f_bIsLock set, no CD showing and its icon off; in the
                    // three listed guides a wireframe hint is added for it.
                    if ((!m_ArmsBtnCDMgr.f_lstArmsBtnCD[i].f_bCDIsShow) && (m_lstArmsBtn[i].f_bIsLock) && (!m_lstArmsBtn[i]._goArmsIcon.activeSelf))
                    {
                        m_lstArmsBtn[i]._goArmsIcon.SetActive(true);
                        m_lstArmsBtn[i]._goArmsIconGrey.SetActive(false);
                        switch (SCR_GuideMgr.m_sCurGuide)
                        {
                            case "Woodcutting1战斗":
                            case "普通1_1战斗":
                            case "普通1_2战斗":
                                SCR_ArmsBtnCDMgr._PlayerInstance.CreateWireFrameClearCD(i, 3);
                                break;
                            default:
                                break;
                        }
                    }

                    m_lstArmsBtn[i]._spriteBlueLittlemagic.fillAmount = 1.0f;
                    m_lstArmsBtn[i].f_bIsEnable = true;

                    // Once a card is affordable, any open mana bubble is removed.
                    if (CSBubble.g_eBubbleType == eBubbleType.eBT_Magic)
                    {
                        CSBubble.DestoryBubble();
                    }
                }
                else if (!m_lstArmsBtn[i].f_bIsLock)
                {
                    m_lstArmsBtn[i]._goArmsIcon.SetActive(false);
                    m_lstArmsBtn[i]._goArmsIconGrey.SetActive(true);
                    m_lstArmsBtn[i]._spriteBlueLittlemagic.fillAmount = 0;
                    m_lstArmsBtn[i].f_bIsEnable = _bIsPlayer ? false : true;
                }
                else
                {
                    // Unaffordable cards with f_bIsLock are greyed but keep their current
                    // f_bIsEnable.
                    m_lstArmsBtn[i]._goArmsIcon.SetActive(false);
                    m_lstArmsBtn[i]._goArmsIconGrey.SetActive(true);
                    m_lstArmsBtn[i]._spriteBlueLittlemagic.fillAmount = 0;
                }
            }
        }
    }

    public Vector3 RetCardEndPos(string sCardName, int uIndex = 0)
    {
        m_vecTempPos = m_vecGridLocalPos;
        // Next free slot: the grid origin plus cellWidth times (card count + uIndex); with 5 cards
        // and uIndex 0, x grows by 610.
        m_vecTempPos.x += m_ArmsBtnWndgrid.cellWidth * (m_lstArmsBtn.Count + uIndex);

        return m_vecTempPos;
    }

    public Vector3 RetCardEndPos(int id)
    {
        m_vecTempPos = m_vecGridLocalPos;
        // Same origin, two slots further: with 5 cards and id 1, x grows by 122 * 8 = 976.
        m_vecTempPos.x += m_ArmsBtnWndgrid.cellWidth * (m_lstArmsBtn.Count + id + 2);
        return m_vecTempPos;
    }

    // 寻找没有点击过的索引
    public void FindNextArmsBtn()
    {
        // 如果该卡牌按播过一次就删掉当前索引

        int index = Find();
        // Find returns 0 when the pool is empty, and 0 is never in the pool, so 0 means no card is
        // left to highlight.
        if (index != 0)
        {
            m_lstArmsBtn[index].ResetScale();
            // Rewinds Bounce to time 0 so the clip restarts on the chosen card.
            m_lstArmsBtn[index]._aniBounce["Bounce"].time = 0;
            m_lstArmsBtn[index]._aniBounce.Play("Bounce");
        }
        else
        {
            m_bHasNextArmBtn = false;
        }
    }

    // 找到存储索引中有的下一位序列号并且存储序列号对应的动画
    int Find()
    {
        // 随机抽下索引
        if (m_bCount.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, m_bCount.Count - 2);
            m_uCount = m_bCount[index];
            // The drawn value leaves the pool, so each index is highlighted at most once per
            // reset.
            m_bCount.Remove(m_bCount[index]);
        }
        else
        {
            m_uCount = 0;
        }
        return m_uCount;
    }

    // 重置索引
    public void ResetArmsCountList()
    {
        m_bCount.Clear();
        // For 4 cards the pool becomes 1,2,3.
        for (int i = 1; i < m_lstArmsBtn.Count; i++)
        {
            m_bCount.Add(i);
        }
    }

    /// 由dll调用的卡牌点击
    public void ClickPlayerArmsBtn(bool bIsPlayer, string sSoliderName)
    {
        // Unknown names are ignored; the lookup already includes the system-hero shift.
        if (m_dictSoliderIndex.ContainsKey(sSoliderName))
        {
            m_lstArmsBtn[m_dictSoliderIndex[sSoliderName]].AutoFightClickBtn(bIsPlayer, false);
        }
    }
    public void ClickEnemyArmsBtn(bool bIsPlayer, int index)
    {
        // Enemy clicks arrive by card index; indexes at or past the card count are ignored.
        if (index < m_lstArmsBtn.Count)
        {
            m_lstArmsBtn[index].AutoFightClickBtn(bIsPlayer, false);
        }
    }

    // 更新自动放兵的索引
    public void UpdateAutoIndex(int uIndex)
    {
        // Call after removing the entry at position uIndex of the auto list. Every entry now at or
        // after it shows one less: removing the 2nd of cards [3,5,7] leaves [3,7], and card 7's
        // label goes from 3 to 2.
        for (int i = uIndex; i < SCR_AutoArmsBtn.m_lstAutoArmsIndex.Count; i++)
        {
            int currentIndex = int.Parse(m_lstArmsBtn[SCR_AutoArmsBtn.m_lstAutoArmsIndex[i]]._AutoIndex.text);
            m_lstArmsBtn[SCR_AutoArmsBtn.m_lstAutoArmsIndex[i]]._AutoIndex.text = (currentIndex - 1).ToString();
        }
    }

    public int RemoveNumIndex(int m_uIndex)
    {
        // Returns the position of card index m_uIndex within the shared auto list, or -1 if
        // absent; the list itself is not changed.
        for (int i = 0; i < SCR_AutoArmsBtn.m_lstAutoArmsIndex.Count; i++)
        {
            if (SCR_AutoArmsBtn.m_lstAutoArmsIndex[i] == m_uIndex)
            {
                return i;
            }
        }
        return -1;
    }

    /// 重置所有卡牌的出兵数量
    public void ResetAllArmBtnBuildCount()
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i].ResetBuildCount();
        }
    }

    // 设置卡牌剩余数量的显示
    public void SetRestTipActive(bool bIsActive)
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i]._goRestTip.SetActive(bIsActive);
        }
    }

    // 显示卡牌人口的消失
    public void ShowPopulationConsume()
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            // Cards whose population object lacks SCR_ShowArmsPopulation are skipped.
            SCR_ShowArmsPopulation scrArmsPopulation = m_lstArmsBtn[i]._populationConsume.GetComponent<SCR_ShowArmsPopulation>();
            if (scrArmsPopulation != null)
            {
                scrArmsPopulation.ShowPopulationConsume();
            }
        }
    }
    public void SetCanRefreshSoldier(bool bCanRefresh)
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            // Sets every card's collider, including ones AddArmsItem disabled for PVP or guide
            // fields.
            m_lstArmsBtn[i]._goSelfChild.GetComponent<BoxCollider>().enabled = bCanRefresh;
        }
    }

    // 隐藏卡牌人口的消失
    public void HidePopulationConsume()
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            SCR_ShowArmsPopulation scrArmsPopulation = m_lstArmsBtn[i]._populationConsume.GetComponent<SCR_ShowArmsPopulation>();
            if (scrArmsPopulation != null)
            {
                scrArmsPopulation.HidePopulationConsume();
            }
        }
    }
    public void SetBloodActive(bool bActive)
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i].SetBloodActive(bActive);
        }
    }
    public void HurtArmsBtn(string sName)
    {
        List<SCR_ArmsBtn> armsBtns = f_lstArmsBtn;
        for (int i = 0; i < armsBtns.Count; i++)
        {
            // A 仙人掌 card answers to the name 大仙人掌. Every matching card gets an extra CD unless its
            // m_uCardBlood is exactly 30.
            if ((armsBtns[i].f_sSoldierName == "仙人掌" ? "大仙人掌" : armsBtns[i].f_sSoldierName) == sName)
            {
                if (armsBtns[i].m_uCardBlood != 30)
                {
                    armsBtns[i].AddArmsBtnCD();
                }
            }
        }
    }

    void OnDestroy()
    {
        m_ListBuildArmsHero.Clear();
        // Both events are unsubscribed whichever side this is; removing a handler that was never
        // added has no effect.
        SCR_Dll2Unity.ClickPlayerArmsBtnEvent -= ClickPlayerArmsBtn;
        SCR_Dll2Unity.ClickEnemyArmsBtnEvent -= ClickEnemyArmsBtn;

    }

    /// <summary>
    /// The live list, which SCR_PopulationMaskMgr and SCR_AutoArmsBtn keep and read directly.
    /// </summary>
    public List<SCR_ArmsBtn> f_lstArmsBtn
    {
        get
        {
            return m_lstArmsBtn;
        }
    }
    public int f_uCurMagic
    {
        get
        {
            return m_uCurMagic;
        }
    }

    public int f_uAddBuildCount
    {
        get { return m_uAddBuildCount; }
        set { m_uAddBuildCount = value; }
    }

    public bool f_bHasNextArmBtn
    {
        get { return m_bHasNextArmBtn; }
        set { m_bHasNextArmBtn = value; }
    }
    /// <summary>
    /// Null until InitArmsBtnPanel splits a non-empty list; the system hero is not in it.
    /// </summary>
    public string[] f_arrArmsName
    {
        get { return m_arrArmsName; }
    }

    /// <summary>
    /// Per card in creation order, the shown soldier name, possibly the warning substitute chosen
    /// in AddArmsItem.
    /// </summary>
    public List<string> f_ListBuildArmsHero
    {
        get { return m_ListBuildArmsHero; }
    }

    public TweenPosition f_ArmsMgrTweenPos
    {
        get { return m_tweenPosition; }
    }

    public int f_ArmsCount
    {
        // Includes the system hero card, so it can exceed f_arrArmsName.Length by one.
        get { return m_lstArmsBtn.Count; }
    }

    public Vector3 f_vecGridLocalPos
    {
        get { return m_vecGridLocalPos; }
    }

    public List<int> f_CountSoliderlst
    {
        get
        {
            return m_CountSoliderlst;
        }
    }
    public Dictionary<string, GameObject> f_dicArmsCardObj
    {
        get
        {
            return m_dicArmsCardObj;
        }
    }
}
