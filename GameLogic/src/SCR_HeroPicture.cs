/*
 * Drives one hero icon cell in the panel managed by SCR_CurFetterStateWndMgr, or a battle portrait
 * when InitHeroPicture gets bShowClick. Clicking a normal cell highlights it and builds a fetter
 * wall for that hero. Pressing creates a "HeroCurState" drag copy under the manager's transform,
 * and Update moves it with the mouse. On release, CheckWhetherMatch drops the hero into any slot
 * within 30 units, keeping CSHeroFetterProperty.m_dicHeroFetterData and the manager's f_HeroName
 * in step. It also empties the hero's earlier slot and asks the manager to rebuild its lists. In
 * battle-portrait mode, press opens a CSShowHero preview and release destroys it and sets time
 * scale back to 1.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Common.Icon;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Item.Hero;
using GameLogic.Scene;

public class SCR_HeroPicture : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake sets this, and OnDestroy never clears it.
    /// </summary>
    public static SCR_HeroPicture ms_instance = null;
    public GameObject _goHeroLeaderShipBg;                          //戴在头上的领导力ShipBg
    public GameObject[] _goStartLevel;                              //雇佣兵星级
    public GameObject _goHeroLevelLabel;                            //雇佣兵等级
    public GameObject _goShowCardProgress;

    public UISprite _HeroLeaderShipSprite;
    public UISprite _spriteClickName;                               //兵种名字图标
    public UILabel _goLevelLabel;                                   //等级标签
    public UILabel _HeroLeaderShipValueLabel;                       //领导力值
    public UILabel _HeroNameTag;                                    //兵种名字

    public Transform _goCommonBaseHeroParent;                       //雇佣兵父体节点

    /// <summary>
    /// Set on press to arm a drag. Update starts dragging on a frame where this flag and a
    /// left-button-down are both true.
    /// </summary>
    private bool m_bCheckObjState = false;
    private bool m_bBeginDragNow = false;           

    private Vector3 m_vecPosDragFirst = new Vector3(0, 0, 0);
    private Vector3 m_vecPosNext = Vector3.zero;           

    private GameObject m_goCommonHero;              //雇佣兵Icon
    private GameObject m_goCurState;                //为了方便拖动所创建实例
    private GameObject m_goCurFetter;               //当前拖动的兵种名字在Wall上的实例Text
    private GameObject m_goCurHeroFetter;           //要替换的兵种名字Wall上的实例Text
    private Transform m_UIRootTrans;
    private Transform m_Camera;

    /// <summary>
    /// Slot index that already holds the dragged hero, found by CheckWhetherexist. It is only
    /// meaningful while m_goCurHeroFetter is non-null.
    /// </summary>
    private int m_uNumDexJ;                         //当前拖动的兵种名字在list中的索引值

    private string m_sHeroName;

    /// <summary>
    /// Set from bShowClick in InitHeroPicture. It turns click into a no-op and makes press and
    /// release show and hide the battle hero preview.
    /// </summary>
    private bool m_bShowHeroClick;             

    void Awake()
    {
        if(ms_instance == null)
        {
            ms_instance = this;
        }
    }
    void Start()
    {
        // NGUI delivers these events only through the object's collider, which InitHeroPicture
        // turns on or off.
        UIEventListener.Get(gameObject).onClick = ShowHeroFetter;
        UIEventListener.Get(gameObject).onPress = ShowHeroPress;
        if(SCR_CurFetterStateWndMgr.f_instance != null)
        {
          
            // The drag copy is parented to this transform, and every drag position is converted
            // into its local space.
            m_UIRootTrans = SCR_CurFetterStateWndMgr.f_instance.transform;
            
        }
        // A GameObject tagged GUICamera must exist when Start runs, because its transform is read
        // straight away.
        m_Camera = GameObject.FindGameObjectWithTag("GUICamera").transform;   
    }

    #region 点击并拖动Hero 的小Icon实现
    public void ShowHeroFetter(GameObject go)
    {
        // Battle portraits react only to press and release.
        if (m_bShowHeroClick) return;
       
        //清空当前CurHeroFetterList
        if (SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList != null)
        {
            for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList.Count; i++)
            {
                Destroy(SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList[i]);
            }
        }

        //清空CurHero 名字图标
      
        for (int j = 0; j < SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterListObj.Count;j++ )
        {
            // Clears the highlight sprite on every cell in the manager's list, so after the next
            // line only the clicked cell is highlighted.
            SCR_HeroPicture mHeroPicture = SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterListObj[j].GetComponent<SCR_HeroPicture>();
            mHeroPicture._spriteClickName.spriteName = "";
        }
        _spriteClickName.spriteName = "兵种品质白";
        
        // The name comes from the hidden tag label that InitHeroPicture fills; empty cells have
        // their collider off, so they never get here.
        string HeroName = _HeroNameTag.text;
        m_sHeroName = HeroName;
        UpdateHeroFetterWall(HeroName);
    }

    public void ShowHeroPress(GameObject go,bool IsPress)
    {
        if (IsPress)//按下
        {
            if (m_bShowHeroClick)
            {
                m_sHeroName = SCR_BattleDuration.f_instance.f_sHeroName;
                // The star count comes from the next wood level's row. For example, ms_uWoodLevel
                // 2 reads row 3 of CSWoodLevelAwardHeroCfg.
                int uStarLevel = CSWoodcutting.ms_uWoodLevel + 1;
                int uStarInt = CSWoodLevelAwardHeroCfg.GetData(uStarLevel).f_uHeroStar;
                CSShowHero.f_instance.SetShowHero(1, false, m_sHeroName, uStarInt,false,"Hero",true,true,false,true);
                return;
            }
            string HeroName = _HeroNameTag.text;
            m_sHeroName = HeroName;
            // Converts the mouse from screen space through the GUI camera into the root's local
            // space, so the drag copy starts under the cursor.
            Vector3 vec = m_Camera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            GameObject goCurState = CSPrefabMgr.CreateGameObject("HeroCurState");
            goCurState.transform.parent = m_UIRootTrans;
            goCurState.transform.localScale = Vector3.one;
            Vector3 pos = (m_UIRootTrans.InverseTransformPoint(vec));
            goCurState.transform.localPosition = pos;
            // With its collider off, the drag copy does not catch touch events meant for the panel
            // underneath.
            goCurState.GetComponent<BoxCollider>().enabled = false;
            goCurState.GetComponent<UISprite>().spriteName = "透明贴图";
            SCR_HeroCurFetterState mHeroCurFetterState = goCurState.GetComponent<SCR_HeroCurFetterState>();
            mHeroCurFetterState._spriteHeroName.spriteName = CSCardSpriteCfg.GetData(HeroName).f_sDeathSprite;
            mHeroCurFetterState._HeroNamelLabel.text = HeroName;
            mHeroCurFetterState._HeroLeaderShipValueLabel.text = CSHeroFetterCfg.GetData(HeroName).f_uHeroLeaderShipValue.ToString();
            mHeroCurFetterState._goHeroLeaderShip.GetComponent<UISprite>().spriteName = CSAptitudetionDataCfg.GetData(CSHeroFetterCfg.GetData(HeroName).f_uHeroLeaderShipValue).f_sAptitudetionPicture;
            m_vecPosDragFirst = go.transform.position;
            // Kept for Update and for CheckWhetherMatch, which destroys it on release.
            m_goCurState = goCurState;
            m_bCheckObjState = true;
        }
        else//抬起
        {
            if (m_bShowHeroClick)//Battlepanel 里面的头像
            {
                if (SCR_ShowHero.f_instance != null)
                {
                    // Closes the preview opened on press, then resets the static show flag and
                    // time scale.
                    Destroy(SCR_ShowHero.f_instance.gameObject);
                    CSShowHero.ms_bControlShowHero = false;
                    SCR_GameMain.SetTimeScale(1);
                }
            }
        }
    }
   
    void Update()
    {
        if (m_bCheckObjState == true && Input.GetMouseButtonDown(0))
        {
            // Records, before the drag begins, which slot (if any) already holds this hero.
            CheckWhetherexist();
            m_bBeginDragNow = true;
        }
        if(m_bBeginDragNow)
        {
            // The event argument is always MouseMove, so the copy follows the cursor every frame.
            // The sender parameter is not used; m_goCurState is moved instead.
            DragBeginMouseMove(m_goCurState, EventType.MouseMove);
        }
    }

    void CheckWhetherexist()
    {
        m_goCurHeroFetter = null;
        // If the name appears in several slots, the last match sets m_goCurHeroFetter and
        // m_uNumDexJ.
        for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance._goArrFetterState.Length; i++)
        {
            SCR_HeroCurFetterPicture mHeroCurFetterPicture = SCR_CurFetterStateWndMgr.f_instance._goArrFetterState[i].transform.GetComponent<SCR_HeroCurFetterPicture>();
            if (mHeroCurFetterPicture._HeroNameLabel.text == m_sHeroName)
            {
                m_goCurHeroFetter = SCR_CurFetterStateWndMgr.f_instance._goArrFetterState[i];
                m_uNumDexJ = i;
            }
        }
    }

    void DragBeginMouseMove(GameObject sender, EventType e)
    {
        if (e == EventType.MouseMove)
        {
            Vector3 vec = m_Camera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            m_vecPosNext = (m_UIRootTrans.InverseTransformPoint(vec)) ;
            m_goCurState.transform.localPosition = m_vecPosNext;
        }
        // A left-button release ends the drag and resolves the drop in the same frame.
        if (Input.GetMouseButtonUp(0))
        {
            m_bCheckObjState = false;
            m_bBeginDragNow = false;
            CheckWhetherMatch();
        }
       
    }
    
    void CheckWhetherMatch()
    {
        // Slot positions are local to the fetter parent, so the parent's offset is added before
        // comparing. Example: parent at (100,0) and slot at (50,20) give (150,20). A copy at
        // (170,40) is 20 off on each axis, which is within 30, so it hits.
        Vector3 vec = SCR_CurFetterStateWndMgr.f_instance._goHeroFetterParent.transform.localPosition;
        for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance._goArrFetterState.Length; i++)
        {
            //用于记录所有HeroFetterSprite的坐标
            Vector3[] vecPosStage = new Vector3[12];
            Vector3 vecPosNext = Vector3.zero;
            vecPosStage[i] = SCR_CurFetterStateWndMgr.f_instance._goArrFetterState[i].transform.localPosition;
            vecPosNext = m_goCurState.transform.localPosition;
          
            SCR_HeroCurFetterPicture mHeroCurFetterPicture = SCR_CurFetterStateWndMgr.f_instance._goArrFetterState[i].transform.GetComponent<SCR_HeroCurFetterPicture>();
            // Only the first f_uInitialSeat slots accept a drop; with 3, only indices 0 to 2 can
            // match. Every slot that passes both tests is filled.
            if (Mathf.Abs(vecPosNext.x -vecPosStage[i].x - vec.x) <= 30 && Mathf.Abs(vecPosNext.y -vecPosStage[i].y - vec.y)<= 30
                && i <= (SCR_CurFetterStateWndMgr.f_instance.f_uInitialSeat - 1))
            {
                mHeroCurFetterPicture._spriteHeroName.spriteName = CSCardSpriteCfg.GetData(m_sHeroName).f_sDeathSprite;
                mHeroCurFetterPicture._HeroNameLabel.text = m_sHeroName;
                mHeroCurFetterPicture._goHeroFetterBg.SetActive(true);
                // The dictionary maps slot index to hero name, and f_HeroName lists placed names.
                // Replacing a slot's occupant removes the old name before adding the new one,
                // which keeps the two in step.
                if (CSHeroFetterProperty.m_dicHeroFetterData.ContainsKey(i))
                {
                    SCR_CurFetterStateWndMgr.f_instance.f_HeroName.Remove(CSHeroFetterProperty.m_dicHeroFetterData[i]);
                    CSHeroFetterProperty.m_dicHeroFetterData[i] = mHeroCurFetterPicture._HeroNameLabel.text;
                    SCR_CurFetterStateWndMgr.f_instance.f_HeroName.Add(CSHeroFetterProperty.m_dicHeroFetterData[i]);
                }
                else
                {
                    CSHeroFetterProperty.m_dicHeroFetterData.Add(i, mHeroCurFetterPicture._HeroNameLabel.text);
                    SCR_CurFetterStateWndMgr.f_instance.f_HeroName.Add(CSHeroFetterProperty.m_dicHeroFetterData[i]);
                }
                // If the hero already sat in a different slot, that slot's label, sprite,
                // background and dictionary entry are cleared, so the hero moves instead of being
                // doubled. Dropping on its own slot just rewrites it.
                if (m_goCurHeroFetter != null)
                {
                    if (i != m_uNumDexJ)
                    {
                        SCR_HeroCurFetterPicture mHeroCurFetterPicture1 = m_goCurHeroFetter.GetComponent<SCR_HeroCurFetterPicture>();
                        mHeroCurFetterPicture1._HeroNameLabel.text = "";
                        mHeroCurFetterPicture1._spriteHeroName.spriteName = "透明贴图";
                        mHeroCurFetterPicture1._goHeroFetterBg.SetActive(false);
                        if (CSHeroFetterProperty.m_dicHeroFetterData.ContainsKey(m_uNumDexJ))
                        {
                            SCR_CurFetterStateWndMgr.f_instance.f_HeroName.Remove(CSHeroFetterProperty.m_dicHeroFetterData[m_uNumDexJ]);
                            CSHeroFetterProperty.m_dicHeroFetterData.Remove(m_uNumDexJ);
                        }
                    }
                }
            }
           
        }

        // Runs whether or not any slot matched. The wall is rebuilt only if one was built before,
        // and the drag copy is always destroyed.
        SCR_CurFetterStateWndMgr.f_instance.CheckCurHeroFetter();
        SCR_CurFetterStateWndMgr.f_instance.DestroyHeroFetterList();
        SCR_CurFetterStateWndMgr.f_instance.CreatNewHeroFetterList();
        if(m_goCurFetter != null)
        {
            UpdateHeroFetterWall(m_sHeroName);
        }
        Destroy(m_goCurState);
    }

   
    #endregion


    /// <summary>
    /// Destroys the earlier walls and gets the number of fetter groups for the hero; zero or less
    /// shows a wave message and builds nothing. Otherwise it creates one HeroFetterLabel under the
    /// manager, adds one load-way entry per configured way, and adds a small window of hero chips
    /// for each group in m_HeroFetterListWall.
    /// </summary>
    public void UpdateHeroFetterWall(string HeroName)
    {
        //更具HeroName时刻更新当前渲染
        if(SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList != null)
        {
            for (int j = 0; j < SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList.Count; j++)//清除所有上一次点击的时候生成的HeroFetterList
            {
                Destroy(SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList[j]);
            }
        }
        
        int uHeroExtricateTotalNum = CSHeroFetterProperty.CurFetterExistTotalNum(HeroName);
        if(uHeroExtricateTotalNum <= 0)
        {
            CSShowWaveLabel.ShowWaveLabel("该兵种无相关羁绊关系", new Vector3(0, 0, 0), false);

            return;
        }
        GameObject goHeroFetterLabel = CSPrefabMgr.CreateGameObject("HeroFetterLabel");

        goHeroFetterLabel.transform.parent = SCR_CurFetterStateWndMgr.f_instance.gameObject.transform;
        goHeroFetterLabel.transform.localScale = Vector3.one;
        goHeroFetterLabel.transform.localPosition = Vector3.zero;
        SCR_HeroCurFetterLabel mHeroCurFetterLabel = goHeroFetterLabel.GetComponent<SCR_HeroCurFetterLabel>();
        mHeroCurFetterLabel._goGrid.transform.localPosition = new Vector3(-20, 135, 0);
        mHeroCurFetterLabel._goNextFunction.SetActive(true);
        mHeroCurFetterLabel._HeroName.text = HeroName.ToString();

        string[] LoadWay = CSHeroFetterCfg.GetData(HeroName).f_ArrsGetLoadWay;
        for (int k = 0; k < LoadWay.Length; k++)
        {
            GameObject HeroFetterLoadWay = CSPrefabMgr.CreateGameObject("HeroFetterLoadWay");
            HeroFetterLoadWay.transform.parent = mHeroCurFetterLabel._LoadWayGrid.transform;
            HeroFetterLoadWay.transform.localScale = Vector3.one;
            SCR_HeroFetterLoadWay mHeroFetterLoadWay = HeroFetterLoadWay.GetComponent<SCR_HeroFetterLoadWay>();
            mHeroFetterLoadWay.HeroGetWay(LoadWay[k]);
        }
        // Reads m_HeroFetterListWall[0] up to [count-1], so the count from CurFetterExistTotalNum
        // must not exceed that list's size.
        for (int i = 0; i < uHeroExtricateTotalNum; i++)
        {
            GameObject goHeroFetterListSmallWnd = CSPrefabMgr.CreateGameObject("HeroFetterListSmallWnd");
            goHeroFetterListSmallWnd.transform.parent = mHeroCurFetterLabel._goGrid.transform;
            goHeroFetterListSmallWnd.transform.localScale = Vector3.one;
            goHeroFetterListSmallWnd.transform.localPosition = Vector3.zero;
            BoxCollider mFetterListBoxCollider = goHeroFetterListSmallWnd.GetComponent<BoxCollider>();
            mFetterListBoxCollider.enabled = false;
            SCR_HeroFetterListSmallWnd mHeroFetterLabel = goHeroFetterListSmallWnd.GetComponent<SCR_HeroFetterListSmallWnd>();
            int Num = CSHeroFetterProperty.m_HeroFetterListWall[i].Count;
            mHeroFetterLabel._HeroFetterWallSpecialEffect.transform.gameObject.SetActive(true);
            // A group size of 5 gets one sprite and sizes 2 or 3 get another; any other size keeps
            // the prefab's sprite.
            if(Num == 5)
            {
                mHeroFetterLabel._HeroFetterWallSpecialEffect.spriteName = "资质_金";
                
            }
            else if(Num == 2 || Num == 3)
            {
                mHeroFetterLabel._HeroFetterWallSpecialEffect.spriteName = "资质_银";
            }
            mHeroFetterLabel._HeroFetterLabel.text = "元素" + Num + "人组";//羁绊标签
            mHeroFetterLabel._HeroFetterLabel.gameObject.SetActive(false);

            float uExtraValue = 0;

            List<string> ExtraSkill = CSHeroFetterExtraPropertyCfg.GetFetterSkillName();
            // The bonus skill is picked by group size minus 2, so size 2 reads entry 0 and size 3
            // reads entry 1. The value is scaled to a percent, so 0.15 shows as 15.
            uExtraValue = CSHeroFetterExtraPropertyCfg.GetData(ExtraSkill[Num - 2]).f_uExtraValue * 100;
            mHeroFetterLabel._HeroFetterTriggerEffectlabel.text = "触发效果: 领导力+" + uExtraValue+ "%";

            mHeroFetterLabel._HeroFetterTriggerEffectlabel.transform.gameObject.transform.localPosition = new Vector3(-110, -44, 0);
            for (int j = 0; j < CSHeroFetterProperty.m_HeroFetterListWall[i].Count; j++)
            {
                GameObject goHeroCurFetterChip = CSPrefabMgr.CreateGameObject("HeroCurFetterChip");
                goHeroCurFetterChip.transform.parent = mHeroFetterLabel._goGrid.transform;
                goHeroCurFetterChip.transform.localScale = Vector3.one;
                goHeroCurFetterChip.transform.localPosition = Vector3.zero;
                SCR_HeroCurFetterClip mHeroCurFetterClip = goHeroCurFetterChip.GetComponent<SCR_HeroCurFetterClip>();
                string sHeroName = CSHeroFetterProperty.m_HeroFetterListWall[i][j];

                mHeroCurFetterClip._HeroNameLabel.text = CSSoldierCfg.GetData(sHeroName).f_sDisplayName;
                mHeroCurFetterClip._StagePointsprite.gameObject.SetActive(false);
                // The line width follows the internal name's length, not the display name: a
                // 4-character name gives 4 * 28 = 112.
                int AttNameLenth = sHeroName.Length;
                mHeroCurFetterClip._goStageLine.GetComponent<UISprite>().width = AttNameLenth * 28;;
                // Unlocked heroes are shown green, and those also placed in a slot get the stage
                // point. Locked heroes get a dark color and no point.
                if (SCR_CurFetterStateWndMgr.f_instance.f_AllUnLockedHeroNameList.Contains(sHeroName))
                {
                    if(SCR_CurFetterStateWndMgr.f_instance.f_HeroName.Contains(sHeroName))
                    {
                        mHeroCurFetterClip._HeroNameLabel.color = Color.green;
                        mHeroCurFetterClip._StagePointsprite.gameObject.SetActive(true);
                    }else
                    {
                        mHeroCurFetterClip._HeroNameLabel.color = Color.green;
                    }
                }
                else
                {
                    mHeroCurFetterClip._StagePointsprite.gameObject.SetActive(false);
                    mHeroCurFetterClip._HeroNameLabel.color = new Color(0.153f, 0.13f, 0.123f);
                }
            }
            mHeroFetterLabel._goGrid.GetComponent<UIGrid>().repositionNow = true;
            // The same wall object is added to f_HeroFetterList once per group.
            m_goCurFetter = goHeroFetterLabel;
            SCR_CurFetterStateWndMgr.f_instance.f_HeroFetterList.Add(m_goCurFetter);
        }

    }

   
    /// <summary>
    /// Sets up the cell: level label, stars, named or empty look, battle-portrait mode, and the
    /// shared base hero icon.
    /// </summary>
    public void InitHeroPicture(string sImgId, string sHeroQuality, int uLevel, int uStarLevel, float fScale, bool ChangeCurState = false, string sHeroName = "",bool bShowClick = false)
    {
        _goLevelLabel.text = uLevel.ToString();

        for (int i = 0; i < _goStartLevel.Length; i++)
        {
            // Shows the first uStarLevel star objects; 3 with five objects shows three and hides
            // two.
            _goStartLevel[i].SetActive(i < uStarLevel);
        }
        BoxCollider mBoxCollider = this.gameObject.GetComponent<BoxCollider>();
        // A non-empty name makes the cell clickable and draggable. An empty name disables the
        // collider, so it gets no events.
        if (sHeroName != "")
        {
            _goHeroLeaderShipBg.SetActive(true);
            _HeroLeaderShipValueLabel.text = CSHeroFetterCfg.GetData(sHeroName).f_uHeroLeaderShipValue.ToString();
            _HeroNameTag.text = sHeroName;
            _HeroNameTag.transform.gameObject.SetActive(false);
            mBoxCollider.enabled = true;
            // Named cells always use scale 1, whatever fScale was passed; this affects the base
            // hero created below.
            fScale = 1;
            _goHeroLevelLabel.SetActive(true);
            _HeroLeaderShipSprite.transform.gameObject.SetActive(true);
            _HeroLeaderShipSprite.spriteName = CSAptitudetionDataCfg.GetData(CSHeroFetterCfg.GetData(sHeroName).f_uHeroLeaderShipValue).f_sAptitudetionPicture;
        }
        else
        {
            _goHeroLevelLabel.SetActive(true);
            _goHeroLeaderShipBg.SetActive(false);
            _HeroNameTag.transform.gameObject.SetActive(false);
            _HeroLeaderShipSprite.transform.gameObject.SetActive(false);
            _HeroNameTag.text = "";
            _HeroLeaderShipValueLabel.text = "";
            _spriteClickName.spriteName = "透明贴图";
            mBoxCollider.enabled = false;
        }
        // Battle-portrait mode overrides both branches above: it re-enables the collider even for
        // an empty name and shows the battle hero's disabled sprite.
        if (bShowClick)
        {
            m_bShowHeroClick = true;
            _goShowCardProgress.SetActive(true);
            _goShowCardProgress.GetComponent<UISprite>().spriteName = CSCardSpriteCfg.GetData(SCR_BattleDuration.f_instance.f_sHeroName).f_sDisabledSprite;
            _goShowCardProgress.transform.localScale = new Vector3(fScale,fScale,fScale);
            mBoxCollider.enabled = true;
            _goHeroLevelLabel.SetActive(false);
            _goHeroLeaderShipBg.SetActive(false);
            _HeroNameTag.transform.gameObject.SetActive(false);
            _HeroNameTag.text = "";
            _HeroLeaderShipValueLabel.text = "";
            _spriteClickName.spriteName = "透明贴图";
        }
        else
        {
            m_bShowHeroClick = false;
            _goShowCardProgress.SetActive(false);
        }

        if (m_goCommonHero == null)
        {
            // Created once per cell, at the scale of the first call, and reused by later calls.
            m_goCommonHero = CSCommonBaseHero.f_instance.CreateCommonBaseHero(_goCommonBaseHeroParent, fScale);
        }
        CSCommonBaseHero.f_instance.InitCommonBaseHero(m_goCommonHero, sHeroQuality, sImgId, 2, true, ChangeCurState);
    }

    public UILabel f_goLevelLabel    //养成界面需要 专用
    {
        get
        {
            return _goLevelLabel;
        }
    }

    public string f_sHeroName
    {
        get { return m_sHeroName; }
    }
    public static SCR_HeroPicture f_instance
    {
        get { return ms_instance; }
    }

    void OnDestroy()
    {
        m_goCommonHero = null;
    }

  

}
