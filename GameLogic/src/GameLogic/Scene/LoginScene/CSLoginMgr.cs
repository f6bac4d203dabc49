/*
 * Drives the client login flow. Login takes the chosen server and credentials and gets a password
 * hash, either by hashing typed text or by looking up a saved record in AllUsersInfo.txt. It then
 * opens the main connection, and the connection callbacks send either the name and hash or an SDK
 * uid and session, depending on the platform ID. Success handlers set up player data and save the
 * login record and the most recent user, while failure handlers shut down connections and show a
 * message box. Separately, m_dicServerList is filled from a downloaded or bundled text file, with
 * a locked flag handing the load back to the main thread.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using GameEngine.SaveData;
using GameEngine.TextFile;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Config.MultiLevelMatEffect;
using GameLogic.Fb;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Load;
using GameLogic.Rpc;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.PVP.PlayerTeam;
using GameLogic.Scene.SoldierGroup;
using GameLogic.Scene.selectLevelScene.card;
using GameLogic.SDK.AndroidSDK;
using GameEngine.NetWork.TCP;
using UnityEngine;

#endregion

namespace GameLogic.Scene.LoginScene
{
    public class CSLoginMgr
    {
        #region Fields

        /// <summary>
        /// Server, account and hash for the current attempt. Login sets all of them and OnEnterGame
        /// can also replace the user name; the connection callbacks and SaveLoginInfo read them.
        /// </summary>
        private string m_sServerId;
        private string m_sServerName;
        private string m_sUserName;
        private string m_sPasswordMD5;
        private string m_sServerIp;
        private int m_uServerPort;

        /// <summary>
        /// Uid and session supplied through SDKSaveMsg. They are sent only on the SDK platform
        /// branch in LoginGame, and on that branch OnEnterGame copies the uid into the user name.
        /// </summary>
        private string m_sUId;
        private string m_sSession;

        /// <summary>
        /// Lines of AllUsersInfo.txt, loaded on first use and grouped four per record. The lookup
        /// methods share this cache, and OnEnterGame drops it so the next read sees the record just
        /// saved.
        /// </summary>
        private ArrayList m_arrAllUsers;
        /// <summary>
        /// Server list lines keyed by position starting at 0, built by SetServerList;
        /// m_bIsLoadFinish becomes true once the dictionary is filled.
        /// </summary>
        private Dictionary<int, string> m_dicServerList;
        private bool m_bIsLoadFinish;
        /// <summary>
        /// The download completion handler writes this and other callers read it, so access goes
        /// through the locked property f_NeedLoadServerListByMainThread.
        /// </summary>
        private bool m_bNeedLoadServerListByMainThread;
        private string ServerListUrl;

        // 存储文件夹
        private string m_sPath = Application.persistentDataPath;

        #endregion

        #region 单例

        private static CSLoginMgr ms_instance;

        public static CSLoginMgr f_instance
        {
            // The instance is created on the first read of f_instance and reused after that.
            get { return ms_instance ?? (ms_instance = new CSLoginMgr()); }
        }

        #endregion

        /// <summary>
        ///     和LoginServer通讯
        /// </summary>
        public void ConnectToServer(EConnClient eConnID, string ip, int port)
        {
            // Connects using m_sServerIp and m_uServerPort as stored by Login, so Login must store
            // them before this call.
            SCR_AsyncConnClient.CreateConnClient(eConnID, m_sServerIp, m_uServerPort);
        }

        /// <summary>
        ///     SCR_AsyncConnClient里面OnConnected执行后调用
        /// </summary>
        public void OnConnectedSuccess(ushort eConnID)
        {
            // A fresh connection logs in with isFirstLogin true, while OnReConnSuccess below sends
            // false for the same request.
            LoginGame(true);
        }

        /// <summary>
        ///     SCR_AsyncConnClient里面OnConnected执行后调用
        /// </summary>
        public void OnReConnSuccess(ushort eConnID)
        {
            LoginGame(false);
        }

        //ConnectionMgr.cs里面DoReconnFailedCallBack里面调用
        public void LoginGame(bool isFirstLogin)
        {
            // On the SDK platform tested here, the server gets the uid and session saved by
            // SDKSaveMsg instead of the name and MD5 hash, so SDKSaveMsg must run before the
            // connection completes.
            if (CSGacConfig.f_Inst.f_uPlatformID == (uint) ePlatformID.Xiaomi)
            {
                f_instance.SDKLoginGame(isFirstLogin);
            }
            else
            {
                CSGac2GasShellCall.LoginGame(m_sServerId, m_sUserName,
                    m_sPasswordMD5, isFirstLogin,
                    CSGacConfig.f_Inst.f_uPlatformID);
            }
        }

        public void SDKSaveMsg(string sUid, string sSession)
        {
            m_sUId = sUid;
            m_sSession = sSession;
        }

        public void SDKLoginGame(bool IsFirstLogin)
        {
            CSGac2GasShellCall.SDKMILoginGame(m_sServerId, m_sUId, m_sSession,
                IsFirstLogin,
                CSGacConfig.f_Inst.f_uPlatformID);
        }

        /// <summary>
        ///     对密码进行MD5编码
        /// </summary>
        /// <param name="sPassword"> 用户的密码 </param>
        private string Encrypt(string sPassword)
        {
            // Hashes the UTF-8 bytes of the password. CSCodeConvert.BytesToHexStr turns the
            // 16-byte MD5 digest into a hex string, and Clear then releases the provider.
            var md5 = new MD5CryptoServiceProvider();
            var sScoure = Encoding.UTF8.GetBytes(sPassword);
            var result = md5.ComputeHash(sScoure);
            var sHush = CSCodeConvert.BytesToHexStr(result);
            md5.Clear();

            return sHush;
        }

        /// <summary>
        ///     进入密码输入成功,找出当前的用户登陆的密码(MD5编码后)
        /// </summary>
        //返回空的时候,表示 选服信息在记录中没有找到
        private string FindOutPasswordMD5()
        {
            //先查找存储用户输入记录中是否有输入的信息
            if (m_arrAllUsers == null)
                m_arrAllUsers = CSTextFile.LoadFile(m_sPath, "AllUsersInfo.txt");

            //如果存储用户输入记录中有用户输入的信息
            if (m_arrAllUsers != null)
            {
                // Each record spans four entries: "id,ip,port,name", the user name, the password
                // MD5 and a dash separator. That is why the index steps by 4 and only entries i,
                // i+1 and i+2 are read.
                for (var i = 0; i < m_arrAllUsers.Count; i += 4)
                {
                    var arrServerInfo = m_arrAllUsers[i].ToString().Split(',');
                    var sServerId = arrServerInfo[0];
                    var sServerIp = arrServerInfo[1];
                    var uServerPort = int.Parse(arrServerInfo[2]);
                    var sServerName = arrServerInfo[3];

                    var sUserName = m_arrAllUsers[i + 1].ToString();
                    var sPasswordMD5 = m_arrAllUsers[i + 2].ToString();

                    // All five server and user fields must match, and the first matching record
                    // supplies the stored hash. The method returns null when the file is missing
                    // or no record matches.
                    if (sServerId == m_sServerId && sServerName == m_sServerName &&
                        sServerIp == m_sServerIp && uServerPort == m_uServerPort &&
                        sUserName == m_sUserName)
                    {
                        return sPasswordMD5;
                    }
                }
            }

            return null;
        }

        // 检查登陆用户是否输入(在之前的记录上修改的选择服务器),
        // 或者是选择最近登录的用户时直接输入的密码
        /// <summary>
        ///     检查登陆用户 是否是在之前的记录上修改的 或者是选择最近登录的用户时直接输入的密码
        /// </summary>
        /// <param name="sRecentUsername"> 最近登录的用户名 </param>
        private bool CheckIsManualInput(string sPassword, string sRecentUsername)
        {
            // Input counts as manual when the name differs from the recent user or the password is
            // not the six-asterisk mask. Example: recent user "bob", name "bob", password "******"
            // gives false, so the saved hash is used; name "amy" with the same mask gives true.
            return !m_sUserName.Equals(sRecentUsername) || !sPassword.Equals("******");
        }

        private string GetPasswordMD5(string sPassword, string sRecentUsername)
        {
            if (CheckIsManualInput(sPassword, sRecentUsername))
            {
                // Typed input is checked before hashing. A password over 20 characters, or a user
                // name that fails CheckUserName, is reported through OnAuthFailed and returns "",
                // which Login treats as a refusal.
                if (sPassword.Length > 20)
                {
                    OnAuthFailed("密码长度超过20");
                    return "";
                }

                var checkResult = CheckUserName();
                if (!checkResult)
                {
                    OnAuthFailed("用户名是由大小写字母,数字,_ 组成的,长度小于20");
                    return "";
                }

                return Encrypt(sPassword);
            }

            // Otherwise the hash comes from the saved record for the same server and user, or is
            // null when none is found.
            return FindOutPasswordMD5();
        }

        /// <summary>
        /// 规范用户名
        /// </summary>
        /// <returns></returns>
        private bool CheckUserName()
        {
            var bResult = true;

            // The name passes only with at most 20 characters, all of them ASCII letters, digits
            // or underscores; an empty name passes. Example: "Ab_12" gives true, "ab-1" gives
            // false, and a 21-letter name gives false.
            var chs = m_sUserName.ToCharArray();

            if (chs.Length <= 20)
            {
                // 只允许大小写和下划线和数字
                for (var i = 0; i < chs.Length; i++)
                {
                    if ((chs[i] >= 'a' && chs[i] <= 'z') ||
                        (chs[i] >= 'A' && chs[i] <= 'Z') ||
                        (chs[i] >= '0' && chs[i] <= '9') || (chs[i] == '_'))
                        continue;

                    bResult = false;
                    break;
                }
            }
            else
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        ///     服务器选择页面,点击"进入"按钮后启动的登陆游戏
        /// </summary>
        public void Login(string sServerIp, int uServerPort, string sServerId, string sServerName,
            string sUsername, string sPassword, string sRecentUsername)
        {
            // Server details are stored before the hash is resolved, because FindOutPasswordMD5
            // compares saved records against these fields.
            m_sServerId = sServerId;
            m_sServerIp = sServerIp;
            m_uServerPort = uServerPort;
            m_sServerName = sServerName;

            m_sUserName = sUsername;
            // GetPasswordMD5 may already have shown a failure message through OnAuthFailed before
            // it returns.
            m_sPasswordMD5 = GetPasswordMD5(sPassword, sRecentUsername);
            // "" means the name or password was refused on the screen: no connection
            if (m_sPasswordMD5 == "")
                return;

            // The connection completes asynchronously, and OnConnectedSuccess later sends the
            // login request with this hash.
            ConnectToServer(EConnClient.eCC_Main, m_sServerIp, m_uServerPort);

            // 设置存储文件名
            CSSaveData.SetFileName(m_sServerId + "_" + m_sUserName);
        }

        /// <summary>
        ///     只有在各条件都符合的情况下才配置自动填充登陆信息.
        /// </summary>
        /// <param name="sUsername"> 用户输入的名字 </param>
        /// <param name="sServerName"> 选择的服务器名 </param>
        /// <param name="sServerIp"> 选择的服务器Ip地址 </param>
        /// <param name="uServerPort"> 选择的服务器Port </param>
        public bool CheckAutoFillLoginInfo(string sUsername, string sServerName, string sServerIp, int uServerPort)
        {
            // Returns true only when a saved record matches the given ip, port, server name and
            // user name and its id equals m_sServerId from the last Login. It also returns false
            // when no file exists.
            var bResult = false;

            if (m_arrAllUsers == null)
                m_arrAllUsers = CSTextFile.LoadFile(m_sPath, "AllUsersInfo.txt");

            if (m_arrAllUsers != null)
            {
                for (var i = 0; i < m_arrAllUsers.Count; i += 4)
                {
                    var arrServerInfo = m_arrAllUsers[i].ToString().Split(',');
                    var sServerId = arrServerInfo[0];
                    var stServerIp = arrServerInfo[1];
                    var stServerPort = int.Parse(arrServerInfo[2]);
                    var stServerName = arrServerInfo[3];

                    var sUserName = m_arrAllUsers[i + 1].ToString();

                    if (sServerId == m_sServerId && stServerIp == sServerIp && stServerPort == uServerPort &&
                        stServerName == sServerName && sUserName == sUsername)
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }

        public Dictionary<string, string> GetAllDifferentUsers()
        {
            if (m_arrAllUsers == null)
                m_arrAllUsers = CSTextFile.LoadFile(m_sPath, "AllUsersInfo.txt");

            if (m_arrAllUsers != null)
            {
                // Collects each distinct user name once, with the name as both key and value, and
                // returns null when AllUsersInfo.txt does not exist.
                var rsDics = new Dictionary<string, string>();

                for (var i = 0; i < m_arrAllUsers.Count; i += 4)
                {
                    var sUserName = m_arrAllUsers[i + 1].ToString();
                    var sPasswordMD5 = m_arrAllUsers[i + 2].ToString();

                    if (!rsDics.ContainsKey(sUserName))
                    {
                        rsDics[sUserName] = sUserName;
                    }
                }

                return rsDics;
            }

            return null;
        }

        public ArrayList GetRecentUser()
        {
            // Reads from disk on each call instead of caching. SaveLoginInfo rewrites this file
            // with two entries: the server line and the user name.
            return CSTextFile.LoadFile(m_sPath, "RecentUserInfo.txt");
        }

        #region 加载更新区服文件

        private static TextAsset m_GacServerListAsset;

        public static TextAsset f_GacServerListAsset
        {
            set { m_GacServerListAsset = value; }
        }

        public void StartLoadServerList()
        {
            // Platform ID 0 skips the download and only raises the flag, so the list is loaded on
            // the main thread instead.
            if (CSGacConfig.f_Inst.f_uPlatformID == 0)
            {
                f_NeedLoadServerListByMainThread = true;
                return;
            }
            HttpAyncDownLoad();
        }

        /// <summary>
        ///     启动下载更新文件异步线程
        /// </summary>
        private void HttpAyncDownLoad()
        {
            // ServerListURL in GacConfig: the folder of the server list files, without "https://".
            ServerListUrl = "https://" + CSGacConfig.f_Inst.GetConfigValue("ServerListURL");
            var wc = new WebClient();
            wc.DownloadFileCompleted += OnDLCompleted;
            // The remote file name uses the enum name of the platform ID plus
            // "_GacServerList.txt", but the copy is always saved as GacServerList.txt in the
            // persistent folder.
            var sFileName = ((ePlatformID) CSGacConfig.f_Inst.f_uPlatformID) + "_GacServerList.txt";
            // DownloadFileAsync returns at once, and OnDLCompleted runs when the transfer ends or
            // fails.
            wc.DownloadFileAsync(new Uri(ServerListUrl + sFileName), m_sPath + "/GacServerList.txt");
        }

        /// <summary>
        ///     更新文件下载完成或失败调用函数
        /// </summary>
        private void OnDLCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On success the saved file is parsed into the server list. On failure the partial
            // file is deleted and the locked flag asks for a main-thread load instead.
            if (e.Error == null)
            {
                var srs = new StreamReader(m_sPath + "/GacServerList.txt");
                SetServerList(srs.ReadToEnd());
                srs.Close();
            }
            else
            {
                CSTextFile.DeleteFile(m_sPath, "GacServerList.txt");
                f_NeedLoadServerListByMainThread = true;
            }
        }

        public bool f_NeedLoadServerListByMainThread
        {
            get
            {
                // The download callback can set this flag from a different thread than its
                // readers, so both accessors lock on the instance.
                lock (this)
                {
                    return m_bNeedLoadServerListByMainThread;
                }
            }
            set
            {
                lock (this)
                {
                    m_bNeedLoadServerListByMainThread = value;
                }
            }
        }

        public void LoadLocalServerList()
        {
            // The bundled "etc/GacServerList" text asset is parsed by the same SetServerList that
            // handles the downloaded file.
            SCR_ResourcesLoad.ResourcesLoadCallback resourcesLoaded = (obje) =>
            {
                var sServerItemAsset = obje as TextAsset;
                SetServerList(sServerItemAsset.text);
                return;
            };
            SCR_ResourcesLoad.ResourcesLoad(resourcesLoaded, "etc/GacServerList", typeof(TextAsset));
        }

        /// <summary>
        ///     把LoadFile变为Dictionary类型,赋值给m_dicServerList
        /// </summary>
        private void SetServerList(string content)
        {
            m_dicServerList = new Dictionary<int, string>();
            // Every line ending becomes '&' and every space is removed, even inside lines. Empty
            // pieces are skipped so the keys stay consecutive. Example: "a\r\n\r\nb c\n" becomes
            // "a&&bc&", which gives {0:"a", 1:"bc"}.
            content = content.Replace("\r\n", "&").Replace("\r", "&").Replace("\n", "&").Replace(" ", "");
            var strs = content.Split('&');
            short sIndex = 0;
            for (var i = 0; i < strs.Length; i++)
            {
                if (!strs[i].Equals(string.Empty))
                {
                    m_dicServerList.Add(sIndex, strs[i]);
                    sIndex++;
                }
            }
            // This is set only after the whole dictionary is filled, and each call starts a new
            // dictionary with keys from 0.
            m_bIsLoadFinish = true;
        }

        #endregion

        #region 储存用户登录信息

        /// <summary>
        /// AllUsersInfo.txt文件中包含 服务器的编号 IP地址 端口 服务器名称, 用户的名字, 密码的MD5值
        /// </summary>
        private void SaveLoginInfo()
        {
            // Reads the file fresh instead of using m_arrAllUsers. A new record is appended only
            // when no existing record matches all six fields, so a changed hash for the same
            // server and user adds another record.
            var arrAllUsers = CSTextFile.LoadFile(m_sPath, "AllUsersInfo.txt");
            var canSave = true;
            if (arrAllUsers != null)
            {
                for (var i = 0; i < arrAllUsers.Count; i += 4)
                {
                    var arrServerInfo = arrAllUsers[i].ToString().Split(',');
                    var sServerId = arrServerInfo[0];
                    var sServerIp = arrServerInfo[1];
                    var uServerPort = int.Parse(arrServerInfo[2]);
                    var sServerName = arrServerInfo[3];

                    var sUserName = arrAllUsers[i + 1].ToString();
                    var sPasswordMD5 = arrAllUsers[i + 2].ToString();

                    if (sServerId == m_sServerId && sServerIp == m_sServerIp && uServerPort == m_uServerPort &&
                        sServerName == m_sServerName && sUserName == m_sUserName && sPasswordMD5 == m_sPasswordMD5)
                        canSave = false;
                }
            }

            if (canSave)
            {
                // These four appends form one record, matching the four-entry stride the lookup
                // methods read.
                CSTextFile.CreateFile(m_sPath, "AllUsersInfo.txt", m_sServerId + "," + m_sServerIp + "," +
                                                                   m_uServerPort + "," + m_sServerName);
                CSTextFile.CreateFile(m_sPath, "AllUsersInfo.txt", m_sUserName);
                CSTextFile.CreateFile(m_sPath, "AllUsersInfo.txt", m_sPasswordMD5);
                CSTextFile.CreateFile(m_sPath, "AllUsersInfo.txt", "-----------------------------------------");
            }

            // The recent-user file is deleted first, so afterwards it holds only the latest server
            // line and user name.
            CSTextFile.DeleteFile(m_sPath, "RecentUserInfo.txt");
            CSTextFile.CreateFile(m_sPath, "RecentUserInfo.txt", m_sServerId + "," + m_sServerIp + "," +
                                                                 m_uServerPort + "," + m_sServerName);
            CSTextFile.CreateFile(m_sPath, "RecentUserInfo.txt", m_sUserName);
        }

        public string f_sUid
        {
            get { return m_sUId; }
        }

        public string f_sUserName
        {
            get { return m_sUserName; }
        }

        public string f_sServerId
        {
            get { return m_sServerId; }
        }

        public string f_sServerName
        {
            get { return m_sServerName; }
        }

        #endregion

        #region 最近登陆信息

        /*
            当进入游戏成功后，
            清空文件内容，将服务器编号、ip、名字、最后登陆的账户写入文件
        */

        public Dictionary<int, string> f_dicServerList
        {
            get { return m_dicServerList; }
        }

        public bool f_bIsLoadFinish
        {
            get { return m_bIsLoadFinish; }
        }

        /// <summary>
        /// 登陆成功函数
        /// </summary>
        /// <param name="message"> 原先的文字消息 </param>
        public void OnEnterGame(string message)
        {
            // On the SDK platform the uid is passed to DCAccount.login and then becomes
            // m_sUserName, so the player name and the saved records below use the uid.
            if (CSGacConfig.f_Inst.f_uPlatformID == (uint) ePlatformID.Xiaomi)
            {
                DCAccount.login(f_instance.f_sUid);
                m_sUserName = m_sUId;
            }
            // On first run the effect and material levels start at high.
            if (CSMultiLevelMatEffect.ms_bFirstRun)
            {
                CSMultiLevelMatEffect.f_CurEffectComplexLevel = EEffectComplexLevel.eECL_High;
                CSMultiLevelMatEffect.f_CurMaterialLevel = EMaterialLevel.eML_High;
            }

            //在这里初始化整个游戏的玩家信息(不初始化完，FindHero函数没用)
            CSInitFbItemAward.InitFbItemAward();
            // The player name, team data and fund window are set up before the login record is
            // saved.
            CSUserData.SetPlayerName(m_sUserName);
            CSPlayerTeam.SendToGetPlayerTeamData();
            GameLogic.Scene.MainlineScene.GrowupFund.CSGrowupFundMgr.f_instance.OpenWndInit();

            SaveLoginInfo();

            // The cached records are dropped so the next lookup reloads the file, including the
            // record just written.
            if (m_arrAllUsers != null)
            {
                m_arrAllUsers.Clear();
            }
            m_arrAllUsers = null;

            // Passes true for bIsClose with the server message, whereas the register, auth and
            // login success handlers pass false.
            SetConnectingPanel(true, message);

            CSAutoFightData.LoginSetAtuoFightData();
            CSBaseLoading.InitLoading("", "登陆结束", "主线普通");
        }

        /// <summary>
        /// 重连成功执行的函数
        /// </summary>
        public void OnResumeGame(string message)
        {
            // Handles a successful reconnect. After the level-reward request, the work depends on
            // the scene name in SCR_InitGame.LoadedLevelName, and any other name runs only the
            // shared steps after the switch.
            Debug.Log(message);
            //去重复领取完成的奖励
            CSGac2GasShellCall.GetFinishLevel("ResumeGame");

            switch (SCR_InitGame.LoadedLevelName)
            {
                case "battleScene":
                    string sHeroList;
                    // The system heroes are appended after a comma only when they may be added and
                    // the returned string is not empty. For example, "h1,h2" plus "s1" gives
                    // "h1,h2,s1".
                    if (CSBattleMgr.f_bCanAddSystemHero)
                    {
                        sHeroList = I_Unity2Dll.RetClientDataInfo("系统兵种上阵");
                    }
                    else
                    {
                        sHeroList = "";
                    }

                    var sCurHeroSlotData = CSSoldierGroup.GetSoldierGroup(CSSceneMgr.f_sCurFieldId);

                    if (sHeroList.Length > 0)
                    {
                        sCurHeroSlotData = sCurHeroSlotData + "," + sHeroList;
                    }
                    CSGac2GasShellCall.ResetLevelSelectHeros(CSSceneMgr.f_sCurFieldId, sCurHeroSlotData);

                    // 重连时战斗已经结算，把英雄经验加入数据库 
                    if (CSBattleMgr.f_instance.f_bGameOver)
                    {
                        CSConnMgrHandler.f_Inst.CloseConnPanel("DisConnectionPromptWnd");
                        // An award is granted again only when a battle result is recorded and
                        // f_bAwardOver is false. ms_bHasGiveAward is reset first, and the win flag
                        // is true only for the state string "Win".
                        var battleState = CSBattleMgr.f_instance.f_sBattleAccountState;
                        if (battleState != null &&
                            !CSBattleMgr.f_instance.f_bAwardOver)
                        {
                            CSFbItemAward.ms_bHasGiveAward = false;
                            CSFbItemAward.FbWinAward(battleState == "Win");
                        }
                        // Hero experience is sent only for a battle that was won and awarded and
                        // whose upgrade info is not yet shown.
                        if (CSBattleMgr.f_instance.f_bIsWin && CSBattleMgr.f_instance.f_bAwardOver &&
                            SCR_UpgradeHeroMgr.f_instance != null && !SCR_UpgradeHeroMgr.f_instance.f_bIsShowUpgradeInfo)
                        {
                            var uAwardRecordID = SCR_GameMain.f_instance.f_uAwardRecordID;
                            var sHeroSlotInfo = SCR_UpgradeHeroMgr.f_instance.RetBattleHeroInfo();
                            I_Unity2Dll.UpdateHeroLevelExp(uAwardRecordID, sHeroSlotInfo);
                        }
                    }
                    break;
                case "mainlineScene":
                    CSConnMgrHandler.f_Inst.CloseConnPanel("DisConnectionPromptWnd");
                    // An achievement whose get button was clicked is clicked again unless its
                    // reward window is already shown, and then the main screen guide event fires.
                    if (SCR_AchievementMgr.f_instance != null)
                    {
                        var obj = SCR_AchievementMgr.f_instance.GetClickGetBtnAchievement();
                        if (obj != null && !SCR_AchievementMgr.f_instance.f_bIsShowAchievementRewardWnd)
                        {
                            var getbtn = obj.GetComponent<SCR_AchievementItem>();
                            getbtn.OnClickGetBtn(null);
                        }
                    }
                    SCR_GuideMgr.TriggerEvent("主界面");
                    break;
                case "selectLevelScene":
                    CSConnMgrHandler.f_Inst.CloseConnPanel("DisConnectionPromptWnd");
                    break;
            }

            // These run for every scene: UI and background sound stop, and the card manager resets
            // for the reconnection.
            CSAudioMgr.StopUIBgSound();
            SCR_PlayBGMusic.StopBGMusic();
            CSCardMgr.f_instance.ReconnectionReset();
        }

        public void SetConnectingPanel(bool bIsClose, string sMessage)
        {
            CSDll2Unity.SetConnectingPanel(bIsClose, sMessage);
        }

        public void SetMessageBox(string sMessage, CSDll2Unity.SetMessageBoxCallback Callback = null)
        {
            CSDll2Unity.SetMessageBox(sMessage, Callback);
        }

        public void IfNeedForceLogin()
        {
            CSDll2Unity.ShowForceLoginPanel();
        }

        public void OnRegisterSuccess(string message)
        {
            // The register, auth and login success handlers all pass false for bIsClose together
            // with the server message.
            SetConnectingPanel(false, message);

            Debug.Log(message);
        }

        public void OnAuthSuccess(string message)
        {
            SetConnectingPanel(false, message);
        }

        public void OnLoginSuccess(string message)
        {
            SetConnectingPanel(false, message);
        }

        public void OnRegisterFailed(string message)
        {
            Debug.Log(message);
            // Connections close before the failure is shown.
            SCR_AsyncConnClient.ShutDownAllConn(null);
            SetMessageBox(message);
        }

        public void OnAuthFailed(string message)
        {
            // All connections are shut down before the message box in both branches, including for
            // the refusals GetPasswordMD5 raises before any connection exists.
            SCR_AsyncConnClient.ShutDownAllConn(null);
            // The "4002" code is replaced with a fixed prompt, and closing that prompt on the SDK
            // platform starts the SDK login again through LoginMI. Other codes are shown wrapped
            // in parentheses; for example, "17" becomes "(17)".
            if (message == "4002")
            {
                message = "选择服务器超时,请重新运行游戏 (4002)";
                SetMessageBox(message,
                    () =>
                    {
                        if (CSGacConfig.f_Inst.f_uPlatformID == (uint) ePlatformID.Xiaomi)
                            SCR_CommunicateWithJava.ms_Inst.LoginMI();
                    });
            }
            else
            {
                message = "(" + message + ")";
                SetMessageBox(message);
            }
        }

        #endregion
    }
}
