using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameLogic.Scene.LoginScene;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests.Start
{
    /// <summary>
    /// The program's own start, as the player runs it, against a listener in place of the server.
    /// </summary>
    public class StartTests
    {
        private static GameObject Find(string sPath)
        {
            GameObject go = GameObject.Find(sPath);
            Assert.True(go != null, "no active " + sPath);
            return go;
        }

        private static string Label(string sPath)
        {
            return Find(sPath).GetComponent<UILabel>().text;
        }

        private static void Login(string sName, string sPassword)
        {
            NGUIHost.Type(Find("Down/UserNameInput"), sName);
            NGUIHost.Type(Find("Down/PasswordInput"), sPassword);
            Assert.True(NGUIHost.Click(Find("Down/LoginGameBtn")));
        }

        [Fact]
        public void FromTheFirstSceneTheLoginScreenSendsLoginGameToTheChosenServer()
        {
            MainThread.Run(() =>
            {
                // a fresh persistentDataPath: no recent user saved by an earlier run
                Session.FreshData();
                UnityHost.Reset();
                Program.LoadSceneObjects("initScene");
                try
                {
                    using FakeServer server = new FakeServer();
                    FakeServer.Pump(Program.Frame, () => GameObject.Find("Down/CurrentServer") != null && Label("Down/CurrentServer") == "当前服：本机1服");

                    // the listed server 0 is the test's listener; choose it in the server list
                    CSLoginMgr.f_instance.f_dicServerList[0] = "1,127.0.0.1," + server.f_uPort + ",测试服";
                    Assert.True(NGUIHost.Click(Find("Down/OpenServerList")));
                    Assert.True(NGUIHost.Click(Find("ServerListWnd/Grid/server0")));
                    Assert.Equal("当前服：测试服", Label("Down/CurrentServer"));

                    // tapping the screen fades the login panel in; an over-long name is refused
                    Assert.True(NGUIHost.Click(Find("ColiderBg")));
                    Login(new string('a', 21), "secret");
                    Program.Frame();
                    Assert.Contains("用户名", Label("MessageBox/Label"));
                    Assert.True(NGUIHost.Click(Find("MessageBox/OkBtn")));

                    // good input: the first connection carries LoginGame with the account and the password's MD5
                    Login("tester", "secret");
                    server.Accept(Program.Frame);
                    KeyValuePair<string, object[]> rpc = server.ReadRpc(Program.Frame);
                    string sMd5 = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("secret")));
                    Assert.Equal("LoginGame", rpc.Key);
                    Assert.Equal(new object[] { "1", "tester", sMd5 }, rpc.Value.Take(3));

                    // the server's answers bring the player to the main-line scene
                    server.Send("AuthSuccess", "ok");
                    server.Send("LoginSuccess", "ok");
                    server.Send("EnterGame", "ok");
                    FakeServer.Pump(Program.Frame, () => Application.loadedLevelName == "mainlineScene");
                }
                finally
                {
                    // The game's objects go, and with them its log callback, which writes under this data folder.
                    Session.EndGame();
                }
            });
        }
    }
}
