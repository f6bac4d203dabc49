/*
 * Confirm button of the force-login prompt. It hides its grandparent panel and relabels the
 * connecting panel assigned by SCR_Init.Awake. It then calls ForceLogin(true).
 */
using UnityEngine;
using GameLogic.Framework;
using System.Net.NetworkInformation;

public class SCR_FLPOkBtn : MonoBehaviour {

    GameObject _ConnectingPanel;
    void OnClick()
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");

        transform.parent.parent.gameObject.SetActive(false);
        _ConnectingPanel.GetComponentInChildren<UILabel>().text = "正在顶号中，请稍后......";
        I_Unity2Dll.ForceLogin(true);
    }
    public GameObject f_ConnectingPanel
    {
        set { _ConnectingPanel = value; }
    }
}
