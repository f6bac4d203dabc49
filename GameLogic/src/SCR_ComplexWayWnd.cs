/*
 * Shows the ways to obtain one item: the item's icon and name at the top, and below them one
 * SCR_ComplexWayItem row for each entry that CSInitFbItemAward.RetItemAwardFbList returns for the
 * item. SetComplexWayWnd drives everything after the window object is created. It reuses the icon
 * object, rebuilds the rows, then shifts the grid up when the unlocked rows overflow the panel.
 * The back button tells SCR_ComplexDescWnd to return to its description view and destroys this
 * window. During one guide step it also draws a padded wireframe around the first row.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic;
using GameLogic.Common.Icon;

public class SCR_ComplexWayWnd : MonoBehaviour {

    public UIGrid _gridWayList;
    public UILabel _labelName;
    public UIPanel _panelWayList;
    public GameObject _goBackBtn;
    public GameObject _goCommonBaseItemParent;

    /// <summary>
    /// Created on the first SetComplexWayWnd call and only reinitialised on later calls, so the
    /// icon parent never holds more than one icon from this script.
    /// </summary>
    private GameObject m_commonBaseItemObj;
    /// <summary>
    /// Rows currently under the grid, rebuilt by CreateWayItem and read by ResetListPos and
    /// CreateSweepWireFrame.
    /// </summary>
    private List<SCR_ComplexWayItem> m_lstWayItem = new List<SCR_ComplexWayItem>();

    void Start() {
        UIEventListener.Get(_goBackBtn).onClick = ClickFunc;
    }

    void ClickFunc(GameObject go)
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        SCR_ComplexDescWnd.f_instance.BackToDescWnd();
        GameObject.Destroy(gameObject);
    }

    public void SetComplexWayWnd(bool bFromHeroMain, string sHeroName, string sItemName, int uNeedItemCount)
    {
        _labelName.text = sItemName;
        float fScale = CSBaseScaleValueCfg.GetData("装备物品查看途径下").f_fItemScale;
        Transform _trans = _goCommonBaseItemParent.transform;
        if(m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(_trans, fScale);
        }
        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, sItemName, false, true, 0.5f, 1, 1, false);
        CreateWayItem(bFromHeroMain, sHeroName, sItemName, uNeedItemCount);

        // Only the guide step named in the case draws the wireframe; any other current guide
        // leaves the window as it is.
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            case "扫荡":
                {
                    // The 0.1 s delay lets the grid lay out the rows created just above before the
                    // first row's position is read; the background collider uses the same delay.
                    Invoke("CreateSweepWireFrame", 0.1f);
                    SCR_GuideMgr.CreateBgCollider(0.1f);
                }
                break;
        }
        
    }

    /// <summary>
    /// Needs at least one row, since it reads the first entry. The frame is 30 units wider and
    /// taller than the row's sprite, and its position is converted into the local space of the
    /// object tagged UIRoot.
    /// </summary>
    void CreateSweepWireFrame()
    {
        UISprite sprite = m_lstWayItem[0].GetComponent<UISprite>();
        Transform uiRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        Vector3 wireFramePos = uiRoot.InverseTransformPoint(sprite.transform.position);
        CSWireFrame.CreateWireFrame(wireFramePos, sprite.width + 30, sprite.height + 30, CSWireFrame.TipPos.Up, "扫荡", false, true, true, false);
    }

    void CreateWayItem(bool bFromHeroMain, string sHeroName, string sItemName, int uNeedItemCount)
    {
        List<string> lstFbName = CSInitFbItemAward.RetItemAwardFbList(sItemName);
        // With no list for the item, the old rows stay and ResetListPos does not run.
        if (lstFbName == null)
        {
            return;
        }
        // Old rows are destroyed first so rows from a previously shown item do not remain under
        // the grid.
        for (int i = 0; i < m_lstWayItem.Count; i++)
        {
            GameObject.Destroy(m_lstWayItem[i].gameObject);
        }
        m_lstWayItem.Clear();
        for (int i = 0; i < lstFbName.Count; i++)
        {
            GameObject obj = I_Unity2Dll.CreateGameObject("ComplexWayItem");
            obj.transform.parent = _gridWayList.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SCR_ComplexWayItem scr = obj.GetComponent<SCR_ComplexWayItem>();
            scr.SetWayInfo(lstFbName[i], bFromHeroMain, sHeroName, sItemName, uNeedItemCount);
            m_lstWayItem.Add(scr);
            _gridWayList.repositionNow = true;
        }
        ResetListPos();
    }

    /// <summary>
    /// Counts rows whose chapter is unlocked and compares their total height with the panel's view
    /// height. Example: 6 unlocked rows, cellHeight 100 and view height 400 give 200, so the grid's
    /// y grows by 200. When the rows fit, the result is zero or negative and nothing moves. The
    /// shift is added to the current position, not set from a fixed base.
    /// </summary>
    void ResetListPos()
    {
        int nItemOffsetCount = 0;
        for (int i = 0; i < m_lstWayItem.Count; i++)
        {
            if (m_lstWayItem[i].f_bChapIsUnLocked)
            {
                nItemOffsetCount++;
            }
        }
        float fOffsetGridTop = nItemOffsetCount * _gridWayList.cellHeight - _panelWayList.GetViewSize().y;
        if (fOffsetGridTop > 0)
        {
            Vector3 pos = _gridWayList.transform.localPosition;
            pos.y += fOffsetGridTop;
            _gridWayList.transform.localPosition = pos;
        }
    }

}
