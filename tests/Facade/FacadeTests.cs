/*
 * Checks that I_Unity2Dll fills in the current field id from CSSceneMgr when it stores a level's
 * stars and sends the star and win-award RPCs to a FakeServer. Drain pumps the network results on
 * this thread.
 */
using System.Collections.Generic;
using GameEngine.NetWork.TCP;
using GameEngine.Threading;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Scene;
using Xunit;

namespace Tests.Facade
{
    /// <summary>
    /// I_Unity2Dll where it carries logic of its own: a value the caller does not pass is taken from the
    /// state the game keeps (the current field).
    /// </summary>
    public class FacadeTests
    {
        private class Connected : IConnMgrHandler
        {
            public bool m_bConnected;
            public void OnConnected(ushort eConnID, object userToken) { m_bConnected = true; }
            public void OnConnectedFailed(ushort eConnID, object userToken) { }
            public void OnDisConnected(ushort eConnID, object userToken) { }
        }

        private static void Drain()
        {
            TThreadMsgMgr<CSConnClientResult>.f_Inst.HandleMsg();
        }

        [Fact]
        public void LevelStarsAndTheWinAwardAreSentForTheCurrentField()
        {
            MainThread.Run(() =>
            {
                // The RPC functions are registered before the connection, so the calls below can
                // be packed.
                CSRegisterRpcFunc.f_Inst.RegisterRpcFunc();
                using (FakeServer server = new FakeServer())
                {
                    Connected handler = new Connected();
                    SCR_AsyncConnClient.StartNetwork(handler);
                    SCR_AsyncConnClient.CreateConnClient(EConnClient.eCC_Main, "127.0.0.1", server.f_uPort);
                    server.Accept(Drain);
                    // Pumps results until OnConnected has set the flag; nothing is sent before the
                    // connection is up.
                    FakeServer.Pump(Drain, () => handler.m_bConnected);
                    // Clears earlier star records, so the value checked below can only come from
                    // this call.
                    SCR_AccountDataMgr.ResetLevelStar();
                    CSSceneMgr.f_sCurFieldId = "普通1_3";

                    // Only the star count is passed; the field id is taken from f_sCurFieldId.
                    I_Unity2Dll.SaveCurLevelStar(2);
                    I_Unity2Dll.FbWinHeroAward();

                    Assert.Equal(2, SCR_AccountDataMgr.f_dicStarInfo["普通1_3"]);
                    // The RPCs are read in the order they were sent, so the star save comes before
                    // the win award.
                    KeyValuePair<string, object[]> rpc = server.ReadRpc(Drain);
                    Assert.Equal("SaveCurLevelStar", rpc.Key);
                    Assert.Equal(new object[] { 2, "普通1_3" }, rpc.Value);
                    rpc = server.ReadRpc(Drain);
                    Assert.Equal("FbWinHeroAward", rpc.Key);
                    Assert.Equal(new object[] { "普通1_3" }, rpc.Value);
                }
            });
        }
    }
}
