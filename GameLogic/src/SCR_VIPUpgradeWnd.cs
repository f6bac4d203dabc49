/*
 * Shows a VIP level-up popup. Start hides the content and wires the background click. ShowUpgrade
 * writes the old and new levels and schedules ShowCenter to run after the SuccessLabelAni clip has
 * played. Background clicks are ignored until ShowCenter reveals the content; the next click then
 * plays a sound and destroys the window.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Config.Recharge;
using GameLogic.Scene.MainlineScene.Recharge;

public class SCR_VIPUpgradeWnd : MonoBehaviour
{
    /// <summary>
    /// 成功动画根节点
    /// </summary>
    public Animation _goSuccessAni;

    /// <summary>
    /// 内容
    /// </summary>
    public GameObject _goCenter;

    /// <summary>
    /// 点击事件
    /// </summary>
    public GameObject _goBackground;

    /// <summary>
    /// 老VIP等级
    /// </summary>
    public UILabel _goOldLevel;

    /// <summary>
    /// 新VIP等级
    /// </summary>
    public UILabel _goNewLevel;

    /// <summary>
    /// 是否能点击退出
    /// </summary>
    private bool m_bIsCanClick;
	
	void Start()
    {
        UIEventListener.Get(_goBackground).onClick = DoExit;
        _goCenter.SetActive(false);
    }


    public void ShowUpgrade(int uNewLevel, int uOldLevel)
    {
        _goOldLevel.text = uOldLevel.ToString();
        _goNewLevel.text = uNewLevel.ToString();
        // The Animation must contain a state named "SuccessLabelAni"; its clip length sets the
        // delay before the content appears.
        Invoke("ShowCenter", _goSuccessAni["SuccessLabelAni"].clip.length);
    }

    void ShowCenter()
    {
        _goCenter.SetActive(true);
        m_bIsCanClick = true;
    }

    void DoExit(GameObject go)
    {
        // This stays false until ShowCenter has run, so a click during the animation cannot close
        // the window.
        if (!m_bIsCanClick)
            return;
        I_Unity2Dll.PlaySound("返回关闭按钮");               
        Destroy(gameObject);
    }
}
