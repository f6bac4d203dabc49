/*
 * Opens the server list window and builds one item per server. SCR_Init.OpenServerList sets the
 * shared UI objects and calls Init on every click. Init refuses with a floating message until the
 * login manager's list has loaded. It builds the items on the first open that finds servers, and
 * on later opens only refreshes the existing ones. Each item gets the id, ip, port and name from
 * its comma-separated entry. It also gets references to the message box, current-server object,
 * inputs, SCR_Init and window.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using System.Collections.Generic;
using GameLogic.Scene.LoginScene;
using GameLogic.Framework;
using GameLogic.InitData;

public class SCR_ServerListMgr : MonoBehaviour
{
	public GameObject _grid = null;
    int m_row;
    Dictionary<int, string> m_dictServerList;
    List<GameObject> m_lstServerListObj;

    GameObject _MessageBox;
    GameObject m_CurrentServer;
    GameObject m_UserNameInput;
    GameObject m_PasswordInput;
    GameObject m_loginScene;
    GameObject m_serverListWnd;

    /// <summary>
    /// Once true, Init only refreshes, so entries added to the dictionary afterwards get no items.
    /// </summary>
    bool m_bIsCreateFinish = false;

    public void Init()
    {
        bool bFinish = CSLoginMgr.f_instance.f_bIsLoadFinish;
        if (!bFinish)
        {
            I_Unity2Dll.PlaySound("点击界面错误反馈");
            CSShowWaveLabel.ShowWaveLabel("打开失败,服务器列表未加载完,请稍后再试", Vector3.zero, false, 1.0f);
            return;
        }

        gameObject.SetActive(true);

        if (m_bIsCreateFinish)
        {
            RefreshServerList();
            return;
        }

        m_dictServerList = CSLoginMgr.f_instance.f_dicServerList;

        // A missing or empty dictionary shows an empty window and leaves m_bIsCreateFinish false,
        // so the next open tries again.
        if ((m_dictServerList != null) && (m_dictServerList.Count > 0))
        {
            m_row = m_dictServerList.Count;
            CreateServerList();
        }
    }

    public void RefreshServerList()
    {
        if (m_lstServerListObj != null)
        {
            for (int i = 0; i < m_lstServerListObj.Count; i++)
            {
                SCR_ServerListItem SLI = m_lstServerListObj[i].GetComponent<SCR_ServerListItem>();
                SLI.RefreshServerListItem(1);
            }
        }

    }

    void CreateServerList()
    {
        if (m_lstServerListObj == null)
        {
            m_lstServerListObj = new List<GameObject>();
        }

        SCR_Init scrInt = m_loginScene.GetComponent<SCR_Init>();
        int index = 0;

        // i counts down but index = m_row - (i + 1) counts up, so keys are added in ascending
        // order. For example, m_row 3 gives i 2, 1, 0 and index 0, 1, 2, and keys outside 0 to
        // m_row-1 are never read.
        for (int i = m_row - 1; i >= 0; i--)
        {
            index = m_row - (i + 1);
            if (m_dictServerList.ContainsKey(index))
            {
                string sServer = m_dictServerList[index];
                string[] info = sServer.Split(',');
                GameObject item = I_Unity2Dll.CreateGameObject("ServerList");
                item.transform.parent = _grid.transform;
                // Setting parent keeps the world scale, so the local scale is reset to 1 to match
                // the grid.
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.name = "server" + index;
                
                m_lstServerListObj.Add(item);
                SCR_ServerListItem SLI = item.GetComponent<SCR_ServerListItem>();
                SLI.f_sServerId = info[0];
                SLI.f_sServerIp = info[1];
                SLI.f_uServerPort = int.Parse(info[2]);
                SLI.f_MessageBox = _MessageBox;
                SLI.f_CurrentServer = m_CurrentServer;
                SLI.f_UserNameInput = m_UserNameInput;
                SLI.f_PasswordInput = m_PasswordInput;
                SLI.f_scrInit = scrInt;
                SLI.f_serverListWnd = m_serverListWnd;
                SLI.Init(info[3], 1);
            }
        }
        // Tells the UIGrid to lay out the new children on its next update.
        _grid.GetComponent<UIGrid>().repositionNow = true;
        m_bIsCreateFinish = true;
    }

    public GameObject f_MessageBox
    {
        set { _MessageBox = value; }
    }

    public GameObject f_CurrentServer
    {
        set {m_CurrentServer = value; }
    }

    public GameObject f_UserNameInput
    {
        set { m_UserNameInput = value; }
    }

    public GameObject f_PasswordInput
    {
        set { m_PasswordInput = value; }
    }

    public GameObject f_loginScene
    {
        set { m_loginScene = value; }
    }

    public GameObject f_serverListWnd
    {
        set { m_serverListWnd = value; }
    }
}
