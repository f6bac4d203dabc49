/*
 * Drives the login scene. Awake chooses the SDK or plain widget set by platform ID and loads the
 * saved users, recent server and recent user name. It then hands one connecting panel, scene
 * object and set of inputs to the button, current-server and server-list scripts so they work on
 * the same objects. It subscribes to SCR_Dll2Unity events for connection status, message boxes,
 * the force-login prompt and the black fade, and unsubscribes in OnDestroy. The black overlay and
 * login backgrounds use TweenAlpha tweens, and chained Invoke timers decide when each fade starts.
 */
using UnityEngine;
using System.Collections;
using GameLogic.Framework;
using System.Net.NetworkInformation;
using GameLogic.Common.Audio;
using GameLogic.UI.LoginScene.MessgeBox;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.SDK.AndroidSDK;

public class SCR_Init : MonoBehaviour
{
    public static SCR_Init ms_Inst = null;

    System.Collections.Generic.Dictionary<string, string> m_arrAllUsers = null;
    /// <summary>
    /// Awake reads element 0 as the recent server string and element 1 as the recent user name.
    /// </summary>
    System.Collections.ArrayList m_arrRecentUser = null;

    string m_sRecentServerStr = "";
    string m_sRecentUserName = "";

    public GameObject _ConnectingPanel;
    public GameObject _MessageBox;
    public GameObject _ForceLoginPanel;
    public GameObject _loginGameBtn;
    public GameObject _CurrentServer;
    public GameObject _UserList;
    public GameObject _FLPOkBtn;
    public GameObject _FLPCancelBtn;
    public GameObject _UserNameInput;
    public GameObject _PasswordInput;
    public GameObject _openServerList;
    public GameObject _serverListWnd;
    public GameObject _serverListWndBG;
    public GameObject _BlackBg;
    public GameObject _LoginBg;
    public GameObject _ColiderBg;
    public GameObject _Down;
    public GameObject _SDKColiderBg;
    public GameObject _SDKDown;
    public GameObject _SDKloginGameBtn;
    public GameObject _SDKCurrentServer;
    public GameObject _SDKUserNameInput;
    public GameObject _SDKPasswordInput;
    public GameObject _SDKopenServerList;
    public TweenAlpha _TweenAlpha;
    TweenAlpha tweenAlpha;
    int uShowTime;
    void Awake()
    {
        ms_Inst = this;
        // Any non-zero platform ID switches to the SDK widgets. The swaps must come before the
        // wiring below so the SDK button, inputs and server label are the ones connected.
        if (CSGacConfig.f_Inst.f_uPlatformID != 0)
        {
            _ColiderBg.SetActive(false);
            _Down.SetActive(false);
            _SDKColiderBg.SetActive(true);
            _SDKDown.SetActive(true);
            _loginGameBtn = _SDKloginGameBtn;
            _CurrentServer = _SDKCurrentServer;
            _UserNameInput = _SDKUserNameInput;
            _PasswordInput = _SDKPasswordInput;
            _openServerList = _SDKopenServerList;
        }
        
        _ConnectingPanel.SetActive(false);
        _LoginBg.SetActive(false);
        m_arrAllUsers = I_Unity2Dll.GetAllUsers();

        m_arrRecentUser = I_Unity2Dll.GetRecentUser();

        // A one-element list gives a recent server but leaves the user name empty.
        if (m_arrRecentUser != null && m_arrRecentUser.Count >= 1)
        {
            m_sRecentServerStr = m_arrRecentUser[0].ToString();
            if (m_arrRecentUser.Count >= 2)
                m_sRecentUserName =  m_arrRecentUser[1].ToString();
        }
        // These assignments happen in Awake because SCR_LoginGameBtn.Start already reads
        // _UserNameInput, and scene Awake calls run before Start calls.
        _FLPCancelBtn.GetComponent<SCR_FLPCancelBtn>().f_ConnectingPanel = _ConnectingPanel;
        _FLPOkBtn.GetComponent<SCR_FLPOkBtn>().f_ConnectingPanel         = _ConnectingPanel;
                        
        _loginGameBtn.GetComponent<SCR_LoginGameBtn>().f_ConnectingPanel = _ConnectingPanel;
        _loginGameBtn.GetComponent<SCR_LoginGameBtn>().f_loginScene      = this.gameObject;
        _loginGameBtn.GetComponent<SCR_LoginGameBtn>().f_UserNameInput = _UserNameInput;
        _loginGameBtn.GetComponent<SCR_LoginGameBtn>().f_PasswordInput = _PasswordInput;
        _loginGameBtn.GetComponent<SCR_LoginGameBtn>().f_CurrentServer = _CurrentServer;

        _CurrentServer.GetComponent<SCR_CurrentServer>().f_loginScene = this.gameObject;
        _CurrentServer.GetComponent<SCR_CurrentServer>().f_loginGameBtn = _loginGameBtn;

        // The name goes into the label, not the input value, because SCR_LoginGameBtn reads and
        // compares the label text.
        _UserNameInput.GetComponent<UIInput>().label.text = m_sRecentUserName;

        // The events are static, so a delegate left subscribed would keep this destroyed object
        // reachable; OnDestroy removes all four.
        SCR_Dll2Unity.SetConnectingPanelEvent += SetConnectingPanel;
        SCR_Dll2Unity.SetMessageBoxEvent += SetMessageBox;
        SCR_Dll2Unity.ShowForceLoginPanelEvent += ShowForceLoginPanel;
        SCR_Dll2Unity.SetBlackShowEvent += SetBlackShow;
        tweenAlpha = _BlackBg.transform.GetComponent<TweenAlpha>();
        // Seconds from the start of a fade-out until SetBlackShow(false) schedules the overlay to
        // fade back in.
        uShowTime = I_Unity2Dll.RetBattleValueCfgNum("战斗展示时间");
    }
	
    void Start () 
    {
        if(m_arrRecentUser != null && m_arrRecentUser.Count != 0)
        {
            // The password input holds this placeholder text, and SCR_LoginGameBtn.OnClick sends
            // the input value as the password.
            _PasswordInput.GetComponent<UIInput>().value = "******";
        }

        UIEventListener.Get(_openServerList).onClick += OpenServerList;
        UIEventListener.Get(_serverListWndBG).onClick += CloseServerListWnd;
	}

    public void ShowSceneBg()
    {
        // Fades the scene background in, then stops the battle show check half a second after that
        // fade's duration.
        _TweenAlpha.enabled = true;
        _TweenAlpha.PlayForward();
        Invoke("SoldierDeath", _TweenAlpha.duration + 0.5f);
    }

    void SoldierDeath()
    {
        I_Unity2Dll.StopBattleShowCheck();
    }

    /// <summary>
    /// True fades the overlay to opaque and, after the fade's duration, calls InvokeSetBlackOpen.
    /// False fades it clear and, after uShowTime seconds, calls InvokeSetBlackClose, which fades it
    /// back in. With uShowTime 5 and duration 1, the overlay stays fully clear for about 4 seconds.
    /// </summary>
    void SetBlackShow(bool bShowBlack)
    {
        if (bShowBlack)
        {
            tweenAlpha.from = 0.0f;
            tweenAlpha.to = 1.0f;
            // Rewinding is needed so the tween replays from the new from value instead of staying
            // at its end.
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
            Invoke("InvokeSetBlackOpen", tweenAlpha.duration);
        }
        else
        {
            tweenAlpha.from = 1.0f;
            tweenAlpha.to = 0.0f;
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
            Invoke("InvokeSetBlackClose", (float)uShowTime);
        }        
    }

    public void ShowLoginBg()
    {
        // Platform 1 hands login to the Java side instead of showing the login backdrop.
        if (CSGacConfig.f_Inst.f_uPlatformID == 1)
        {
            SCR_CommunicateWithJava.ms_Inst.LoginMI();
        }
        else
        {
            _LoginBg.SetActive(true);
            _LoginBg.GetComponent<TweenAlpha>().PlayForward();
            ShowSceneBg();
            // Pending overlay timers are cancelled so the fade loop cannot restart over the login
            // screen. The fade then starts at the current alpha, so an overlay caught mid-fade
            // does not jump.
            if (IsInvoking("InvokeSetBlackOpen"))
            {
                CancelInvoke("InvokeSetBlackOpen");
            }
            if (IsInvoking("InvokeSetBlackClose"))
            {
                CancelInvoke("InvokeSetBlackClose");
            }
            tweenAlpha.from = tweenAlpha.value;
            tweenAlpha.to = 0f;
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
        }
    }

    /// <summary>
    /// Same steps as the non-platform-1 branch of ShowLoginBg, with the SDK collider background
    /// also hidden; no platform check is made here.
    /// </summary>
    public void ShowSDKLoginBg()
    {
         _SDKColiderBg.SetActive(false);
        _LoginBg.SetActive(true);
        _LoginBg.GetComponent<TweenAlpha>().PlayForward();
        ShowSceneBg();
        if (IsInvoking("InvokeSetBlackOpen"))
        {
            CancelInvoke("InvokeSetBlackOpen");
        }
        if (IsInvoking("InvokeSetBlackClose"))
        {
            CancelInvoke("InvokeSetBlackClose");
        }
        tweenAlpha.from = tweenAlpha.value;
        tweenAlpha.to = 0f;
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }
    void InvokeSetBlackClose()
    {
        SetBlackShow(true);
    }

    void InvokeSetBlackOpen()
    {
        I_Unity2Dll.SetBattleShow();
    }

    /// <summary>
    /// Changes the text only while the panel is already shown, and bIsClose then hides it. A hidden
    /// panel is left hidden.
    /// </summary>
    public void SetConnectingPanel(bool bIsClose, string sMessage)
    {
        if (_ConnectingPanel != null && _ConnectingPanel.activeSelf == true)
        {
            _ConnectingPanel.GetComponentInChildren<UILabel>().text = sMessage;
            if(bIsClose)
                _ConnectingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// The connecting panel is hidden first. If the message box is already open, the new message
    /// and callback are dropped, and Init is only called when a callback is given.
    /// </summary>
    public void SetMessageBox(string sMessage, CSDll2Unity.SetMessageBoxCallback Callback = null)
    {
		if (_ConnectingPanel.activeSelf == true)
            _ConnectingPanel.SetActive(false);

        if (_MessageBox.activeSelf == false)
        {
			if(Callback != null)
			{
				_MessageBox.GetComponent<SCR_MessageBox>().Init(Callback);
			}
            _MessageBox.SetActive(true);
            _MessageBox.GetComponentInChildren<UILabel>().text = sMessage;
        }
    }

    public void ShowForceLoginPanel()
    {
        if (_ForceLoginPanel.activeSelf == false)
        {
            _ForceLoginPanel.SetActive(true);
        }
    }

    void OpenServerList(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        // The shared objects are handed over on every open, before Init, because Init may build
        // list items that copy these references.
        SCR_ServerListMgr sclm = _serverListWnd.GetComponent<SCR_ServerListMgr>();
        sclm.f_MessageBox    = _MessageBox;
        sclm.f_loginScene    = this.gameObject;
        sclm.f_CurrentServer = _CurrentServer;

        sclm.f_UserNameInput = _UserNameInput;
        sclm.f_PasswordInput = _PasswordInput;
        sclm.f_serverListWnd = _serverListWnd;

        sclm.Init();
    }

    void CloseServerListWnd(GameObject go)
    {
        _serverListWnd.SetActive(false);
    }

    /// <summary>
    /// Read by SCR_CurrentServer to preselect the last used server.
    /// </summary>
    public string f_GetRecentServerStr { get { return m_sRecentServerStr; } }
    public System.Collections.Generic.Dictionary<string, string> f_GetAllUsers { get { return m_arrAllUsers; } }

    public string f_RecentUserName
    {
        get { return m_sRecentUserName; }
        set { m_sRecentUserName = value; }
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.SetConnectingPanelEvent -= SetConnectingPanel;
        SCR_Dll2Unity.SetMessageBoxEvent -= SetMessageBox;
        SCR_Dll2Unity.ShowForceLoginPanelEvent -= ShowForceLoginPanel;
        SCR_Dll2Unity.SetBlackShowEvent -= SetBlackShow;
    }
}
