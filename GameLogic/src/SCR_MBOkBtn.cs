/*
 * OK button of the message box. It plays a sound and empties the first label under its parent. It
 * then hides the assigned _parent object and the server list window.
 */
using UnityEngine;
using GameLogic.Framework;
using System.Net.NetworkInformation;

public class SCR_MBOkBtn : MonoBehaviour {

    public GameObject _serverListWnd;
    public GameObject _parent;

    void OnClick()
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        transform.parent.gameObject.GetComponentInChildren<UILabel>().text = "";
        _parent.SetActive(false);
        _serverListWnd.SetActive(false);

    }
}
