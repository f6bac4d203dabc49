/*
 * One entry in the server list. A parent sets its connection data and shared UI objects through
 * the write-only properties, then Init shows the name and state icon. A click copies the server's
 * id, name, IP and port onto SCR_CurrentServer, then checks whether saved login details match the
 * typed user name on that server. If a recent user and a typed name both exist but no record
 * matches, it shows the message box and blanks both inputs; otherwise it refreshes the list and
 * hides the list window.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_ServerListItem : MonoBehaviour {

    //UI控件
    public UILabel _goServerNameLabel;
    public UISprite _goServerStateSp;
    public GameObject _goSelectedObj;
    //参数
    private string m_sServerId;
    private string m_sServerName;
    private string m_sServerIp;
    private int m_uServerPort;
    /// <summary>
    /// Holds the enabled state until Init overwrites it.
    /// </summary>
    private int m_uServerState = (int)EMServerState.EM_SERVER_ENABLE;

    //脚本
    private GameObject _MessageBox;
    private GameObject _CurrentServer;
    private GameObject _UserNameInput;
    private GameObject _PasswordInput;
    private SCR_Init m_scrInit;
    private GameObject m_serverListWnd; //服务器列表界面，用于选择服务器时隐藏
    private SCR_ServerListMgr m_serlistMgr;

    /// <summary>
    /// f_serverListWnd and f_CurrentServer must be set first: this method reads the list manager
    /// from the window, and RefreshServerListItem reads the current server.
    /// </summary>
    public void Init(string sServerName, int uServerState)
    {
        m_sServerName = sServerName;
        m_uServerState = uServerState;
        _goServerNameLabel.text = sServerName;
        m_serlistMgr = m_serverListWnd.GetComponent<SCR_ServerListMgr>();
        RefreshServerListItem(uServerState);
    }

    public void RefreshServerListItem(int uServerState)
    {
        SCR_CurrentServer csCurrentServer = _CurrentServer.GetComponent<SCR_CurrentServer>();
        // A state value outside the four cases leaves the sprite unchanged.
        switch (uServerState)
        {
            case (int)EMServerState.EM_SERVER_ENABLE:
                _goServerStateSp.spriteName = "服务器_空闲";
                break;
            case (int)EMServerState.EM_SERVER_CROWDED:
                _goServerStateSp.spriteName = "服务器_拥挤";
                break;
            case (int)EMServerState.EM_SERVER_FULL:
                _goServerStateSp.spriteName = "服务器_爆满";
                break;
            case (int)EMServerState.EM_SERVER_MAINTAIN:
                _goServerStateSp.spriteName = "服务器_维护";
                break;
            default:
                break;
        }
        // The selection mark is matched by server name, not by id.
        if (csCurrentServer.f_sCurServerName == m_sServerName)
        {
            _goSelectedObj.SetActive(true);
        }
        else
        {
            _goSelectedObj.SetActive(false);
        }
    }


    void OnClick()
    {
        CSAudioMgr.PlaySound("点击确认");

        SCR_CurrentServer csCurrentServer = _CurrentServer.GetComponent<SCR_CurrentServer>();
        // The current server is switched before the saved-login check, so it changes even when the
        // message box appears afterwards.
        csCurrentServer.f_sServerId = m_sServerId;
        csCurrentServer.f_sCurServerName = m_sServerName;
        csCurrentServer.f_sServerIp = m_sServerIp;
        csCurrentServer.f_uServerPort = m_uServerPort;

        //更改当前服务器后刷新账号记录
        string username = _UserNameInput.GetComponent<UIInput>().label.text;
        // The message appears only when all three hold: a recent user exists, a name is typed, and
        // no saved record matches that name, server and address. An empty typed name or no recent
        // user goes straight to refreshing the list.
        if (!string.IsNullOrEmpty(m_scrInit.f_RecentUserName) && 
            !string.IsNullOrEmpty(username) && 
            !I_Unity2Dll.CheckAutoFillLoginInfo(username, m_sServerName, m_sServerIp, m_uServerPort))
        {
            _MessageBox.SetActive(true);
            _MessageBox.GetComponentInChildren<UILabel>().text = "未能在本地找到对应的账号记录，请手动输入账号密码";
            _UserNameInput.GetComponent<UIInput>().label.text = null;
            _PasswordInput.GetComponent<UIInput>().label.text = null;
        }
        else
        {
            // The list window is closed only on this branch. After the message box it stays open.
            m_serlistMgr.RefreshServerList();
            m_serverListWnd.SetActive(false);
        }

    }


    /// <summary>
    /// Write-only setters that the parent fills before Init and before any click.
    /// </summary>
    public string f_sServerId
    {
        set { m_sServerId = value; }
    }

    public string f_sServerIp
    {
        set { m_sServerIp = value; }
    }

    public int f_uServerPort
    {
        set { m_uServerPort = value; }
    }

    public GameObject f_MessageBox
    {
        set { _MessageBox = value; }
    }

    public GameObject f_CurrentServer
    {
        set { _CurrentServer = value; }
    }

    public GameObject f_UserNameInput
    {
        set { _UserNameInput = value; }
    }

    public GameObject f_PasswordInput
    {
        set { _PasswordInput = value; }
    }

    public SCR_Init f_scrInit
    {
        set { m_scrInit = value; }
    }

    public GameObject f_serverListWnd
    {
        set { m_serverListWnd = value; }
    }
}
