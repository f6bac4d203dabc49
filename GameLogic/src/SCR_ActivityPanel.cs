/*
 * Shows one activity's level page. SetActivityType stores the type and level count;
 * SetActivityBtnState builds the visible page of up to five levels plus their box, marks each cell
 * complete, unlocked or locked, then activates the panel so Start fills in the static texts.
 * Progress is a single layer count where every sixth layer is a box: layers 1 to 5 are levels 1 to
 * 5, layer 6 is box 1, layer 7 is level 6. Closing clears SCR_ActivityMgr's shared state; a box
 * claim rebuilds the panel through SCR_ActivityMgr.ShowActivityPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene.MainlineScene.Shop;
using GameLogic.Config;
using GameLogic.InitData;
using System;
using GameLogic.Common.Audio;

public class SCR_ActivityPanel : MonoBehaviour
{
    public GameObject _goColliderBg;
    public GameObject _goCloseBtn;
    public UIGrid _grid;
    public UITexture _ActivityIcon;
    public UISprite _ActivityTitle;
    public UILabel _ActivityDesc;
    public UISprite _ProductionIcon;
    public UILabel _ProductionCount;
    public UILabel _PowerRecovery;
    public GameObject _goIntegralShop;

    private static SCR_ActivityPanel ms_instance;
    private string m_sActivityType;
    /// <summary>
    /// Levels per box; each box adds one layer, so a page spans m_uBoxBase + 1 layers.
    /// </summary>
    private int m_uBoxBase;
    private int m_uLevelCount;
    private int m_uCompleteCount;

    /// <summary>
    /// Layers completed as passed to SetActivityBtnState; Start reads it, so Start has to run after
    /// that call, which the inactive creation ensures.
    /// </summary>
    private int m_uCurLayer;

    private List<SCR_ActivityLevel> m_lstActiviesLevel = new List<SCR_ActivityLevel>();
    private List<GameObject> m_lstGoDefenceHero = new List<GameObject>();

    public static bool m_bCheckActivityNum = false;

    
    public static SCR_ActivityPanel f_instance
    {
        get { return SCR_ActivityPanel.ms_instance; }
    }

    #region 生命周期

    void Awake()
    {
        ms_instance = this;
        m_uBoxBase = 5;
    }


    void Start()
    {
        SetStableInfo();
        UIEventListener.Get(_goCloseBtn).onClick = DoDestory;
        UIEventListener.Get(_goColliderBg).onClick = DoClickBg;
        UIEventListener.Get(_goIntegralShop).onClick = DoOpenIntegralShop;
    }


    private void DoClickBg(GameObject go = null)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        CSActivityBoxBubble.DestoryBubble();
    }

    private void DoDestory(GameObject go = null)
    {
        CSAudioMgr.PlaySound("关闭界面");
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true);

        // Clears the manager's shared state before destroying, so it no longer points at this
        // panel.
        SCR_ActivityMgr.ms_sActivityType = "";
        SCR_ActivityMgr.ms_goActivityPanel = null;

        DestoryPanel();
    }

    public void DestoryPanel()
    {
        CSActivityBoxBubble.DestoryBubble();

        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// 打开玩法商店
    /// </summary>
    /// <param name="go"></param>
    public void DoOpenIntegralShop(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        CSShopMgr.f_instance.CreateShopWnd("玩法商店");
    }

    #endregion

    #region 设置信息

    public void SetActivityType(string sType)
    {
        m_sActivityType = sType;

        m_uLevelCount = CSActivitiesPanelCfg.GetData(sType).f_uLevelCount;
    }

    /// <summary>
    /// 设置稳定的信息
    /// </summary>
    private void SetStableInfo()
    {
        CSActivitiesPanelCfg ActivityCfg = CSActivitiesPanelCfg.GetData(m_sActivityType);

        if (ActivityCfg == null) return;

        // 计算出重复的个数 1 2 3 4 1 2 3 5 1 2 3 4 1 2 3 6
        int nCount = m_uCurLayer - (m_uCurLayer / (m_uBoxBase + 1));

        CSActivitiesStudyAwardCfg activitiesStudyAwardCfg = null;

        if (nCount > 0)
        {
            activitiesStudyAwardCfg = CSActivitiesStudyAwardCfg.GetData(m_sActivityType, nCount);
        }

        string sPath = "Textures/NGUIBigIcon/HalfCharacter/" + ActivityCfg.f_sHemiProfile;//图片路径
        Texture ta = Resources.Load(sPath, typeof(Texture)) as Texture;

        _ActivityIcon.mainTexture = ta;
        _ActivityTitle.spriteName = ActivityCfg.f_sTitleName;
        _ActivityDesc.text = ActivityCfg.f_sDetailInfo.Replace("#n", "\n");
        // The icon always comes from the first level's award row, while the amount uses the row
        // for the levels cleared.
        _ProductionIcon.spriteName = CSActivitiesStudyAwardCfg.GetData(m_sActivityType, 1).f_sProductionItemIcon;

        int nNum = activitiesStudyAwardCfg == null ? 0 : activitiesStudyAwardCfg.f_uProductionItemNum;
        // Hourly yield: 3600 seconds over the study time, times the per-cycle amount, truncated; a
        // study time of 600 with 2 items shows 12.
        _ProductionCount.text = ((int)(3600f / ActivityCfg.f_uStudyTime * nNum)).ToString();

        switch (m_sActivityType)
        {
            case "NewGamingType":		//游戏厅
                 _PowerRecovery.text = "耐力值恢复速度:" + ActivityCfg.f_uRecovery.ToString() + "/s"; ;
                break;
            case "threeMinutes":		//难度猜机
                _PowerRecovery.text = "耐力值恢复速度:" + ChangeTimeFormat(GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_uPVPStaminaCD);
                break;
            case "FightGoldHill":		//金山之战
                int uTime = GameLogic.Scene.Mainline.CSMainlineMgr.f_instance.f_uSkillPointRecoverTime;
                _PowerRecovery.text = "技能点恢复速度:" + ChangeTimeFormat(uTime); ;
                break;
        }
        
        
    }

    //格式化时间显示
    private string ChangeTimeFormat(int uAllSeconds)
    {
        // Splits seconds into hours, minutes and seconds; seconds are dropped once there is an
        // hour, so 3605 shows one hour while 90 shows one minute thirty seconds.
        int uAllHours = uAllSeconds / 3600;
        int uAllMinutes = (uAllSeconds % 3600) / 60;
        int uAllRestSeconds = (uAllSeconds % 3600) % 60;

        if (uAllHours == 0)
        {
            if (uAllRestSeconds == 0)
            {
                return uAllMinutes + "分钟/点";
            }
            else
            {
                return uAllMinutes + "分钟" + uAllRestSeconds + "秒/点";
            }
        }
        else
        {
            if (uAllMinutes == 0)
            {
                return uAllHours + "小时/点";
            }
            else
            {
                return uAllHours + "小时" + uAllMinutes + "分钟/点";
            }
        }
    }

    /// <summary>
    /// 设置活动按键触发状态
    /// </summary>
    public void SetActivityBtnState(int uCompleteCount)
    {
        // Order matters: SetDiffficulityLevel fills m_lstActiviesLevel in layer order, which
        // SetCompleteState then indexes by position within the page.
        m_uCurLayer = uCompleteCount;

        SetDiffficulityLevel(uCompleteCount);
        SetCompleteState(uCompleteCount);

        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false);
        gameObject.SetActive(true);



        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "进入限时杀敌":
            case "进入BOSS战":
            case "进入打金山":
                CreateSimpleBtnWireFrame();
                break;
        }

    }

    /// <summary>
    /// 设置难度等级展示
    /// </summary>
    /// <param name="go"></param>
    private void SetDiffficulityLevel(int uCount)
    {
        // Picks the page holding the next layer: with 12 levels nMaxCount is 14, and a count of 7
        // shows levels 6 to 10 plus box 2. When all is cleared and the last layer is a box (10
        // levels, count 12), the count steps back one so the last page stays shown instead of an
        // empty one.
        int intervalValue = m_uBoxBase + 1;
        int nMaxCount = m_uLevelCount + m_uLevelCount / m_uBoxBase;
        int nNum = nMaxCount == uCount && uCount % intervalValue == 0 ? uCount - 1 : uCount;
        int nBaseLayer = ((nNum / intervalValue) * m_uBoxBase) + 1;
        int nRealMaxLayer = nBaseLayer + m_uBoxBase - 1;

        // The last page is cut at m_uLevelCount; it gets a box only if that level is a multiple of
        // m_uBoxBase.
        nRealMaxLayer = nRealMaxLayer >= m_uLevelCount ? m_uLevelCount : nRealMaxLayer;

        for (int i = nBaseLayer; i <= nRealMaxLayer; i++)
        {
            CreateActiviesLevel(i, false);

            if (i % m_uBoxBase == 0)
            {
                CreateActiviesLevel(i / m_uBoxBase, true);
            }     
        }

        _grid.repositionNow = true;
    }

    /// <summary>
    /// 创建活动等级
    /// </summary>
    /// <param name="uIndex"></param>
    private void CreateActiviesLevel(int uIndex, bool bBox)
    {
        string sPrefabName = bBox ? "ActivityLevelBox" : "ActivityLevel";
        GameObject levelCell = GameLogic.Common.CSPrefabMgr.CreateGameObject(sPrefabName);
        // Names combine type and index, with Box inserted for boxes, so level 2 and box 2 get
        // different names.
        levelCell.name = bBox ? m_sActivityType + "Box" + uIndex : m_sActivityType + uIndex;
        levelCell.transform.parent = _grid.transform;
        levelCell.transform.localPosition = Vector3.zero;
        levelCell.transform.localScale = Vector3.one;
        SCR_ActivityLevel CurcellScript = levelCell.GetComponent<SCR_ActivityLevel>();

        GameLogic.Scene.selectLevelScene.CSSelectLevelMgr.ms_SelectTypeFrom = m_sActivityType;
        CurcellScript.SetActiviesLevel(m_sActivityType, uIndex, bBox);

        m_lstActiviesLevel.Add(CurcellScript);
    }


    /// <summary>
    /// Maps the layer count to a position inside the shown page. A count that is a multiple of
    /// m_uBoxBase + 1, including 0, means the previous page just ended, so the first cell is
    /// unlocked and the rest locked. Otherwise (count - 1) % 6 + 1 cells are complete: a count of 7
    /// completes cell 0 and unlocks cell 1.
    /// </summary>
    private void SetCompleteState(int uCount)
    {
        int intervalValue = m_uBoxBase + 1;
        int nMaxCount = m_uLevelCount + m_uLevelCount / m_uBoxBase;

        //完成
        if (uCount >= nMaxCount)
        {
          
            // Fully cleared: the same position sum marks cells up to the last one reached as
            // complete, e.g. 14 layers for 12 levels completes cells 0 and 1.
            uCount = (uCount - 1) % intervalValue;
            m_uCompleteCount = uCount + 1;

            for (int i = 0; i <= uCount; i++)
            {
                m_lstActiviesLevel[i].Complete();
            }
        }
        else
        {
            if (uCount % intervalValue == 0)
            {
                uCount = -1;
            }
            else
            {
                uCount = (uCount - 1) % intervalValue;
            }

            if (uCount == -1)
            {
                m_uCompleteCount = 0;
                m_lstActiviesLevel[0].UnLocked();

                for (int i = 1; i < m_lstActiviesLevel.Count; i++)
                {
                    m_lstActiviesLevel[i].Locked();
                }
            }
            else
            {
                m_uCompleteCount = uCount + 1;

                for (int i = 0; i < m_lstActiviesLevel.Count; i++)
                {

                    if (i <= uCount)
                    {
                        m_lstActiviesLevel[i].Complete();
                    }
                    else if (i == uCount + 1)
                    {
                        m_lstActiviesLevel[uCount + 1].UnLocked();
                    }
                    else
                    {
                        m_lstActiviesLevel[i].Locked();
                    }
                }
            }
        }
    }
    #endregion

    #region 领取宝箱

    /// <summary>
    /// On failure the message floats up; either way the activity type is looked up by name and the
    /// panel rebuilt through ShowActivityPanel, which replaces the current ActiviesPanel.
    /// </summary>
    public void RetActivityBoxAward(bool bSuc, string sActivityName, string sMsg)
    {
        if (!bSuc)
        {
            CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1f);
        }
        else
        {
            ShowActivityBoxAward(sActivityName);
        }

        string sActivityType = CSActivitiesInfoPanelCfg.GetData(sActivityName).f_sActivityType;

        SCR_ActivityMgr.ms_sActivityType = sActivityType;

        SCR_ActivityMgr.ShowActivityPanel();
    }

    /// <summary>
    /// 展示奖励列表
    /// </summary>
    /// <param name="uLayer"></param>
    private void ShowActivityBoxAward(string sActivityName)
    {
        // Parented to the main-line root, not this panel, so it outlives the panel being rebuilt
        // by RetActivityBoxAward.
        GameObject rewardWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("RewardWnd");
        rewardWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        rewardWnd.transform.localPosition = Vector3.zero;
        rewardWnd.transform.localScale = Vector3.one;

        SCR_RewardMgr rwdMgr = rewardWnd.GetComponent<SCR_RewardMgr>();
        rwdMgr.ShowReward(CSActivitiesBoxAwardCfg.GetAward(sActivityName));
    }
    #endregion 领取宝箱


    public void CreateSimpleBtnWireFrame()
    {
        // Highlights the first cell's unlocked sprite for the guide, with its position converted
        // into the main-line root's local space and the frame sized from the sprite; the list must
        // not be empty.
        GameObject go = m_lstActiviesLevel[0]._goUnLocked;
        Vector3 pos = SCR_MainLineRoot.f_instance.f_transfrom.InverseTransformPoint(go.transform.position);

        UISprite label = go.GetComponent<UISprite>();

        CSWireFrame.CreateWireFrame(pos, label.width, label.height, CSWireFrame.TipPos.Left, "选择简单难度");
    }
    
    
}
