/*
 * Shows the current time-limited gift pack and starts its payment. OpenTimelimitGiftWnd takes the
 * gift name from CSTimelimitGiftMgr and rebuilds one TimelimitItem per award row. It also fills
 * the price, time, title, icon and discount text from the gift config. ClickRecharge sends one
 * payment order per opening, locked by m_bIsClick until Clear or f_bIsClick resets it. SetTime
 * lets outside code update the countdown text.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config.Recharge;
using GameLogic.Common.Audio;

using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.UI.MainlineScene.Recharge.TimelimitGift;
using GameLogic.Common;

public class SCR_TimelimitGiftWnd : MonoBehaviour
{
    public GameObject _goGrid;
  
    public UILabel _goNowPriceLabel;
    public UILabel _goOldPriceLabel;

    public GameObject _goRechargeBtn;
    public GameObject _goExitBtn;

    public UILabel _goTimeLabel;
    public UILabel _goTitleLabel;
    public UISprite _goGiftIcon;
    public UIScrollView _goScrollView;
    public UILabel _goFavorable;

    UIGrid m_goUIGrid;

    private string m_sGiftName;

    private static SCR_TimelimitGiftWnd ms_instance = null;

    private bool m_bIsClick = false;

    public bool f_bIsClick
    {
        get { return m_bIsClick; }
        set { m_bIsClick = value; }
    }

    void Start()
    {
        UIEventListener.Get(_goRechargeBtn).onClick = ClickRecharge;
        UIEventListener.Get(_goExitBtn).onClick = DoExit;
        // The instance is stored in Start, so f_instance does not point at this window until Start
        // has run.
        SCR_TimelimitGiftWnd.ms_instance = this;
    }

    public static SCR_TimelimitGiftWnd f_instance
    {
        get
        {
            return SCR_TimelimitGiftWnd.ms_instance;
        }
    }

    /// <summary>
    /// Created rows, kept so that Clear can destroy them on the next opening.
    /// </summary>
    private List<GameObject> m_lstItem = null; 
    public void OpenTimelimitGiftWnd()
    {
        m_sGiftName = CSTimelimitGiftMgr.f_instance.f_sCurGiftName;
        // With no current gift, the window content stays as it was.
        if (!string.IsNullOrEmpty(m_sGiftName))
        {
            if (m_lstItem == null)
            {
                m_lstItem = new List<GameObject>();
            }

            // Destroys the previous rows and clears the payment lock before rebuilding.
            Clear();
            List<CSTimelimitGiftAwardCfg> lstData = CSTimelimitGiftAwardCfg.GetData(m_sGiftName);
            _goScrollView.ResetPosition();
            SCR_TimelimitItem timeItem;
            for (int i = 0; i < lstData.Count; i++)
            {
                GameObject go = CSPrefabMgr.CreateGameObject("TimelimitItem");
                Transform transItoru = go.transform;
                transItoru.parent = _goGrid.transform;
                transItoru.localPosition = Vector3.zero;
                transItoru.localScale = Vector3.one;
                m_lstItem.Add(go);

                timeItem = go.GetComponent<SCR_TimelimitItem>();
                string sItemName = lstData[i].f_sItemName;
                int uItemNum = lstData[i].f_uItemNum;
                string sItemType = lstData[i].f_sItemType;
                timeItem.Init(sItemName, uItemNum, sItemType);
            }
            if (m_goUIGrid == null)
            {
                m_goUIGrid = _goGrid.GetComponent<UIGrid>();
            }
            m_goUIGrid.repositionNow = true;


            CSTimelimitGiftCfg csData = CSTimelimitGiftCfg.GetData(m_sGiftName);
            // Prices are stored in hundredths and shown divided by 100, so 680 shows as "￥6.8".
            _goNowPriceLabel.text = "￥" + (csData.f_uNowPrice / 100f);
            _goOldPriceLabel.text = "￥" + (csData.f_uOldPrice / 100f);
            _goTimeLabel.text = CSTimelimitGiftMgr.f_instance.GetTimeFormat();
            _goTitleLabel.text = csData.f_sDisplayName;
            _goGiftIcon.spriteName = csData.f_sGiftIcon;
            _goFavorable.text = csData.f_sFavorable;
        }
    }

    /// <summary>
    /// Called only after OpenTimelimitGiftWnd has created the list. It destroys every stored row,
    /// empties the list and resets the payment lock.
    /// </summary>
    private void Clear()
    {
        int count = m_lstItem.Count;
        if (m_lstItem.Count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject.Destroy(m_lstItem[i]);
            }
            m_lstItem.Clear();
        }
        m_bIsClick = false;
    }

    public void SetTime(string sTime)
    {
        _goTimeLabel.text = sTime;
    }

    /// <summary>
    /// With no gift name, an error sound and a message play. Otherwise the first click sends one
    /// order at the stored price in hundredths (680, say). Later clicks do nothing until the lock
    /// is cleared.
    /// </summary>
    void ClickRecharge(GameObject go)
    {
        if (string.IsNullOrEmpty(m_sGiftName))
        {
            CSAudioMgr.PlaySound("点击界面错误反馈");
            GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("礼包已经过期", Vector3.zero);
            return;
        }
        if (!m_bIsClick)
        {
            CSAudioMgr.PlaySound("点击界面正确响应");
            m_bIsClick = true;

            CSTimelimitGiftCfg csData = CSTimelimitGiftCfg.GetData(m_sGiftName);
            int uMoneyCount = (int)csData.f_uNowPrice;

            CSRechargeMgr.f_instance.CreatePaymentOrder(uMoneyCount, "礼包", m_sGiftName, 1);
        }
    }

    /// <summary>
    /// The default argument lets code close the window without a button object.
    /// </summary>
    public void DoExit(GameObject go = null)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        GameObject.Destroy(this.gameObject);
    }


}
