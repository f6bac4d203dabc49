/*
 * Shows or hides the time-limited gift button according to whether CSTimelimitGiftMgr has a
 * current gift, and opens the gift window through CSRechargeMgr when clicked. CSTimelimitGiftMgr
 * calls RefreshState through f_instance whenever the gift changes.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.UI.MainlineScene.Recharge.TimelimitGift;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic.Common.Audio;

public class SCR_OpenTimelimitGift : MonoBehaviour 
{
    static SCR_OpenTimelimitGift ms_instance;

	void Start () 
    {
        ms_instance = this;

        RefreshState();
        UIEventListener.Get(gameObject).onClick = ClickTimelimitGift;
	}

    void ClickTimelimitGift(GameObject obj)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        CSRechargeMgr.f_instance.OpenTimelimitWnd();
    }

    /// <summary>
    /// 刷新显示状态
    /// </summary>
    public void RefreshState()
    {
        // Nothing changes unless SCR_MainRecharge has started.
        if(SCR_MainRecharge.f_instance != null)
        {
            string sCurGiftName = CSTimelimitGiftMgr.f_instance.f_sCurGiftName;
            if (!string.IsNullOrEmpty(sCurGiftName))
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public static SCR_OpenTimelimitGift f_instance
    {
        get { return ms_instance; }
    }

    void OnDestroy()
    {
        // Cleared so callers stop reaching a destroyed button.
        ms_instance = null;
    }

}
