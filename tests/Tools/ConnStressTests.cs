/*
 * Runs the connection stress scene alone against a FakeServer, outside a normal Session, and
 * checks the RPCs it sends. A scripted reply to one test RPC must come back into the log. The
 * scene's buttons are pressed in their numbered order, and the finally block clears the static
 * client table and shuts the server and game down.
 */
using System.Collections.Generic;
using System.Reflection;
using GameLogic.Rpc;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class ConnStressTests
    {
        // the TestConnStress scene opened alone: init, connect, one-shot sends and their answers, the send loop
        // (an int index for an EConnClient parameter), pause and close
        [Fact]
        public void TheConnStressSceneSendsTheTestRpcsAndLogsTheAnswers()
        {
            MainThread.Run(() =>
            {
                FakeServer server = new FakeServer();
                List<string> lstLog = new List<string>();
                try
                {
                    // Data is refreshed and the host reset before the scene loads; one frame then
                    // lets the scene's objects start.
                    Session.FreshData();
                    UnityHost.Reset();
                    Program.LoadSceneObjects("TestConnStress");
                    Program.Frame();
                    SCR_TestConnStress scr = GameObject.Find("TestConnStress").GetComponent<SCR_TestConnStress>();
                    // The private ServerPort field is pointed at the fake server by reflection;
                    // this must happen before the connect button is pressed.
                    typeof(SCR_TestConnStress).GetField("ServerPort", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scr, server.f_uPort);
                    // Every log message is kept so the scripted reply can be found by its text.
                    Application.RegisterLogCallback((s, t, type) => lstLog.Add(s));
                    // The script line ties the incoming TestRpcToGas to the TestRpcToGac answer
                    // sent by Answer below.
                    System.IO.File.WriteAllText(ms_sScript, "on TestRpcToGas: TestRpcToGac\n");
                    server.Script(ms_sScript);
                    Press("1.初始化配置");
                    Press("2.创建连接");
                    // Frames keep running while the server waits for the scene to connect.
                    server.Accept(Program.Frame);
                    Press("发一次Lua消息");
                    // (the game's own connect handler may send LoginGame first)
                    while (server.ReadRpc(Program.Frame).Key != "TestRpcToGas")
                    {
                    }
                    // The one-shot press sends three RPCs in order: TestRpcToGas, then the 2 and 3
                    // variants.
                    Assert.Equal("TestRpcToGas2", server.ReadRpc(Program.Frame).Key);
                    Assert.Equal("TestRpcToGas3", server.ReadRpc(Program.Frame).Key);
                    server.Answer("TestRpcToGas");
                    FakeServer.Pump(Program.Frame, () => lstLog.Contains("from lua TestRpcToGac"));
                    Press("3.协同循环To Lua");
                    // Each round of the send loop is read by stepping half a second of time until
                    // its first RPC arrives; the other two RPCs of the round are read but not
                    // checked.
                    for (int i = 0; i < 2; i++)
                    {
                        Assert.Equal("TestRpcToGas", server.ReadRpc(() => UnityHost.Step(0.5f)).Key);
                        server.ReadRpc(Program.Frame);
                        server.ReadRpc(Program.Frame);
                    }
                    Press("7.暂停所有发送");
                    Press("8.关闭所有连接");
                }
                finally
                {
                    // The client table is static, so it is cleared to keep connections from
                    // reaching later tests.
                    SCR_TestConnStress.ms_dicNetClient.Clear();
                    server.Dispose();
                    Session.EndGame();
                }
            });
        }

        /// <summary>
        /// GetTempFileName creates an empty temp file once per class; the script is written into it
        /// before the server reads it.
        /// </summary>
        static readonly string ms_sScript = System.IO.Path.GetTempFileName();

        /// <summary>
        /// Two frames follow each press before the next step.
        /// </summary>
        static void Press(string sCaption)
        {
            UnityHost.PressButton(sCaption);
            Program.Frame();
            Program.Frame();
        }
    }
}
