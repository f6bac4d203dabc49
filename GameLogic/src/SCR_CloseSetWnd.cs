/*
 * Wires the close button of a settings window: a click plays a sound and destroys the window, and
 * when m_bInSelectLevel is set it goes on to enter battle through the hero-selection manager's
 * fight button.
 */
using UnityEngine;

using GameLogic;
using GameLogic.Framework;

public class SCR_CloseSetWnd : MonoBehaviour
{
    public GameObject _goCloseBtn;
    public bool m_bInSelectLevel;   // 是否在停止战斗界面中

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(_goCloseBtn).onClick = Close;
	}

    void Close(GameObject go)
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        Destroy(gameObject);

        if (m_bInSelectLevel)
        {
            SCR_SelectHeroMgr.f_instance._scrFightBtn.EnterBattleScene();
        }
    }
}
