/*
 * Shows and holds the server the login will connect to. Each frame, Update polls the login
 * manager. It runs a pending local server list load on this thread, then fills the server fields
 * once, as soon as loading has finished. The fields start from the list's first entry and switch
 * to the recent server from SCR_Init when that server matches an entry. SCR_LoginGameBtn reads the
 * fields through the properties, and setting the name also refreshes the label.
 */
using UnityEngine;

using GameLogic.Scene.LoginScene;

class SCR_CurrentServer : MonoBehaviour {

    string m_sServerId    = "";
    string m_sServerName  = "";
    string m_sServerIp    = "";
    int    m_uServerPort  = 0;
    /// <summary>
    /// Assigned by SCR_Init.Awake through f_loginScene; InitCurrentServer reads it, so it must be
    /// set before the server list finishes loading.
    /// </summary>
    GameObject _loginScene;
    GameObject _loginGameBtn;
    UILabel m_label = null;
    string m_sRecentServerStr;
    bool m_bInitDone = false;

    void Start()
    {
        m_label = this.gameObject.GetComponent<UILabel>();
        m_label.text = "";
    }

    void Update()
    {
        if (CSLoginMgr.f_instance.f_NeedLoadServerListByMainThread)
        {
            // The manager raises this flag to ask for the load; clearing it afterwards makes each
            // request load only once.
            CSLoginMgr.f_instance.LoadLocalServerList();
            CSLoginMgr.f_instance.f_NeedLoadServerListByMainThread = false;
        }

        // m_bInitDone keeps the lookup to a single run even though Update keeps polling after
        // loading ends.
        if (CSLoginMgr.f_instance.f_bIsLoadFinish && !m_bInitDone)
        {
            InitCurrentServer();
        }
    }

    void InitCurrentServer()
    {
        // Entries are comma-separated strings in id,ip,port,name order. Key 0 is taken as the
        // default, so the dictionary must contain it, and a non-numeric port makes int.Parse
        // throw.
        string sServer = CSLoginMgr.f_instance.f_dicServerList[0];
        string[] info = sServer.Split(','); ;
        m_sServerId = info[0];
        m_sServerIp = info[1];
        m_uServerPort = int.Parse(info[2]);
        m_sServerName = info[3];
        m_sRecentServerStr = _loginScene.GetComponent<SCR_Init>().f_GetRecentServerStr;
        if (!string.IsNullOrEmpty(m_sRecentServerStr))
        {
            string[] recentServerInfo = m_sRecentServerStr.Split(',');
            // A match needs all four fields to be equal. If several entries matched, the last one
            // visited would be kept, but the values written would be the same.
            foreach (var item in CSLoginMgr.f_instance.f_dicServerList)
            {
                string[] serverInfo = item.Value.Split(',');
                if (recentServerInfo[0] == serverInfo[0] &&
                    recentServerInfo[1] == serverInfo[1] &&
                    recentServerInfo[2] == serverInfo[2] &&
                    recentServerInfo[3] == serverInfo[3])
                {
                    m_sServerId = recentServerInfo[0];
                    m_sServerIp = recentServerInfo[1];
                    m_uServerPort = int.Parse(recentServerInfo[2]);
                    m_sServerName = recentServerInfo[3];
                }
            }
        }

        m_label.text = "当前服：" + m_sServerName;
        // Reaching this line stops further initialisation, so later changes to the list are not
        // picked up here.
        m_bInitDone = true;
    }

    public string f_sCurServerName
    {
        get { return m_sServerName; }
        set 
        {
            m_sServerName = value;
            m_label.text = "当前服：" + m_sServerName;
        }
    }
    public string f_sServerId
    {
        get { return m_sServerId; }
        set { m_sServerId = value; }
    }
    public string f_sServerIp
    {
        get { return m_sServerIp; }
        set { m_sServerIp = value; }
    }
    public int f_uServerPort
    {
        get { return m_uServerPort; }
        set { m_uServerPort = value; }
    }
    public GameObject f_loginScene
    {
        set { _loginScene = value; }
    }
    public GameObject f_loginGameBtn
    {
        set { _loginGameBtn = value; }
    }
}
