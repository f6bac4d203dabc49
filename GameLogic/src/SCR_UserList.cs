/*
 * Fills a grid with one entry per user name in SCR_Init's dictionary of past logins. Each
 * SCR_UserListItem gets the shared message box, current-server object, input fields and SCR_Init.
 * The setters must be called before Start, which reads the login scene; if that dictionary is
 * null, nothing is created.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Framework;


public class SCR_UserList : MonoBehaviour {
    private Dictionary<string, string> m_arrAllUsers;    //所有曾经登陆过的玩家信息
    private GameObject _MessageBox;
    private GameObject _CurrentServer;
    private GameObject _UserNameInput;
    private GameObject _PasswordInput;
    private GameObject _loginScene;


    void Start () {
        m_arrAllUsers = _loginScene.GetComponent<SCR_Init>().f_GetAllUsers;
        if (m_arrAllUsers != null)
        {
            InitUserList();
        }
    }

    void InitUserList()
    {
        SCR_Init csLoginScene = _loginScene.GetComponent<SCR_Init>();
        foreach(string username in m_arrAllUsers.Keys)
        {
            // Each entry is named after its user name, so it can be found by that name in the
            // hierarchy.
            GameObject item = I_Unity2Dll.CreateGameObject("UserList");
            item.transform.parent = this.gameObject.transform;
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.name = username;
            // A reposition is requested on every pass, and the grid lays out its children on its
            // next update.
            this.gameObject.GetComponent<UIGrid>().repositionNow = true;
            item.GetComponentInChildren<UILabel>().text = username;
            SCR_UserListItem scrListItem = item.GetComponent<SCR_UserListItem>();
            scrListItem.f_sUsername = username;
            scrListItem.f_MessageBox = _MessageBox;
            scrListItem.f_CurrentServer = _CurrentServer;
            scrListItem.f_UserNameInput = _UserNameInput;
            scrListItem.f_PasswordInput = _PasswordInput;
            scrListItem.f_scrInit = csLoginScene;
        }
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

    public GameObject f_loginScene
    {
        set { _loginScene = value; }
    }
}
