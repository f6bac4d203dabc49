/*
 * Runs the VIP privilege window. OpenVIPWnd makes a new row list, caches components, shows
 * progress toward the next VIP level, and builds the privilege rows for the player's level. The
 * prev and next buttons move a three-level browsing window kept within 0 and the configured
 * maximum, then rebuild the rows. The recharge button destroys this window and opens the recharge
 * window, while close restores the main-line menu. OpenVIPWnd must run before any level-browse
 * click, since the row list is created there.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Config.Recharge;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Scene.MainlineScene.Recharge;

public class SCR_VIPWndMgr : MonoBehaviour
{
    /// <summary>
    /// 当前VIP等级
    /// </summary>
    public UILabel _goVIPLevel;

    /// <summary>
    /// 在进度条上显示的VIP等级
    /// </summary>
    public UILabel _goOnSliderLevel;

    /// <summary>
    /// 等级进度条
    /// </summary>
    public UISlider _goSlider;

    /// <summary>
    /// 下个等级所需的钻石
    /// </summary>
    public UILabel _goNextVIPLevelNeed;

    /// <summary>
    /// 下个等级
    /// </summary>
    public UILabel _goNextVIPLevel;

    /// <summary>
    /// 充值按钮
    /// </summary>
    public GameObject _goRecharge;

    /// <summary>
    /// 下个等级特权按钮
    /// </summary>
    public GameObject _goNextVIPBtn;

    /// <summary>
    /// 上个等级特权按钮
    /// </summary>
    public GameObject _goPreVIPBtn;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject _goCloseBtn;

    /// <summary>
    /// desc父节点
    /// </summary>
    public GameObject _goGrid;

    /// <summary>
    /// 上一等级特权按钮
    /// </summary>
    public GameObject _goPreVIPLevelBtn;

    /// <summary>
    /// 下一等级特权按钮
    /// </summary>
    public GameObject _goNextVIPLevelBtn;

    /// <summary>
    /// 滚动节点
    /// </summary>
    public UIScrollView _goScrollView;

    /// <summary>
    /// DescItem
    /// </summary>
    private List<GameObject> m_lstDescItem;

    /// <summary>
    /// 父节点UIGrid
    /// </summary>
    private UIGrid m_goGrid;

    /// <summary>
    /// Together with the two fields below, this tracks the browsed level and its neighbours. It
    /// starts at the user's VIP level and changes only through the prev and next buttons.
    /// </summary>
    private int m_uPreVIPLevel;

    private int m_uCurVIPLevel;

    private int m_uNextVIPLevel;

    /// <summary>
    /// Fetched once in Init and used to turn level browsing on or off at either end.
    /// </summary>
    private UIButton m_preVIPLevelBtn;

    private UIButton m_nextVIPLevelBtn;

    void Start()
    {        
        Init();
        UIEventListener.Get(_goRecharge).onClick = OpenRehargeWnd;
        UIEventListener.Get(_goCloseBtn).onClick = DoExit;
        UIEventListener.Get(_goPreVIPLevelBtn).onClick = ShowPreLevelPrivilege;
        UIEventListener.Get(_goNextVIPLevelBtn).onClick = ShowNexeLevelPrivilage;
    }

    /// <summary>
    /// Looks up each component only while it is still null, so calling it from both Start and
    /// OpenVIPWnd is harmless.
    /// </summary>
    void Init()
    {
        if (m_goGrid == null)
        {
            m_goGrid = _goGrid.GetComponent<UIGrid>();
        }

        if (m_preVIPLevelBtn == null)
        {
            m_preVIPLevelBtn = _goPreVIPLevelBtn.GetComponent<UIButton>();
        }

        if (m_nextVIPLevelBtn == null)
        {
            m_nextVIPLevelBtn = _goNextVIPLevelBtn.GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// 打开VIP界面
    /// </summary>
    public void OpenVIPWnd()
    {
        m_lstDescItem = new List<GameObject>();
        Init();
        SetWndValues();
        CreateDescItem();
    }

    /// <summary>
    /// 设置界面数值
    /// </summary>
    private void SetWndValues()
    {
        // The progress bar and the remaining count come from the recharge manager's next level,
        // not from the level being browsed.
        int levelvip = CSRechargeMgr.f_instance.f_uNextVIPLevel;

        int uNeedDiamond = CSVIPLevelCfg.GetData(levelvip).f_uNeedDiamond;

        int curTotalDiamond = CSRechargeMgr.f_instance.f_uTotalRechargeDiamond;
        _goVIPLevel.text = "VIP" + CSUserData.f_uVIPLevel + "特权";

        _goOnSliderLevel.text = curTotalDiamond + "/" + uNeedDiamond;
        // Float division gives the fill ratio; 300 of 500 gives 0.6.
        _goSlider.value = (float)curTotalDiamond / uNeedDiamond;

        // Negative differences are clamped to 0: 300 of 500 shows "200", while 600 of 500 shows
        // "0".
        _goNextVIPLevelNeed.text = uNeedDiamond - curTotalDiamond > 0 ? (uNeedDiamond - curTotalDiamond).ToString() : "0";

        _goNextVIPLevel.text = "VIP" + levelvip;

        //初始化为当前界面显示等级CSUserData.f_uVIPLevel;
        m_uCurVIPLevel = CSUserData.f_uVIPLevel;

        // Neighbours are clamped to the valid range: current level 0 keeps pre at 0, and at the
        // maximum level next stays at the maximum.
        m_uPreVIPLevel = m_uCurVIPLevel - 1 < 0 ? m_uCurVIPLevel : m_uCurVIPLevel - 1;

        m_uNextVIPLevel = m_uCurVIPLevel + 1 > CSVIPLevelCfg.f_uMaxVIPLevel ? m_uCurVIPLevel : m_uCurVIPLevel + 1;

        // The buttons are only disabled here; they are re-enabled only by browsing in the other
        // direction.
        if (m_uCurVIPLevel == 0)
        {
            m_preVIPLevelBtn.isEnabled = false;
        }
        if (m_uCurVIPLevel == CSVIPLevelCfg.f_uMaxVIPLevel)
        {
            m_nextVIPLevelBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// 创建desc
    /// </summary>
    private void CreateDescItem()
    {
        // Old rows are destroyed and the scroll view is reset before the rows for the browsed
        // level are built.
        DestroyDescItem();
        List<CSVIPCfg> lstPridileg = CSVIPCfg.GetPrivilegeByLevel(m_uCurVIPLevel);
        _goScrollView.ResetPosition();
        for (int i = 0; i < lstPridileg.Count; ++i)
        {
            GameObject item = CSPrefabMgr.CreateGameObject("VIPDescItem");
            item.transform.parent = _goGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            m_lstDescItem.Add(item);

            UILabel desc = item.GetComponent<UILabel>();
            // Rows are numbered from 1, so the first privilege reads "1.<desc>".
            desc.text = (i + 1) + "." + lstPridileg[i].f_sDesc;
        }
        m_goGrid.repositionNow = true;
    }

    /// <summary>
    /// 销毁DescItem
    /// </summary>
    private void DestroyDescItem()
    {
        if (m_lstDescItem != null && m_lstDescItem.Count > 0)
        {
            for (int i = 0; i < m_lstDescItem.Count; ++i)
            {
                GameObject.Destroy(m_lstDescItem[i]);
            }
            m_lstDescItem.Clear();
        }
    }

    /// <summary>
    /// 显示上个等级特权
    /// </summary>
    /// <param name="go"></param>
    private void ShowPreLevelPrivilege(GameObject go)
    {
        // Shifts the window down by one: pre 2, cur 3, next 4 becomes pre 1, cur 2, next 3. At
        // level 0 pre stays 0 and the button is disabled.
        m_uNextVIPLevel = m_uCurVIPLevel;
        m_uCurVIPLevel = m_uPreVIPLevel;
        m_uPreVIPLevel = m_uCurVIPLevel - 1 < 0 ? m_uCurVIPLevel : m_uCurVIPLevel - 1;

        if (m_uCurVIPLevel == 0)
        {
            m_preVIPLevelBtn.isEnabled = false;
        }
        // Moving down always leaves a higher level to return to, so next is re-enabled without a
        // check.
        m_nextVIPLevelBtn.isEnabled = true;
        _goVIPLevel.text = "VIP" + m_uCurVIPLevel + "特权";
        CreateDescItem();
    }

    /// <summary>
    /// 显示下个等级特权
    /// </summary>
    /// <param name="go"></param>
    private void ShowNexeLevelPrivilage(GameObject go)
    {
        // Shifts the window up by one, mirroring the downward shift, and stops at f_uMaxVIPLevel.
        m_uPreVIPLevel = m_uCurVIPLevel;
        m_uCurVIPLevel = m_uNextVIPLevel;
        m_uNextVIPLevel = m_uCurVIPLevel + 1 > CSVIPLevelCfg.f_uMaxVIPLevel ? m_uCurVIPLevel : m_uCurVIPLevel + 1;

        if (m_uCurVIPLevel == CSVIPLevelCfg.f_uMaxVIPLevel)
        {
            m_nextVIPLevelBtn.isEnabled = false;
        }
        m_preVIPLevelBtn.isEnabled = true;
        _goVIPLevel.text = "VIP" + m_uCurVIPLevel + "特权";
        CreateDescItem();
    }

    /// <summary>
    /// 打开充值界面
    /// </summary>
    /// <param name="go"></param>
    private void OpenRehargeWnd(GameObject go)
    {
        // Unity destroys the object at the end of the frame, so the recharge call that follows
        // still runs.
        Destroy(gameObject);
        CSRechargeMgr.f_instance.OpenRechargeWnd();
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    /// <param name="go"></param>
    private void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("关闭界面");

        // The main-line menu is restored only if the root exists, and then the window destroys
        // itself.
        if (SCR_MainLineRoot.f_instance != null)
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);

        //关闭自己
        Destroy(gameObject);
    }
}
