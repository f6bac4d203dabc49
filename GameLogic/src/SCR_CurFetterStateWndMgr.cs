/*
 * Builds and drives the hero fetter window. Awake caches UI components, subscribes ShowHeroList to
 * SCR_Dll2Unity.ShowHeroListCurStateEvent and maps each slot object to its index. ShowHeroList
 * fills the paged hero grid from the received names and fills the slots from
 * CSHeroFetterProperty.m_dicHeroFetterData. It then runs CheckCurHeroFetter, which recomputes the
 * leadership total and which fetter skills are active. Start builds the fetter wall, which reads
 * the seated and unlocked name lists that ShowHeroList fills. Closing sends the fetter settings
 * through CSHeroFetterProperty and destroys the window, and OnDestroy removes the event handler.
 */
using UnityEngine;
using GameLogic.InitData;
using System.Collections.Generic;
using System;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Framework;
public class SCR_CurFetterStateWndMgr : MonoBehaviour {

    /// <summary>
    /// First instance that ran Awake; later instances do not replace it.
    /// </summary>
    private static SCR_CurFetterStateWndMgr ms_instance;

    public static bool ms_bClickCurState=false;

    List<GameObject> m_HeroFetterList = new List<GameObject>();

    //列表显示的英雄
    List<GameObject> m_HeroFetterListObj = new List<GameObject>();

    List<GameObject> m_HeroLeaderShipValueList = new List<GameObject>();

    /// <summary>
    /// Names currently seated in the slots, appended by ShowHeroList from m_dicHeroFetterData.
    /// CheckCurHeroFetter and the wall colouring read this list.
    /// </summary>
    List<string> m_HeroName = new List<string>();

    /// <summary>
    /// Every name received by ShowHeroList. A wall name is drawn green only if it is in this list.
    /// </summary>
    List<string> m_AllUnLockedHeroNameList = new List<string>();

    /// <summary>
    /// Cover sprite object of each slot, in slot order, rebuilt on each CreatNewHeroFetterList
    /// call.
    /// </summary>
    private List<GameObject> m_HeroCoverObjlst = new List<GameObject>();

    /// <summary>
    /// Wall rows created by CreatNewHeroFetterList, which DestroyHeroFetterList destroys.
    /// </summary>
    List<GameObject> m_HeroFetterWall = new List<GameObject>();

    /// <summary>
    /// Maps each slot object to its position in _goArrFetterState.
    /// </summary>
    Dictionary<GameObject, int> m_dicHeroFetterIndex = new Dictionary<GameObject, int>();
    public GameObject _goScrollView;
    public GameObject _goGrid;
    #region 滚动条
    public GameObject _goReturnBtn;

    //行军布阵的格子
    public GameObject[] _goArrFetterState;

    //英雄羁绊的左右按钮
    public GameObject _goClickToLeft;
    public GameObject _goClickToRight;
    #endregion

    //英雄羁绊墙
    public GameObject _goHeroFetterScrollView;
    public GameObject _goHeroFetetrScrollGrid;
    public GameObject _goHeroFetterParent;
    public UILabel _goHeroFetterEffectLabel;

    //行军布阵的英雄领导力
    GameObject m_HeroLeaderShip;

    UIPanel m_Panel;
    UIGrid m_grid;
    UIGrid m_HeroFetterGrid;
    UIScrollView m_HeroFetterScrollView;
    /// <summary>
    /// Current page of the hero grid, kept between 0 and m_uClickMax - 1 by the arrow handlers.
    /// </summary>
    private int m_uClickNum;
    /// <summary>
    /// Page count of the hero grid at ten heroes per page. It stays 0 until ShowHeroList receives a
    /// non-empty list.
    /// </summary>
    private int m_uClickMax;
    /// <summary>
    /// Sum of the seated heroes' leadership values from the last CheckCurHeroFetter.
    /// </summary>
    private int m_uHeroLeaderShipTotal = 0;

    /// <summary>
    /// Number of open slots. Slots at or past this index are covered. It is only set through
    /// f_uInitialSeat.
    /// </summary>
    private float m_uInitialSeat;

    void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
        CSHeroFetterProperty.CollectHeroData();
        // The name lists and page counter are reset here; everywhere else they are only appended
        // to or stepped.
        m_HeroName.Clear();
        m_AllUnLockedHeroNameList.Clear();
        m_uClickNum = 0;
        m_HeroFetterListObj.Clear();
        m_Panel = _goScrollView.GetComponent<UIPanel>();
        m_grid = _goScrollView.GetComponentInChildren<UIGrid>();
        m_HeroFetterScrollView = _goHeroFetterScrollView.GetComponent<UIScrollView>();
        m_HeroFetterGrid = _goHeroFetterScrollView.GetComponentInChildren<UIGrid>();
        // ShowHeroList runs whenever SCR_Dll2Unity raises this event. OnDestroy removes the
        // handler so a destroyed window is no longer called.
        SCR_Dll2Unity.ShowHeroListCurStateEvent += ShowHeroList;
        for(int i=0;i< _goArrFetterState.Length;i++)
        {
            // Dictionary.Add throws if the same slot object appears twice in _goArrFetterState.
            m_dicHeroFetterIndex.Add(_goArrFetterState[i], i);
        }
        CSFightValueData.SetSeatNum();
        CSHeroFetterProperty.GetFirstCurHeroLeaderValue();
    }
    void Start()
    {

        UIEventListener.Get(_goReturnBtn).onClick = CloseHeroFetterWnd;
        UIEventListener.Get(_goClickToLeft).onClick = ScrollViewAdvanceLeft;
        UIEventListener.Get(_goClickToRight).onClick = ScrollViewAdvanceRight;
        // The wall reads m_HeroName and m_AllUnLockedHeroNameList as they stand at this point.
        // Names that ShowHeroList adds later do not recolour rows already built.
        CreatNewHeroFetterList();

    }
    //创建新的羁绊墙
    public void CreatNewHeroFetterList()
    {
        m_HeroCoverObjlst.Clear();
        // Number of wall rows. Row i is the name list
        // CSHeroFetterProperty.m_HeroFetterListWall[i].
        int curlenth = CSHeroFetterProperty.CurFetterExistTotalNum("");
        // Clears every slot's bonus label and background before the rows below mark the slots
        // whose fetter is complete.
        for (int i = 0; i < _goArrFetterState.Length; i++)
        {
            SCR_HeroCurFetterPicture HeroCurFetter = _goArrFetterState[i].GetComponent<SCR_HeroCurFetterPicture>();
            HeroCurFetter._ExtraLeaderShipLevel.gameObject.SetActive(false);
            HeroCurFetter._goHeroFetterBg.SetActive(false);
            HeroCurFetter._ExtraLeaderShipLevel.text = "";
            m_HeroCoverObjlst.Add(HeroCurFetter._HeroCurCoverSprite.gameObject);
            // A slot is covered when i >= m_uInitialSeat. With 3 open seats, slots 0 to 2 stay
            // uncovered and slot 3 onward is covered.
            if(i>m_uInitialSeat-1)
            {
                HeroCurFetter.SetCoverBgActive(true);
            }
            else
            {
                HeroCurFetter.SetCoverBgActive(false);
            }
        }
        for (int i = 0; i < curlenth; i++)
        {
            GameObject HeroFetterListPrefab = CSPrefabMgr.CreateGameObject("HeroFetterListSmallWnd");
            HeroFetterListPrefab.transform.parent = _goHeroFetetrScrollGrid.transform;
            HeroFetterListPrefab.transform.localScale = Vector3.one;
            HeroFetterListPrefab.transform.localPosition = Vector3.zero;
            SCR_HeroFetterListSmallWnd HeroFetterList = HeroFetterListPrefab.GetComponent<SCR_HeroFetterListSmallWnd>();
            // The row size is used as the fetter size. Five members get the gold frame, two or
            // three get the silver frame, and any other size hides the frame.
            int index = CSHeroFetterProperty.m_HeroFetterListWall[i].Count;
            HeroFetterList._HeroFetterWallSpecialEffect.gameObject.SetActive(true);
            if (index==5)
            {
                HeroFetterList._HeroFetterWallSpecialEffect.spriteName = "资质_金";
            }
            else if(index==2||index==3)
            {
                HeroFetterList._HeroFetterWallSpecialEffect.spriteName = "资质_银";
            }
            else
            {
                HeroFetterList._HeroFetterWallSpecialEffect.gameObject.SetActive(false);
            }
            HeroFetterList._HeroFetterLabel.text = "元素" + index + "人组";
            float ExtraNum = 0;
            List<String> Knot = CSHeroFetterExtraPropertyCfg.GetFetterSkillName();
            // Skill names are indexed by fetter size minus two, so a 2-member row reads Knot[0]. A
            // stored ratio of 0.1 becomes ExtraNum 10 and is shown as 10%.
            ExtraNum = CSHeroFetterExtraPropertyCfg.GetData(Knot[index-2]).f_uExtraValue * 100;
            HeroFetterList._HeroFetterTriggerEffectlabel.text = "触发效果: 领导力+" + ExtraNum + "%";
            HeroFetterList._HeroFetterTriggerEffectlabel.transform.gameObject.transform.localPosition = new Vector3(-110, -44, 0);
            // Both row labels are filled above but hidden here.
            HeroFetterList._HeroFetterLabel.gameObject.SetActive(false);
            HeroFetterList._HeroFetterTriggerEffectlabel.gameObject.SetActive(false);
            // Collects the row members that are both unlocked and seated. The bonus test below
            // depends on this list.
            List<string> CurConditionExistLst = new List<string>();
            CurConditionExistLst.Clear();
            for (int j = 0; j < CSHeroFetterProperty.m_HeroFetterListWall[i].Count; j++)
            {
                GameObject HeroCurFetter = CSPrefabMgr.CreateGameObject("HeroCurFetterChip");
                HeroCurFetter.transform.parent = HeroFetterList._goGrid.transform;
                HeroCurFetter.transform.localScale = Vector3.one;
                HeroCurFetter.transform.localPosition = Vector3.zero;
                SCR_HeroCurFetterClip CurSoldierClip = HeroCurFetter.GetComponent<SCR_HeroCurFetterClip>();
                string TempSoldierName = CSHeroFetterProperty.m_HeroFetterListWall[i][j];
                CurSoldierClip._HeroNameLabel.text = CSSoldierCfg.GetData(TempSoldierName).f_sDisplayName;
                int length = TempSoldierName.Length;
                // The underline width follows the character count of the internal name at 28 per
                // character, so 4 characters give 112.
                CurSoldierClip._goStageLine.GetComponent<UISprite>().width = length * 28;
                // Unlocked names are green. Unlocked and seated names also show the point sprite
                // and count toward the row. Names that are not unlocked use a dark brown.
                if (m_AllUnLockedHeroNameList.Contains(TempSoldierName))
                {
                    if (!m_HeroName.Contains(TempSoldierName))
                    {
                        CurSoldierClip._StagePointsprite.gameObject.SetActive(false);
                        CurSoldierClip._HeroNameLabel.color = Color.green;
                    }
                    else
                    {
                        CurSoldierClip._StagePointsprite.gameObject.SetActive(true);
                        CurSoldierClip._HeroNameLabel.color = Color.green;
                        CurConditionExistLst.Add(TempSoldierName);
                    }
                }
                else
                {
                    CurSoldierClip._StagePointsprite.gameObject.SetActive(false);
                    CurSoldierClip._HeroNameLabel.color = new Color(0.153f, 0.13f, 0.123f, 1.0f);
                }
            }
            //判断羁绊个数是否相等
            if (CurConditionExistLst.Count == index)
            {
                for (int j = 0; j < _goArrFetterState.Length; j++)
                {
                    SCR_HeroCurFetterPicture HeroCurFetter = _goArrFetterState[j].GetComponent<SCR_HeroCurFetterPicture>();
                    // Slot labels hold the raw hero names written by ShowHeroList, and this check
                    // compares against those names.
                    if (CurConditionExistLst.Contains(HeroCurFetter._HeroNameLabel.text))
                    {
                        HeroCurFetter._ExtraLeaderShipLevel.gameObject.SetActive(true);
                        HeroCurFetter._goHeroFetterBg.SetActive(true);
                        HeroCurFetter._ExtraLeaderShipLevel.text = ExtraNum + "%";
                    }
                }
            }

            // Row grids and the wall grid reposition on their next update so the new children are
            // laid out.
            HeroFetterList._goGrid.GetComponent<UIGrid>().repositionNow = true;
            m_HeroFetterWall.Add(HeroFetterListPrefab);
        }
        m_HeroFetterGrid.repositionNow = true;
        // Re-enables scrolling now that the wall has its content.
        m_HeroFetterScrollView.enabled = true;


    }

    public void DestroyHeroFetterList()
    {
        // Destroys each row that CreatNewHeroFetterList created for the wall.
        if (m_HeroFetterWall.Count > 0)
        {
            for (int i = 0; i < m_HeroFetterWall.Count; i++)
            {
                Destroy(m_HeroFetterWall[i]);
            }
        }     
    }

    private void ScrollViewAdvanceLeft(GameObject go)
    {
        // Moving left shifts the grid right by ten cell widths, which is one page. Nothing happens
        // on the first page.
        if (m_uClickNum - 1 >= 0)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            m_uClickNum = m_uClickNum - 1;
            Vector3 vect = _goGrid.transform.localPosition;
            vect.x = vect.x + m_grid.cellWidth * 10;
            _goGrid.transform.localPosition = vect;
        }

    }
    private void ScrollViewAdvanceRight(GameObject go)
    {
        // Stops on the last page. When m_uClickMax is 0 or 1, the grid never moves right.
        if (m_uClickNum + 1 <= m_uClickMax - 1)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            m_uClickNum = m_uClickNum + 1;
            Vector3 vect = _goGrid.transform.localPosition;
            vect.x = vect.x - m_grid.cellWidth * 10;
            _goGrid.transform.localPosition = vect;
        }
    }

    public static SCR_CurFetterStateWndMgr f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    private void ShowHeroList(List<string> lstHeroName)
    {

        // Leadership values are fetched before the lists are built. Names here are only appended,
        // so a repeated event adds them again.
        CSHeroFetterProperty.GetAllLeaderShipValue();
        if (lstHeroName.Count > 0)
        {
            // Each received name is recorded as unlocked and gets a hero picture at 0.8 scale in
            // the paged grid.
            for (int i = 0; i < lstHeroName.Count; i++)
            {
                m_AllUnLockedHeroNameList.Add(lstHeroName[i]);
                GameObject uiHeroArray = CSPrefabMgr.CreateGameObject("HeroPicture");
                uiHeroArray.transform.parent = _goGrid.transform;
                uiHeroArray.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                uiHeroArray.transform.position = Vector3.zero;
                CSHeroData HeroData = CSHeroData.GetHeroData(lstHeroName[i]);
                CSCardSpriteCfg CSCardSpr = CSCardSpriteCfg.GetData(lstHeroName[i]);
                string OutQuality = CSStageCfg.GetData(HeroData.f_uHeroStage).f_sOutBattleQuality;

                string TempOutHeroRes = CSCardSpr.f_sDeathSprite;
                int level = HeroData.f_uCurHeroLevel;
                int StarLv = HeroData.f_uStarLevel;
                float HeroItemScale = CSBaseScaleValueCfg.GetData("英雄列表头像缩放").f_fItemScale;
                SCR_HeroPicture script = uiHeroArray.GetComponent<SCR_HeroPicture>();
                script._spriteClickName.spriteName = "透明贴图";
                script.InitHeroPicture(TempOutHeroRes, OutQuality, level,StarLv, HeroItemScale,false,lstHeroName[i],false);
                m_HeroFetterListObj.Add(uiHeroArray);
            }
            m_grid.repositionNow = true;

            // Integer division truncates first, so CeilToInt returns the floor, and the remainder
            // check below adds the last partial page. With 23 heroes, 23/10 = 2 and x = 2.3, so
            // m_uClickMax becomes 3; with 20 heroes it stays at 2.
            m_uClickMax = Mathf.CeilToInt(lstHeroName.Count / 10);
            float x = lstHeroName.Count / 10.0f;
            if (x - m_uClickMax > 0)
                m_uClickMax++;
        }

        //读取锁定的格子
        int j = 0;
        // Rebuilds each slot from the stored seat data, slot index to hero name.
        for (int i = 0; i < _goArrFetterState.Length; i++)
        {
            SCR_HeroCurFetterPicture HeroCurFetter = _goArrFetterState[i].GetComponent<SCR_HeroCurFetterPicture>();
            // A slot is filled only when m_dicHeroFetterData holds a non-empty name for its index.
            // Otherwise the slot is shown empty with the transparent sprite.
            if (CSHeroFetterProperty.m_dicHeroFetterData != null && CSHeroFetterProperty.m_dicHeroFetterData.ContainsKey(i) && CSHeroFetterProperty.m_dicHeroFetterData[i] != "")
            {
                HeroCurFetter._HeroNameLabel.text = CSHeroFetterProperty.m_dicHeroFetterData[i];
                m_HeroName.Add(CSHeroFetterProperty.m_dicHeroFetterData[i]);
                HeroCurFetter._spriteHeroName.spriteName = CSCardSpriteCfg.GetData(CSHeroFetterProperty.m_dicHeroFetterData[i]).f_sDeathSprite;
                HeroCurFetter._goHeroFetterBg.SetActive(true);
                j += CSHeroFetterCfg.GetData(CSHeroFetterProperty.m_dicHeroFetterData[i]).f_uHeroLeaderShipValue;
            }
            else
            {
                HeroCurFetter._spriteHeroName.spriteName = "透明贴图";
                HeroCurFetter._HeroNameLabel.text = "";
                HeroCurFetter._goHeroFetterBg.SetActive(false);
            }
        }
        // A new HeroLeaderShip object is created on each call and placed at a fixed offset under
        // this window.
        GameObject HeroLeaderShip = CSPrefabMgr.CreateGameObject("HeroLeaderShip");
        HeroLeaderShip.transform.parent = this.gameObject.transform;
        HeroLeaderShip.transform.localScale = Vector3.one;
        HeroLeaderShip.transform.localPosition = new Vector3(-316, -90, 0);
        m_HeroLeaderShip = HeroLeaderShip;

        // Fetter state is evaluated only after m_HeroName holds the seated names.
        CheckCurHeroFetter();
    }

    // 检查行军布阵界面是否满足组合
    public void CheckCurHeroFetter()
    {
        // The leadership total is the plain sum of each seated hero's configured value.
        int CurHeroLeaderShip = 0;
        for (int i = 0; i < m_HeroName.Count; i++)
        {
            CurHeroLeaderShip+= CSHeroFetterCfg.GetData(m_HeroName[i]).f_uHeroLeaderShipValue;
        }
        m_uHeroLeaderShipTotal = CurHeroLeaderShip;

        // 记录各个羁绊的类型 的英雄数量
        List<string> Knot = CSHeroFetterExtraPropertyCfg.GetFetterSkillName();
        // For each fetter size (Knot index i, size i + 2), groups the seated heroes by their group
        // value for that size from CSHeroFetterCfg. Only i from 0 to 3 fill groups; any further
        // Knot entry gets an empty map.
        Dictionary<int, Dictionary<int, List<string>>> SkillArr = new Dictionary<int, Dictionary<int, List<string>>>();
        for (int i = 0; i < Knot.Count; i++)
        {
            Dictionary<int, List<string>> SkillTempDic = new Dictionary<int, List<string>>();
            for (int j = 0; j < m_HeroName.Count; j++)
            {
                List<string> HerrNameLst = new List<string>();
                if (i == 0)
                {
                    if (!SkillTempDic.ContainsKey(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uTwoFetterValue))
                    {
                        HerrNameLst.Add(m_HeroName[j]);
                        SkillTempDic.Add(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uTwoFetterValue, HerrNameLst);
                    }
                    else
                    {
                        SkillTempDic[CSHeroFetterCfg.GetData(m_HeroName[j]).f_uTwoFetterValue].Add(m_HeroName[j]);
                    }
                }
                if (i == 1)
                {
                    if (!SkillTempDic.ContainsKey(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uThreeFetterValue))
                    {
                        HerrNameLst.Add(m_HeroName[j]);
                        SkillTempDic.Add(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uThreeFetterValue, HerrNameLst);
                    }
                    else
                    {
                        SkillTempDic[CSHeroFetterCfg.GetData(m_HeroName[j]).f_uThreeFetterValue].Add(m_HeroName[j]);
                    }
                }
                if (i == 2)
                {
                    if (!SkillTempDic.ContainsKey(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uFourFetterValue))
                    {
                        HerrNameLst.Add(m_HeroName[j]);
                        SkillTempDic.Add(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uFourFetterValue, HerrNameLst);
                    }
                    else
                    {
                        SkillTempDic[CSHeroFetterCfg.GetData(m_HeroName[j]).f_uFourFetterValue].Add(m_HeroName[j]);
                    }
                }
                if (i == 3)
                {
                    if (!SkillTempDic.ContainsKey(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uFiveFetterValue))
                    {
                        HerrNameLst.Add(m_HeroName[j]);
                        SkillTempDic.Add(CSHeroFetterCfg.GetData(m_HeroName[j]).f_uFiveFetterValue, HerrNameLst);
                    }
                    else
                    {
                        SkillTempDic[CSHeroFetterCfg.GetData(m_HeroName[j]).f_uFiveFetterValue].Add(m_HeroName[j]);
                    }
                }
            }
            SkillArr.Add(i, SkillTempDic);
        }

        // 获取该类型羁绊的英雄是否都存在
        Dictionary<int, bool> totalfetter = new Dictionary<int, bool>();
        for (int i = 0; i < Knot.Count; i++)
        {
            totalfetter[i] = false;
        }
        for (int i = 0; i < SkillArr.Count; i++)
        {
            // A fetter is active when one group value from 0 to 11 has exactly i + 2 seated
            // heroes. For i = 1, three heroes sharing f_uThreeFetterValue give 3 - 1 = 2. Four
            // heroes sharing a two-value do not trigger i = 0, and group values outside 0 to 11
            // never count.
            for (int j = 0; j < 12; j++)
            {
                if (SkillArr[i].ContainsKey(j))
                {
                    if (SkillArr[i][j].Count - i == 2)
                    {
                        totalfetter[i] = true;
                    }
                }
            }
        }
       
        //添加或者移除技能名字
        for (int i=0;i<totalfetter.Count;i++)
        {
            if (totalfetter[i])
            {
                if (!CSHeroFetterProperty.ms_HeroFetterSkill.ContainsValue(Knot[i]))
                {
                    CSHeroFetterProperty.ms_HeroFetterSkill.Add(i, Knot[i]);
                }
            }
            else
            {
                if (CSHeroFetterProperty.ms_HeroFetterSkill.ContainsValue(Knot[i]))
                {
                    CSHeroFetterProperty.ms_HeroFetterSkill.Remove(i);
                }
            }
        }

        // Pushes the new leadership total, then shows the extra HP ratio as a percent, so 0.05 is
        // shown as 5%. A ratio of zero or less clears the label.
        CSHeroFetterProperty.RefreshCurHeroLeaderValue(CurHeroLeaderShip);
        float heroFetterExtraHpToSelectFight = CSHeroFetterProperty.GetHeroFetterExtraHpToSelectFight();
        string curHeroFetter = "";
        if (heroFetterExtraHpToSelectFight > 0)
        {
            curHeroFetter = "羁绊:上阵兵种血量+" + heroFetterExtraHpToSelectFight * 100 + "%";
        }
        _goHeroFetterEffectLabel.text = curHeroFetter;
    }

    private void CloseHeroFetterWnd(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        // Fetter settings are sent before the window is destroyed, and the destroy also runs
        // OnDestroy.
        CSHeroFetterProperty.SendHeroFetterSetData();
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.ShowHeroListCurStateEvent -= ShowHeroList;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see and change the same seated names.
    /// </summary>
    public List<string> f_HeroName
    {
        get
        {
            return m_HeroName;
        }
    }
    public List<GameObject> f_HeroFetterList
    {
        get
        {
            return m_HeroFetterList;
        }
    }
    public List<GameObject> f_HeroFetterListObj
    {
        get
        {
            return m_HeroFetterListObj;
        }
    }

    public List<GameObject> f_HeroCoverObjlst
    {
        get
        {
            return m_HeroCoverObjlst;
        }
    }

    public List<string> f_AllUnLockedHeroNameList
    {
        get
        {
            return m_AllUnLockedHeroNameList;
        }
    }
    /// <summary>
    /// Lets slot objects be turned back into slot indexes, as set up in Awake.
    /// </summary>
    public Dictionary<GameObject, int> f_dicHeroFetterIndex
    {
        get
        {
            return m_dicHeroFetterIndex;
        }
    }

    /// <summary>
    /// Value from the last CheckCurHeroFetter; 0 before it runs.
    /// </summary>
    public int f_uHeroLeaderShipTotal
    {
        get
        {
            return m_uHeroLeaderShipTotal;
        }
    }
    /// <summary>
    /// Set from outside. CreatNewHeroFetterList reads it when Start runs, and a later change does
    /// not update the covers.
    /// </summary>
    public float f_uInitialSeat
    {
        get
        {
            return m_uInitialSeat;
        }
        set
        {
            m_uInitialSeat = value;
        }
    }
    /// <summary>
    /// Last HeroLeaderShip object created by ShowHeroList; null before it runs.
    /// </summary>
    public GameObject f_HeroLeaderShip
    {
        get
        {
            return m_HeroLeaderShip;
        }
    }
}
