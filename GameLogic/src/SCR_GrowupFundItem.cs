/*
 * One row of the growth fund list. The window sets f_uIndex (starting at 1) and calls ShowItem,
 * which fills the diamond count and required level from config. RefreshState then decides whether
 * the claim button is enabled. A click sends one claim request and blocks further clicks until
 * f_bIsClickReceiveBtn is set back to false from outside.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene.MainlineScene.GrowupFund;
using GameLogic.Config.Recharge;

public class SCR_GrowupFundItem : MonoBehaviour {

    public UILabel _goDiamondNum;          //可领取钻石数量
    public UILabel _goShowNeedLevel;       
    public GameObject _goReceiveBtn;           //领取按钮

    private int m_uIndex;
    private UIButton m_receiveBtn;
    private bool m_bIsClickReceiveBtn = false;

    void Start()
    {
        UIEventListener.Get(_goReceiveBtn).onClick = ClickReceiveBtn;
        Init();
    }

    void Init()
    {
        if (null==m_receiveBtn)
        {
            m_receiveBtn = _goReceiveBtn.GetComponent<UIButton>();
        }
    }

    /// <summary>
    /// 刷新Item状态
    /// </summary>
    public void ShowItem()
    {
        // ShowItem is called right after the prefab is created, before Start has run, so it caches
        // the button itself.
        Init();
        CSGrowupFundCfg tmp_GrowupFundCfg =  CSGrowupFundCfg.GetData(m_uIndex);
        _goDiamondNum.text = tmp_GrowupFundCfg.f_uDiamondNum.ToString();
        _goShowNeedLevel.text = tmp_GrowupFundCfg.f_uLevel + "级领取";

        RefreshState();
    }

    /// <summary>
    /// 刷新领取按钮状态
    /// </summary>
    public void RefreshState()
    {
        int tmp_uIsBought = CSGrowupFundMgr.f_instance.f_uIsBought;
        if (0 == tmp_uIsBought)
        {
            m_receiveBtn.isEnabled = false;
            return;
        }

        int tmp_uLevel = GameLogic.InitData.CSUserData.f_uLevel;
        CSGrowupFundCfg tmp_GrowupFundCfg = CSGrowupFundCfg.GetData(m_uIndex);
        int tmp_gLevel = tmp_GrowupFundCfg.f_uLevel;

        List<int> tmp_lst =  CSGrowupFundMgr.f_instance.f_lstReceivedLevel;

        // A row can be claimed only when the fund is bought, the player level reaches the row's
        // level, and that level is not in the received list; a null list counts as nothing
        // received. Example: row level 20, player 25 and received {10, 20} gives a disabled
        // button.
        if (tmp_uLevel >= tmp_gLevel)
        {
            if (null == tmp_lst || (!tmp_lst.Contains(tmp_gLevel)))
            {
                m_receiveBtn.isEnabled = true;
            }
            else
            {
                m_receiveBtn.isEnabled = false;
            }
        }
        else
        {
            m_receiveBtn.isEnabled = false;
        }
    }


    /// <summary>
    /// 点击领取按钮
    /// </summary>
    /// <param name="obj"></param>
    private void ClickReceiveBtn(GameObject obj)
    {
        if (m_bIsClickReceiveBtn)
        {
            return;
        }
        m_bIsClickReceiveBtn = true;
        CSGrowupFundMgr.f_instance.ReceiveGrowupFund(m_uIndex);
    }

    public int f_uIndex
    {
        get { return m_uIndex; }
        set { m_uIndex = value; }
    }

    public bool f_bIsClickReceiveBtn
    {
        get { return m_bIsClickReceiveBtn; }
        set { m_bIsClickReceiveBtn = value; }
    }

}
