/*
 * Entry button for the growth fund window. Start registers the instance and shows the prompt point
 * when the fund manager says so. A click hides the main menu and asks the manager to open the
 * window.
 */
using UnityEngine;
using GameLogic.Scene.MainlineScene.GrowupFund;
using GameLogic.Framework;

public class SCR_OpenGrowupFund : MonoBehaviour
{
	
	public GameObject _goPromptPoint;

    private bool m_bIsClick = false;
    private static SCR_OpenGrowupFund ms_instance = null;

    void Start()
    {
        ms_instance = this;

        RefreshPointState();
    }

    void OnClick()
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");

        // The sound plays on every click, but the window opens only once until the window's exit
        // resets f_bIsClick.
        if (m_bIsClick)
        {
            return;
        }
        m_bIsClick = true;
        SCR_MainLineRoot.f_instance.ShowMainlineMenu(false);
        CSGrowupFundMgr.f_instance.OpenGrowupFundWnd();
    }

    /// <summary>
    /// 刷新图标提示点状态
    /// </summary>
    public void RefreshPointState()
    {
        bool bIsShowPoint = CSGrowupFundMgr.f_instance.CheckIsShowPromptPoint();
        _goPromptPoint.SetActive(bIsShowPoint);
    }

    private void OnDestroy()
    {
        ms_instance = null;
    }


    public bool f_bIsClick
    {
        get { return m_bIsClick; }
        set { m_bIsClick = value; }
    }

    public static SCR_OpenGrowupFund f_instance
    {
        get { return ms_instance; }
    }

}
