/*
 * Login button of the login scene, wired by SCR_Init.Awake to the inputs, connecting panel, scene
 * and current-server objects. On click it reads the name and password and rejects empty ones
 * unless the platform ID is 1. It then shows the connecting panel and calls LoginGame with the
 * server chosen in SCR_CurrentServer and the recent user name. Submitting a different user name
 * empties the password field. The static f_Inst and SetConnectingPanelLabelMsg let other code show
 * or hide the connecting panel with a message.
 */
using UnityEngine;
using GameLogic.Framework;
using System.Net.NetworkInformation;
using GameLogic.Common.Audio;
using GameLogic.Scene.LoginScene;

public class SCR_LoginGameBtn : MonoBehaviour {

    GameObject _ConnectingPanel;
    GameObject _CurrentServer;
    GameObject _loginScene;
    GameObject _UserNameInput;
    GameObject _PasswordInput;

    string m_sUserName = "";
    string m_sPassword = "";

    string m_sRecentUsername = "";

    string m_sServerId      = "";
    string m_sServerName    = "";
    string m_sServerIp      = "";
    int    m_uServerPort    = 0;
    private static SCR_LoginGameBtn ms_Inst;

    void Awake()
    {
        ms_Inst = this;
    }
    void Start()
    {
        // Start runs after SCR_Init.Awake has set the input and filled in the recent name, so this
        // captures that name as the baseline for change detection.
        m_sUserName = _UserNameInput.GetComponent<UIInput>().label.text;
        EventDelegate.Add(_UserNameInput.GetComponent<UIInput>().onSubmit, OnSubmitUserName);
    }

    void OnSubmitUserName()
    {
        CheckUserNameModified();
    }

    void CheckUserNameModified()
    {
        // A changed name empties the password, so the next OnClick fails the empty check unless a
        // new password is typed, except on platform 1.
        if (_UserNameInput.GetComponent<UIInput>().label.text != m_sUserName)
        {
            m_sUserName = _UserNameInput.GetComponent<UIInput>().label.text;
            _PasswordInput.GetComponent<UIInput>().value = "";
        }
    }

    void OnClick()
    {
        CSAudioMgr.PlaySound("登录确认");
        m_sUserName = _UserNameInput.GetComponent<UIInput>().label.text;
        m_sPassword = _PasswordInput.GetComponent<UIInput>().value;
        if (string.IsNullOrEmpty(m_sUserName) || string.IsNullOrEmpty(m_sPassword))
        {
            // Platform 1 skips the empty check and goes on with whatever was entered.
            if (GameLogic.Config.CSGacConfig.f_Inst.f_uPlatformID != 1)
            {
                CSLoginMgr.f_instance.OnAuthFailed("账号或者密码不能为空!");
                return;
            }
        }

        _ConnectingPanel.SetActive(true);
        _ConnectingPanel.GetComponentInChildren<UILabel>().text = "连接中......";

        m_sRecentUsername = _loginScene.GetComponent<SCR_Init>().f_RecentUserName;

        SCR_CurrentServer curSCRServer = _CurrentServer.GetComponent<SCR_CurrentServer>();
        m_sServerId     = curSCRServer.f_sServerId;
        m_sServerName   = curSCRServer.f_sCurServerName;
        m_sServerIp     = curSCRServer.f_sServerIp;
        m_uServerPort   = curSCRServer.f_uServerPort;

        // The server fields stay empty or zero until SCR_CurrentServer has initialised. In that
        // case the pick-a-server message appears, and SetMessageBox hides the connecting panel
        // shown just above.
        if ((string.IsNullOrEmpty(m_sServerId)) || (string.IsNullOrEmpty(m_sServerIp)) || (string.IsNullOrEmpty(m_sServerName)) || (m_uServerPort == 0))
        {
            _loginScene.GetComponent<SCR_Init>().SetMessageBox("请选择服务器!");
            return;
        }
        I_Unity2Dll.LoginGame(m_sServerIp, m_uServerPort, m_sServerId, m_sServerName, m_sUserName, m_sPassword, m_sRecentUsername);
        
    }

    static public SCR_LoginGameBtn f_Inst
    {
        get { return ms_Inst; }
    }

    /// <summary>
    /// False hides the panel and leaves its text unchanged.
    /// </summary>
    public void SetConnectingPanelLabelMsg(bool bFlag, string sMsg)
    {
        _ConnectingPanel.SetActive(bFlag);
        if(bFlag)
        {
            _ConnectingPanel.GetComponentInChildren<UILabel>().text = sMsg;
        }
    }

    public GameObject f_ConnectingPanel
    {
        set { _ConnectingPanel = value; }
    }
    public GameObject f_UserNameInput
    {
        set { _UserNameInput = value; }
    }
    public GameObject f_PasswordInput
    {
        set { _PasswordInput = value; }
    }

    
    public GameObject f_loginScene
    {
        set { _loginScene = value; }
    }
    
    public GameObject f_CurrentServer
    {
        set { _CurrentServer = value; }
    }
}
