/*
 * Drives the achievement window: it chooses which achievements to list, creates one
 * SCR_AchievementItem row for each, and restores the previous screen on close. ShowAchievement
 * saves the scroll panel's position and calls SetAchievementItemShow. That method sorts the
 * unowned achievements by type into claimable names and next-unfinished names, and rows for
 * claimable names are built before rows for unfinished ones. ShowReward destroys and rebuilds the
 * rows, then opens a reward window. OnClickCloseBtn puts the panel back, runs the guide follow-ups
 * and destroys the window. Guide code reaches the instance through the static f_instance, which is
 * set in Start.
 */
using System;
using System.Collections.Generic;
using GameLogic.Config.Achievement;
using GameLogic.Item.Hero;
using GameLogic.Scene.MainlineScene.Achievement;
using UnityEngine;

using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.Item;
using GameLogic.Config;

public class SCR_AchievementMgr : MonoBehaviour
{
    public GameObject _goBackground;
    public GameObject _closeBtn;
    public GameObject _grid;
    public GameObject _prompt;
    public UIScrollView _achievementItemPanel;
    public UIDragScrollView _dragBgScrollView;

    /// <summary>
    /// 成就系统实例对象
    /// </summary>
    public static SCR_AchievementMgr f_instance;

    /// <summary>
    /// 记录现有成就列表所有的成就
    /// </summary>
    private List<GameObject> m_lstAllAchievement;

	/// <summary>
	/// 记录可领取的成就名称
	/// </summary>
	private List<string> m_lstCanreceiveItem;

	/// <summary>
	/// 记录未完成但不可领取条目名称
	/// </summary>
	private List<string> m_lstUnfinishedItem;

    /// <summary>
    /// 纪录打开成就奖励界面的成就
    /// </summary>
    private static string ms_sAchievement;

    /// <summary>
    /// 成就序号，加引导用
    /// </summary>
    private int m_uAchievementIndex = 0;

    //记录打开成就界面之前滚动条的位置，退出成就界面的时候归位
    private Vector3 m_vecPanelPos;
    /// <summary>
    /// Clip offset saved together with m_vecPanelPos. Both are written back on close so the list
    /// returns to where it was before the window opened.
    /// </summary>
    private Vector2 m_vec2OffSet;
    /// <summary>
    /// Cached lazily in ShowAchievement. OnClickCloseBtn reads it, so the window must have been
    /// shown before it is closed.
    /// </summary>
    private UIPanel m_uiPanel;

    // 界面放置的根节点
    private GameObject m_uiRoot;

    // 是否展示成就奖励界面
    private bool m_bIsShowAchievementRewardWnd = false;
    
    // 成就的Grid
    private UIGrid m_achievementGrid;

    // 从主界面进
    private bool m_bFromMain;

    void Start()
    {
        UIEventListener.Get(_closeBtn).onClick = OnClickCloseBtn;

        // Not set until Start runs on the frame after the window is created. Any code that goes
        // through f_instance must wait until then.
        f_instance = this;

        m_uiRoot = GameObject.FindGameObjectWithTag("UIRoot");

        m_uAchievementIndex = 0;

        m_achievementGrid = _grid.GetComponent<UIGrid>();

    }

    public void CreateWireFrame()
    {
        // ShowAchievement can run before Start, because the opener calls it right after creating
        // the prefab. For this reason the grid is fetched here and there whenever it is still
        // null.
        if (m_achievementGrid == null)
        {
            m_achievementGrid = _grid.GetComponent<UIGrid>();
        }

        //计算世界坐标转换为UI坐标
        Vector3 v3WireFramePosition = m_uiRoot.transform.InverseTransformPoint(_grid.transform.position);

        string sTip = "领取成就";
        // The frame sits 50 units below the grid origin and is one cell wide and 100 units taller
        // than a cell, so it is drawn over the top of the list.
        CSWireFrame.CreateWireFrame(v3WireFramePosition + Vector3.down * 50, m_achievementGrid.cellWidth, m_achievementGrid.cellHeight + 100, CSWireFrame.TipPos.Right, sTip);

        var scrollview = _grid.transform.parent.GetComponent<UIScrollView>();
        // Scrolling is disabled so the highlighted first row stays under the frame.
        // EnableAchievementScroll re-enables it.
        scrollview.enabled = false;
    }

    public void CreateCloseWireFrame()
    {
        UISprite spCloseBtn = _closeBtn.GetComponent<UISprite>();

        //计算成就界面关闭按钮坐标
        //计算世界坐标转换为UI坐标
        Vector3 v3WireFramePosition = m_uiRoot.transform.InverseTransformPoint(spCloseBtn.transform.position);

        string sTip = "退出";
        // The frame matches the close sprite's size and is placed in UI-root space. Scrolling is
        // then locked so the list cannot move during this guide step.
        CSWireFrame.CreateWireFrame(v3WireFramePosition, spCloseBtn.width, spCloseBtn.height, CSWireFrame.TipPos.Left, sTip);


        EnableAchievementScroll(false);
    }

    public void EnableAchievementScroll(bool bEnable)
    {
        var scrollview = _grid.transform.parent.GetComponent<UIScrollView>();
        // True enables scrolling and false disables it.
        scrollview.enabled = bEnable;
    }


    void OnClickCloseBtn(GameObject go)
    {
        CSAudioMgr.PlaySound("关闭界面");
        
        // Returns to the screen that opened the window: the mainline menu (with an equip refresh)
        // when opened from the main screen, otherwise the level-select window.
        if (m_bFromMain)
        {
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
            CSHeroMain.RetCanEquip();
        }
        else
        {
            SCR_SelectLevelRoot.f_instance._SelectLevelWnd.SetActive(true);
        }
        // Restores the panel position and clip offset saved in ShowAchievement, so the shared
        // panel is left as it was before opening.
        m_uiPanel.transform.localPosition = m_vecPanelPos;
        m_uiPanel.clipOffset = m_vec2OffSet;
        // Rows are destroyed before Guide runs. Unity destroys this window object at the end of
        // the frame.
        Clear();
        Guide();
        Destroy(this.gameObject);
        
    }

    /// <summary>
    /// Both checks apply only after the achievement guide has finished. The first drops the guide
    /// mark if the following guide has not finished. The second opens the feeding screen while the
    /// equip guide is unfinished and the exp button instance exists.
    /// </summary>
    void Guide()
    {
        //新手引导
        if (I_Unity2Dll.CheckFinished("加成就") 
            && !I_Unity2Dll.CheckFinished(CSGuideCfg.GuideInfoDict["加成就"].SNextGuideName))
        {
            SCR_GuideMgr.DestroyGuideMark();
        }

        //英雄穿装备，打开吃药界面
        if (I_Unity2Dll.CheckFinished("加成就") 
            && !I_Unity2Dll.CheckFinished("升级穿装备")
            && SCR_HeroAddExpBtn.f_instance != null)
        {
            SCR_HeroAddExpBtn.f_instance.OpenEatFood();
        }
    }

    private void CreateAchievementItem(bool bIsCanReceive, string itemName)
    {
        GameObject item = CSPrefabMgr.CreateGameObject("AchieveItem");
        // Row and button names carry the running index; for example, the first row is
        // Guide_AchieveItem0 with child Guide_AchieveItemGetBtn0. The rename assumes the button is
        // child 0 of the prefab.
        item.name = "Guide_AchieveItem" + m_uAchievementIndex;
        item.transform.GetChild(0).gameObject.name = "Guide_AchieveItemGetBtn" + m_uAchievementIndex;
        m_uAchievementIndex ++;
        item.transform.parent = _grid.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        // Tracked so that Clear, CheckAchievementCount, DragScrollViewEnabled and
        // GetClickGetBtnAchievement can reach every row.
        m_lstAllAchievement.Add(item);
        SCR_AchievementItem scrAchievemntItem = item.GetComponent<SCR_AchievementItem>();
        // Name and claim flag are set before Init because Init reads both.
        scrAchievemntItem.f_sAchievementName = itemName;
        scrAchievemntItem.f_bIsCanReceive = bIsCanReceive;
        scrAchievemntItem.Init();
    }

    /// <summary>
    /// 展示成就界面
    /// </summary>
    /// <param name="bFromMain"></param>
    public void ShowAchievement(bool bFromMain)
    {
        // Saved so that ShowReward can rebuild with the same origin and the close button knows
        // which screen to restore.
        m_bFromMain = bFromMain;
        if(bFromMain)
        {
            _goBackground.SetActive(false);
        }
        else
        {
            _goBackground.SetActive(true);
        }
        _prompt.SetActive(false);
        m_bIsShowAchievementRewardWnd = false;

        //关闭前要归位打开的滚动条
        if (m_uiPanel == null)
        {
            m_uiPanel = _achievementItemPanel.GetComponent<UIPanel>();
        }
        // Captured on every show, including the rebuild from ShowReward.
        m_vecPanelPos = m_uiPanel.transform.localPosition;
        m_vec2OffSet = m_uiPanel.clipOffset;

        SetAchievementItemShow();
        // A new list replaces the old reference without destroying old rows, so a rebuild calls
        // Clear first, as ShowReward does.
        m_lstAllAchievement = new List<GameObject>();

        // Rows for claimable names are created before rows for unfinished names.
        for (int i = 0; i < m_lstCanreceiveItem.Count; i++)
        {
            CreateAchievementItem(true, m_lstCanreceiveItem[i]);
        }
        for (int i = 0; i < m_lstUnfinishedItem.Count; i++)
        {
            CreateAchievementItem(false, m_lstUnfinishedItem[i]);
        }

        if (m_achievementGrid == null)
        {
            m_achievementGrid = _grid.GetComponent<UIGrid>();
        }

        m_achievementGrid.repositionNow = true;

        //绘制暂无成就提示
        if (m_lstCanreceiveItem.Count <= 0 && m_lstUnfinishedItem.Count <= 0)
        {
            _prompt.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds both name lists. Achievements CSAchievementMgr reports as owned are dropped, and
    /// the rest are grouped by f_sAchievementType, with each group passed to ShowItemOrder.
    /// Example: unowned A and B of type X and C of type Y give groups X:[A,B] and Y:[C].
    /// </summary>
    private void SetAchievementItemShow()
    {
        m_lstCanreceiveItem = new List<string>();
        m_lstUnfinishedItem = new List<string>();


        var lstallAchievement = CSAchievementCfg.GetAllAchievementName();
        var lstalltype = CSAchievementCfg.GetAllAchievemetType();
        //不能领取的 字典
        Dictionary<string, List<string>> dicLstName = new Dictionary<string, List<string>>();
        //没有的
        List<string> lstCanntReceiveAchievement = new List<string>();

        //1.找出没有的
        for (int i = 0; i < lstallAchievement.Count; i++)
        {
            //2.先计算     服务器存储过一次的成就     过滤掉
            bool ifOwn = CSAchievementMgr.f_instance.CheckIsOwnAchievement(lstallAchievement[i]);
            if (!ifOwn)
            {
                lstCanntReceiveAchievement.Add(lstallAchievement[i]);
            }

        }

        //3.筛选过后的     再过滤
        for (int i = 0; i < lstCanntReceiveAchievement.Count; i++)
        {
            string eachAchievement = lstCanntReceiveAchievement[i];
            string eachAchievementType = CSAchievementCfg.GetData(eachAchievement).f_sAchievementType;

            //检查字典中是否有次成就名类型
            if (!dicLstName.ContainsKey(eachAchievementType))
            {
                dicLstName[eachAchievementType] = new List<string>();
            }
            //加入
            dicLstName[eachAchievementType].Add(lstCanntReceiveAchievement[i]);
        }

        //4.引用类型的成就  dicLstName 可以按成就类型分类
        foreach(List<string> lst in dicLstName.Values)
        {
            if (lst.Count > 0)
            {
                ShowItemOrder(lst);
            }
        }
    }

    /// <summary>
    /// 返回当前成就列表中的成就数量
    /// </summary>
    public int CheckAchievementCount()
    {
        // Returns 0 both before the first show and when no rows were created.
        if (m_lstAllAchievement != null && m_lstAllAchievement.Count > 0)
        {
            return m_lstAllAchievement.Count;
        }
        return 0;
    }

  

    /// <summary>
    /// 使Item上的DragScrollView组件Enabled 为true
    /// </summary>
    public void DragScrollViewEnabled()
    {
        // Does nothing before the window has been shown. Rows without UIDragScrollView are
        // skipped, and the background drag is enabled afterwards.
        if (m_lstAllAchievement == null)
        {
            return;
        }
        for (int i = 0; i < m_lstAllAchievement.Count; i++)
        {
            UIDragScrollView dragSV = m_lstAllAchievement[i].GetComponent<UIDragScrollView>();
            if (dragSV != null)
            {
                dragSV.enabled = true;
            }
        }

        //最后将背景的DragScrollView设为true
        _dragBgScrollView.enabled = true;
    }



    /// <summary>
    /// Handles one type group. Every claimable name in it goes to m_lstCanreceiveItem. Only if none
    /// is claimable does the name with the smallest f_uShowOrder go to m_lstUnfinishedItem, so each
    /// type adds at most one unfinished row. Example: orders A=5, B=2 with neither claimable adds
    /// only B. On a tie the earlier name wins because the test is strict.
    /// </summary>
    private void ShowItemOrder(List<string> lst)
    {
        //2. 先遍历找带领取的奖励
        bool isFind = false;
        for (int j = 0; j < lst.Count; j++)
        {
            bool bIscanReceive = CSAchievementMgr.f_instance.CheckIsCanReceive(lst[j]);
            if (bIscanReceive)
            {
                m_lstCanreceiveItem.Add(lst[j]);
                isFind = true;
            }
        }

        //没有带领取的，寻找优先级最小的
        if (!isFind)
        {
            string addItem = "";
            int changeShowOrder = int.MaxValue;
            for (int i = 0; i < lst.Count; i++)
            {
                int max = CSAchievementCfg.GetData(lst[i]).f_uShowOrder;
                if (max < changeShowOrder)
                {
                    changeShowOrder = max;
                    addItem = lst[i];
                }
            }
            // Stays empty only when every show order equals int.MaxValue, and then the group adds
            // nothing.
            if (addItem != "")
            {
                m_lstUnfinishedItem.Add(addItem);
            }
        }
    }


    public bool f_bIsShowAchievementRewardWnd
    {
        get { return m_bIsShowAchievementRewardWnd; }
    }


    /// <summary>
    /// Sets the reward-window flag, destroys the current rows and rebuilds the list with the saved
    /// origin so the rows reflect CSAchievementMgr's current state. It then opens a RewardWnd under
    /// the UI root with that achievement's awards. m_uiRoot comes from Start, so this needs Start
    /// to have run.
    /// </summary>
    public void ShowReward(string sAchievement)
    {
        m_bIsShowAchievementRewardWnd = true;
        ms_sAchievement = sAchievement;
        Clear();
        ShowAchievement(m_bFromMain);
        GameObject rewardWnd = CSPrefabMgr.CreateGameObject("RewardWnd");
        rewardWnd.transform.parent = m_uiRoot.transform;
        rewardWnd.transform.localPosition = Vector3.zero;
        rewardWnd.transform.localScale = Vector3.one;
        SCR_RewardMgr scrRewardMgr = rewardWnd.GetComponent<SCR_RewardMgr>();
        scrRewardMgr.ShowReward(CSAchievementRewardCfg.GetAward(sAchievement));
    }


    /// <summary>
    /// Destroys every tracked row and restarts row numbering at 0. It iterates m_lstAllAchievement,
    /// so it must follow a ShowAchievement call.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < m_lstAllAchievement.Count; i++)
        {
            Destroy(m_lstAllAchievement[i]);
        }
        m_uAchievementIndex = 0;
    }

    /// <summary>
    /// 获取点击了领取成就按钮的成就滑动模块，用于关闭成就界面销毁
    /// </summary>
    public GameObject GetClickGetBtnAchievement()
    {
        // Returns the first row whose claim button was clicked, or null when there is none or
        // before the first show. Each row is expected to carry SCR_AchievementItem.
        GameObject Achieve = null;
        if (null != m_lstAllAchievement)
        {
            for(int i = 0; i < m_lstAllAchievement.Count; i++)
            {
                bool isClickGetBtnAcheivement =
                    m_lstAllAchievement[i].GetComponent<SCR_AchievementItem>().f_bIsClickGetBtn;
                if (isClickGetBtnAcheivement)
                {
                    Achieve = m_lstAllAchievement[i];
                    break;
                }
            }
        }
        return Achieve;
    }
}
