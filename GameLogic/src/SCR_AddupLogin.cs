/*
 * Drives the main-line button for cumulative login rewards. Start records the static instance and
 * hides the button, shows the tip effect only while the manager lists entries that can be
 * collected, and then shows the button again only if the action is open. A click is handled once:
 * m_bIsClick stays set until other code clears it through f_bIsClick. A click also completes the
 * reward-collection guide step when that guide is current, hides the main menu and asks the
 * manager to open the window.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Scene.MainlineScene.AddupLogin;
using GameLogic.Guide;
using GameLogic.Framework;

public class SCR_AddupLogin : MonoBehaviour
{
    public GameObject _goTip;
    
    private List<string> m_lstAllItemOrder = new List<string>();

    private bool m_bIsClick = false;

    private static SCR_AddupLogin ms_instance;
	void Start()
    {
        ms_instance = this;
        // Hiding first means Init's early return leaves the button hidden while the action is
        // closed.
        gameObject.SetActive(false);
        List<string> _lstCan = CSAddupLoginMgr.f_instance.f_lstCanCollect;
        if (null != _lstCan && _lstCan.Count > 0)
        {
            ShowOrHideFx(true);
        }
        else
        {
            ShowOrHideFx(false);
        }
        Init();
    }
    
    void Init()
    {
        if (!CSActionOpen.IsOpenAction("累计登录"))
        { 
            return; 
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    

    void OnClick()
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("点击界面正确响应");
        // The click sound plays even when a repeat click is ignored.
        if (m_bIsClick)
            return;

        switch(SCR_GuideMgr.m_sCurGuide)
        {
            case "领取礼包":
                SCR_GuideMgr.DestroyGuideMark();
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
                break;
        }

        // Set before the window is created, so further clicks do nothing until the flag is cleared
        // from outside.
        m_bIsClick = true;
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, true);
        CSAddupLoginMgr.f_instance.CreateAddupLoginWnd();
    }

    public void ShowOrHideFx(bool bIsShow = true)
    {
        _goTip.SetActive(bIsShow);
    }

    public bool f_bIsClick
    {
        set { m_bIsClick = value; }
        get { return m_bIsClick; }
    }
    
    public static SCR_AddupLogin f_instance
    {
        get { return ms_instance; }
    }
}
