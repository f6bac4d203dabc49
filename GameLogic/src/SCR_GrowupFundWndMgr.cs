/*
 * Growth fund purchase window. OpenGrowupFundWnd fills the price and VIP requirement from config
 * and enables buying only for a player who meets both and has not bought yet. It then creates one
 * SCR_GrowupFundItem per config entry in the grid. Rows are kept by index so later responses can
 * refresh one row, all rows, or a row's click lock. Buy clicks stay locked until f_bIsClickBuyBtn
 * is reset from outside. DoExit reopens the main menu, lets the opener be clicked again and clears
 * the fund manager's reference to this window.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene.MainlineScene.GrowupFund;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Config.Recharge;
using GameLogic;
using GameLogic.Framework;

public class SCR_GrowupFundWndMgr : MonoBehaviour
{

    public GameObject _goCloseBtn;
    public UILabel _goDescDiamondNum;
    public UILabel _goDescVIPLevel;
    public UILabel _goPayDiamondNum;
    public GameObject _goBuyBtn;
    public GameObject _goGrid;

    private Dictionary<int, GameObject> m_dicItem;
    private UIGrid m_uiGrid;
    private UIButton m_buyBtn;

    private  static SCR_GrowupFundWndMgr ms_instance = null;
    private bool m_bIsClickBuyBtn = false;

    void Start()
    {
        ms_instance = this;
        UIEventListener.Get(_goCloseBtn).onClick = DoExit;
        UIEventListener.Get(_goBuyBtn).onClick = ClickBuyBtn;

        Init();
    }

    /// <summary>
    /// Lazily creates the row map and caches components. It is called from both Start and
    /// OpenGrowupFundWnd, so whichever runs first finds them set.
    /// </summary>
    void Init()
    {
        if (null == m_dicItem)
        {
            m_dicItem = new Dictionary<int, GameObject>();
        }

        if (null == m_uiGrid)
        {
            m_uiGrid = _goGrid.GetComponent<UIGrid>();
        }

        if (null == m_buyBtn)
        {
            m_buyBtn = _goBuyBtn.GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// 打开成长基金窗口
    /// </summary>
    public void OpenGrowupFundWnd()
    {
        Init();
        int needVIPLevel = CSGrowupFundValueCfg.GetData("购买成长基金需要VIP等级").f_uValue;
        int needDiamondNum = CSGrowupFundValueCfg.GetData("购买成长基金花费钻石").f_uValue;
        _goDescDiamondNum.text = needDiamondNum.ToString();
        _goDescVIPLevel.text = "VIP" + needVIPLevel;
        _goPayDiamondNum.text = needDiamondNum.ToString();

        int tmp_uVIPLevel = GameLogic.InitData.CSUserData.f_uVIPLevel;
        int tmp_uDiamondNum = GameLogic.InitData.CSInitIntegral.f_uDiamond;

        // Example: with VIP 3 and 500 diamonds required, a VIP 3 player with 600 diamonds who has
        // not bought gets an enabled button, while one who has bought does not.
        if (tmp_uVIPLevel >= needVIPLevel && tmp_uDiamondNum >= needDiamondNum && 0 == CSGrowupFundMgr.f_instance.f_uIsBought)
        {
            m_buyBtn.isEnabled = true;
        }
        else
        {
            m_buyBtn.isEnabled = false;
        }

        int itemCount = CSGrowupFundCfg.GetItemCount();
        for (int i = 0; i < itemCount; i++)
        {
            GameObject itemObj = CSPrefabMgr.CreateGameObject("GrowupFundItem");
            Transform tTrans = itemObj.transform;
            tTrans.parent = _goGrid.transform;
            tTrans.localPosition = Vector3.zero;
            tTrans.localScale = Vector3.one;

            SCR_GrowupFundItem itemMemo = itemObj.GetComponent<SCR_GrowupFundItem>();
            // Row indices run from 1 to the config count, and each row uses its index as the key
            // for its CSGrowupFundCfg lookup.
            itemMemo.f_uIndex = i + 1;
            itemMemo.ShowItem();

            m_dicItem[itemMemo.f_uIndex] = itemObj;
        }
        // Asks the NGUI grid to lay out the new rows on its next update.
        m_uiGrid.repositionNow = true;
    }

    /// <summary>
    /// 点击购买成长基金
    /// </summary>
    /// <param name="obj"></param>
    private void ClickBuyBtn(GameObject obj)
    {
        if (m_bIsClickBuyBtn)
        {
            return;
        }
        m_bIsClickBuyBtn = true;
        CSGrowupFundMgr.f_instance.BuyGrowupFund();
       
    }

    /// <summary>
    /// 刷新所有内容状态
    /// </summary>
    public void RefreshAllState()
    {
        // After this call the buy button stays disabled, whatever the VIP level or diamonds.
        m_buyBtn.isEnabled = false;

        foreach (int key in m_dicItem.Keys)
        {
            RefreshOneState(key);
        }
    }

    /// <summary>
    /// 刷新某一个状态
    /// </summary>
    /// <param name="uIndex">序号</param>
    public void RefreshOneState(int uIndex)
    {
        // Unknown indices are ignored here, as they are in RefreshClickState.
        if (m_dicItem.ContainsKey(uIndex))
        {
            SCR_GrowupFundItem tmp_Script = m_dicItem[uIndex].GetComponent<SCR_GrowupFundItem>();
            tmp_Script.RefreshState();
        } 
    }

    /// <summary>
    /// 刷新领取按钮点击状态
    /// </summary>
    /// <param name="uIndex"></param>
    public void RefreshClickState(int uIndex)
    {
        if (m_dicItem.ContainsKey(uIndex))
        {
            SCR_GrowupFundItem tmp_Script = m_dicItem[uIndex].GetComponent<SCR_GrowupFundItem>();
            tmp_Script.f_bIsClickReceiveBtn = false;
        } 
    }


    /// <summary>
    /// 点击退出成长基金
    /// </summary>
    private void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("关闭界面");
        // Clearing the opener's flag lets the entry button open the window again.
        SCR_OpenGrowupFund.f_instance.f_bIsClick = false;

        SCR_MainLineRoot.f_instance.ShowMainlineMenu(true);
        Destroy(gameObject);
        CSGrowupFundMgr.f_instance.f_growupFundWnd = null;
    }

    private void OnDestroy()
    {
        ms_instance = null;
    }

    public static SCR_GrowupFundWndMgr f_instance
    {
        get { return ms_instance; }
    }

    public bool f_bIsClickBuyBtn
    {
        get { return m_bIsClickBuyBtn; }
        set { m_bIsClickBuyBtn = value; }
    }	
}
