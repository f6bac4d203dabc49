/*
 * Shows where a hero's soul stone can be obtained. SetHeroStoneInfo builds the stone item icon and
 * an owned/needed count. CreateWayItem then replaces the way items with one per source returned by
 * the award lookup. ResetListPos shifts the grid according to how many unlocked rows exceed the
 * view. The static instance set in Awake is cleared in OnDestroy, and closing also destroys any
 * shown-hero object.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common.Icon;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Framework;


public class SCR_HeroStoneWay : MonoBehaviour {

    public GameObject _goBack;

    public GameObject _goCommonBaseItemParent;

    public UILabel _labelName;

    public UILabel _labelNum;

    public UIGrid _gridWayList;

    public UIPanel _panelWayList;

    List<SCR_ComplexWayItem> m_lstWayItem = new List<SCR_ComplexWayItem>();

    private static SCR_HeroStoneWay ms_instance;

    private string m_sHeroName;

    private string m_sStoneName;

    private int m_uNeedStoneNum;

    private bool m_bFromHeroMain;

    private GameObject m_commonBaseItemObj;

    /// <summary>
    /// Grid position captured in Awake. ResetListPos restores it before applying an offset, so
    /// shifts do not accumulate.
    /// </summary>
    private Vector3 m_v3GridPos;

    public static SCR_HeroStoneWay f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    void Awake()
    {
        ms_instance = this;

        m_bFromHeroMain = false;
        m_v3GridPos = _gridWayList.transform.localPosition;
    }

    void Start()
    {
        UIEventListener.Get(_goBack).onClick = CloseWnd;
    }

    void CloseWnd(GameObject go)
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        if (SCR_HeroMainMgr.f_instance != null && SCR_HeroMainMgr.f_instance.gameObject.activeSelf)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
        
        if (SCR_HeroListWnd.f_instance != null)
        {
            SCR_HeroListWnd.f_instance.ClearList();
        }

        // Destroy takes effect later in the frame, so the shown-hero cleanup below still runs.
        Destroy(gameObject);

        if (SCR_ShowHero.f_instance != null)
        {
            GameLogic.Item.Hero.CSShowHero.ms_bControlShowHero = false;
            Destroy(SCR_ShowHero.f_instance.gameObject);
        }
        
    }

    /// <summary>
    /// 设置英雄灵魂石信息
    /// </summary>
    public void SetHeroStoneInfo(string sHeroName,bool bFromHeroMain)
    {
        m_bFromHeroMain = bFromHeroMain;
        m_sHeroName = sHeroName;
        // The stone item name is the hero name plus a fixed suffix; CreateWayItem looks up award
        // sources by this name.
        m_sStoneName = sHeroName + "灵魂石";
        string sDisplayName = CSSoldierCfg.GetData(sHeroName).f_sDisplayName;
        _labelName.text = sDisplayName + "灵魂石";
        float fScale = CSBaseScaleValueCfg.GetData("查看灵魂石获得途径").f_fItemScale;

        Transform tr = _goCommonBaseItemParent.transform;
        if (m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(tr, fScale);
        }

        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, m_sStoneName,false,true,1.0f,1.0f, 1, false);

        CSHeroData heroData = CSHeroData.GetHeroData(sHeroName);

        int iStarLevel = heroData == null ? 1 : heroData.f_uStarLevel;

        CSHeroSoulStoneCfg stoneData = CSHeroSoulStoneCfg.GetData(sHeroName, iStarLevel);
        // The owned count reads the bag for the stone named in the config row, not m_sStoneName,
        // and is 0 when there is no row.
        int iHaveCount = stoneData == null ? 0 : CSBagItemData.GetItemCount(stoneData.f_sRisingStarNeedStoneName);
        
        // The needed count depends on which window is active. The hero main panel uses the
        // rising-star need, and an active hero list with no stone-way entries uses the summon
        // need. If both apply, the list's value wins because it is set last; if neither applies,
        // the previous value is kept.
        if (SCR_HeroMainMgr.f_instance != null && SCR_HeroMainMgr.f_instance.gameObject.activeSelf)
        {
            m_uNeedStoneNum = stoneData == null ? 0 : stoneData.f_sRisingStarNeedStoneNum;
        }

        if (SCR_HeroListWnd.f_instance != null)
        {
            if (SCR_HeroListWnd.f_instance.f_lstStoneway.Count == 0 && SCR_HeroListWnd.f_instance.gameObject.activeSelf)
            {
                m_uNeedStoneNum = stoneData == null ? 0 : stoneData.f_uSummonStoneNum;
            }
        }

        // For example, 12 owned of 30 needed shows (12/30).
        _labelNum.text = "(" + iHaveCount + "/" + m_uNeedStoneNum + ")";

        CreateWayItem();
    }

    /// <summary>
    /// 生成灵魂石获得途径item
    /// </summary>
    void CreateWayItem()
    {
        List<string> lstFbName = CSInitFbItemAward.RetItemAwardFbList(m_sStoneName);
        for (int i = 0; i < m_lstWayItem.Count; i++)
        {
            // Items are detached before Destroy so the grid's reposition does not count them while
            // their destruction is pending.
            m_lstWayItem[i].transform.parent = null;
            Destroy(m_lstWayItem[i].gameObject);
        }
        m_lstWayItem.Clear();
        // With no award sources, the list is left empty and its position is not reset.
        if (lstFbName == null)
        {
            return;
        }

        for (int i = 0; i < lstFbName.Count; i++)
        {
            GameObject wayItem = I_Unity2Dll.CreateGameObject("ComplexWayItem");
            wayItem.transform.parent = _gridWayList.transform;
            wayItem.transform.localPosition = Vector3.zero;
            wayItem.transform.localScale = Vector3.one;

            SCR_ComplexWayItem sccw = wayItem.GetComponent<SCR_ComplexWayItem>();
            sccw.SetWayInfo(lstFbName[i], m_bFromHeroMain, m_sHeroName, m_sStoneName, m_uNeedStoneNum);

            m_lstWayItem.Add(sccw);
            _gridWayList.repositionNow = true;      
        }

        ResetListPos();
    }

    void ResetListPos()
    {
        int iUnLockNum = 0;
        for (int i = 0; i < m_lstWayItem.Count; i++)
        {
            if (m_lstWayItem[i].f_bChapIsUnLocked)
            {
                iUnLockNum++;
            }
        }

        // Overflow equals unlocked rows times cell height minus the visible height; locked items
        // are not counted. Six unlocked rows of 100 in a 400-high view give 200, and the grid's y
        // is raised by 200.
        float fValue = iUnLockNum * _gridWayList.cellHeight - _panelWayList.GetViewSize().y;
        _gridWayList.transform.localPosition = m_v3GridPos;

        if (fValue > 0)
        {
            Vector3 v3 = _gridWayList.transform.localPosition;
            v3.y += fValue;
            _gridWayList.transform.localPosition = v3;
        }
    }

    public void DestroyStoneWnd()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        // Clears the static instance so f_instance is null once the window is gone.
        ms_instance = null;
    }
}
