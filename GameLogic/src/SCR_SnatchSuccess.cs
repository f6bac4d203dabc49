/*
 * Shows a success popup. Init fills it and activates it; exit hides it without destroying it, so
 * the same object can be reused. bRobot chooses the title and whether the gain is shown per two
 * hours.
 */
using UnityEngine;
using GameLogic.Rpc;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Common.Audio;

public class SCR_SnatchSuccess : MonoBehaviour
{
    /// <summary>
    /// 退出按钮
    /// </summary>
    public GameObject _goExit;

    /// <summary>
    /// 标题成功标志
    /// </summary>
    public UILabel _labelTitle;

    /// <summary>
    /// 资源数量
    /// </summary>
    public UILabel _labelAddRes;

    private string m_sCurSlaveID;
    private bool m_bRobot;
	
	void Start()
	{
        UIEventListener.Get(_goExit).onClick = DoExit;
	}

    public void Init(string sCurSlaveID, int uAddRes, bool bRobot)
    {
        m_sCurSlaveID = sCurSlaveID;
        m_bRobot = bRobot;
        if(bRobot)
        {
            _labelTitle.text = "成功奴役！";
            _labelAddRes.text = "+" + uAddRes + "/两小时";
        }
        else
        {
            _labelTitle.text = "成功掠夺！";
            _labelAddRes.text = "+" + uAddRes;
        }
        gameObject.SetActive(true);
    }

    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        gameObject.SetActive(false);

        // Only non-robot results report the captured slave id to the server when the popup closes.
        if (!m_bRobot)
            CSGac2GasShellCall.InfromNewSlave(m_sCurSlaveID);
    }
}
