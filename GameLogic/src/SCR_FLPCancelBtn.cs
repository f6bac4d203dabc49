/*
 * Cancel button of the force-login prompt. It plays a sound, shuts all connections, and hides its
 * grandparent panel. It also hides the connecting panel that SCR_Init.Awake assigns through
 * f_ConnectingPanel.
 */
using UnityEngine;
using GameLogic.Framework;
using System.Net.NetworkInformation;
using GameLogic.Common.Audio;

public class SCR_FLPCancelBtn : MonoBehaviour {

    GameObject _ConnectingPanel;

    void OnClick()
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        I_Unity2Dll.ShutDownAllConn();

        transform.parent.parent.gameObject.SetActive(false);
        _ConnectingPanel.SetActive(false);
    }
    public GameObject f_ConnectingPanel
    {
        set { _ConnectingPanel = value; }
    }
}
