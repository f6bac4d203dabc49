/*
 * Handles the recharge button. The first click plays a sound, sets m_bIsClick and opens the
 * recharge window. If a time-limited gift is current, its window is opened before the recharge
 * window. Later clicks are ignored until other code clears the flag through f_bIsClick. The static
 * instance lives from Start to OnDestroy.
 */
using UnityEngine;

using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.UI.MainlineScene.Recharge.TimelimitGift;
using GameLogic.Framework;

public class SCR_OpenRecharge : MonoBehaviour
{
    private bool m_bIsClick = false;
    private static SCR_OpenRecharge ms_instance;
    void Start()
    {
        ms_instance = this;
    }

    void OnClick()
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        if (m_bIsClick)
            return;

        m_bIsClick = true;

        string _SpGiftName = CSTimelimitGiftMgr.f_instance.f_sCurGiftName;
        // An empty or null gift name skips the gift window.
        if (!string.IsNullOrEmpty(_SpGiftName))
            CSRechargeMgr.f_instance.OpenTimelimitWnd();
        CSRechargeMgr.f_instance.OpenRechargeWnd();
    }

    void OnDestroy()
    {
        ms_instance = null;
    }

    /// <summary>
    /// 是否已经点击
    /// </summary>
    public bool f_bIsClick
    {
        set
        {
            m_bIsClick = value;
        }
        get
        {
            return m_bIsClick;
        }
    }

    public static SCR_OpenRecharge f_instance
    {
        get { return ms_instance; }
    }
}
