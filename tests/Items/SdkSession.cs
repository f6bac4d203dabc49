using System;
using System.Reflection;
using GameLogic.Config;
using GameLogic.Scene.LoginScene;
using UnityEngine;
using Xunit;

namespace Tests.Items
{
    /// <summary>
    /// The program from its start to the main city with PlatformID 1 (etc/GacConfig "PlatformID,1"):
    /// the Android SDK's sign-in (the stand-in signs in a test account), then the SDK login answered
    /// by account.txt as the account login. Dispose puts PlatformID 0 back and ends the game.
    /// </summary>
    public sealed class SdkSession : IDisposable
    {
        static readonly FieldInfo ms_platform = typeof(CSGacConfig).GetField("m_uPlatformID", BindingFlags.Instance | BindingFlags.NonPublic);
        public readonly FakeServer f_server = new FakeServer();

        public SdkSession()
        {
            try
            {
                Session.FreshData();
                f_server.Script(Session.ms_sAccount);
                UnityHost.Reset();
                // the game reads etc/GacConfig once a process: read it, then switch the platform
                CSGacConfig.f_Inst.GetConfigInfo(() => { });
                ms_platform.SetValue(CSGacConfig.f_Inst, 1);
                // this start's server list: its download fails in the background (nothing serves it here), and then
                // the shipped list is read into a new dictionary, after an earlier start's list may have been shown
                System.Collections.Generic.Dictionary<int, string> dicOldList = CSLoginMgr.f_instance.f_dicServerList;
                Program.LoadSceneObjects("initScene");
                Pump(() => CSLoginMgr.f_instance.f_dicServerList != dicOldList && GameObject.Find("SDKDown/CurrentServer") != null && Session.Label("SDKDown/CurrentServer").StartsWith("当前服："));
                CSLoginMgr.f_instance.f_dicServerList[0] = "1,127.0.0.1," + f_server.f_uPort + ",测试服";
                Click("SDKDown/OpenServerList");
                Click("ServerListWnd/Grid/server0");
                Click("SDKColiderBg");
                Pump(() => GameObject.Find("LoginBg") != null);
                Click("SDKDown/LoginGameBtn");
                f_server.Accept(Program.Frame);
                Pump(() => Application.loadedLevelName == "mainlineScene" && SCR_MainLineRoot.f_instance != null && GameObject.Find("loadingScene") == null);
                for (int i = 0; i < 15; i++)
                {
                    Step();
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public void Step()
        {
            Program.Frame();
            f_server.Serve();
        }

        public void Pump(Func<bool> done)
        {
            FakeServer.Pump(Step, done);
        }

        // the next RPC of that name the client sends (earlier ones are dropped), answered by the script
        public System.Collections.Generic.KeyValuePair<string, object[]> Expect(string sName)
        {
            System.Collections.Generic.KeyValuePair<string, object[]> found = default;
            Pump(() =>
            {
                int i = f_server.f_lstRecv.FindIndex(rpc => rpc.Key == sName);
                if (i >= 0)
                {
                    found = f_server.f_lstRecv[i];
                    f_server.f_lstRecv.RemoveRange(0, i + 1);
                }
                return i >= 0;
            });
            return found;
        }

        public void Click(string sPath)
        {
            Assert.True(NGUIHost.Click(Session.Find(sPath)), "click not taken by " + sPath);
            Step();
        }

        public void Dispose()
        {
            ms_platform.SetValue(CSGacConfig.f_Inst, 0);
            f_server.Dispose();
            Session.EndGame();
        }
    }
}
