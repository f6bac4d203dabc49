/*
 * Controls the recharge entry on the main screen: a child window toggled by open and close
 * buttons, a prompt dot driven by CSGrowupFundMgr, and a one-time automatic opening of the
 * time-limited gift window. Start records the instance, sets the collapsed state, refreshes the
 * dot and checks the one-time condition. The open and close handlers swap which button is visible.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.UI.MainlineScene.Recharge.TimelimitGift;
using GameLogic.Scene.MainlineScene.GrowupFund;
using GameLogic.Framework;
using GameLogic.InitData;

public class SCR_MainRecharge : MonoBehaviour 
{
    public GameObject _goChildWnd;
    public GameObject _goPromptPoint;

    public GameObject _goOpenChildWnd;
    public GameObject _goCloseChildWnd;

    static SCR_MainRecharge ms_instance;

	void Start () 
    {
        // SCR_OpenTimelimitGift.RefreshState only acts while this instance is set.
        ms_instance = this;

        _goChildWnd.SetActive(false);
        _goOpenChildWnd.SetActive(true);
        _goCloseChildWnd.SetActive(false);

        UIEventListener.Get(_goOpenChildWnd).onClick = ClickOpenChildWnd;
        UIEventListener.Get(_goCloseChildWnd).onClick = ClickCloseChildWnd;

        RefreshPointState();

        // 判断当前时限礼包是否首次打开
        {
            CSRechargeMgr rechargeInstace = CSRechargeMgr.f_instance;
            string sCurTimelimitName = CSTimelimitGiftMgr.f_instance.f_sCurGiftName;
            // Opens only when a gift name is set, the recharge manager's f_bIsOnce flag is still
            // true, and the "PVP首充" check reports finished.
            if (sCurTimelimitName != "" && rechargeInstace.f_bIsOnce && I_Unity2Dll.CheckFinished("PVP首充"))
            {
                // The flag is cleared first so later Start calls do not open the window again.
                rechargeInstace.f_bIsOnce = false;
                CSRechargeMgr.f_instance.OpenTimelimitWnd();
            }
        }

	}

    /// <summary>
    /// 打开子窗口
    /// </summary>
    /// <param name="go">Go.</param>
    void ClickOpenChildWnd(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        // The two buttons stay in opposite states, with the open button visible only while the
        // child window is hidden.
        _goChildWnd.SetActive(true);
        _goOpenChildWnd.SetActive(false);
        _goCloseChildWnd.SetActive(true);
        
    }

    /// <summary>
    /// 关闭子窗口
    /// </summary>
    /// <param name="go">Go.</param>
    void ClickCloseChildWnd(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        _goChildWnd.SetActive(false);
        _goOpenChildWnd.SetActive(true);
        _goCloseChildWnd.SetActive(false);
    }

    /// <summary>
    /// 刷新提示点的状态
    /// </summary>
    public void RefreshPointState()
    {
        bool bShowPoint = CSGrowupFundMgr.f_instance.CheckIsShowPromptPoint();
        _goPromptPoint.SetActive(bShowPoint);
    }

    public static SCR_MainRecharge f_instance
    {
        get { return ms_instance; }
    }
}
