using GameLogic.Load;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class UpdateTests
    {
        // a release build (m_bIsDevelop false) asks etc/AssetBundleURL for the update list before the login
        // screen; nothing serves it here, and a failed fetch lets the start go on to the login screen
        [Fact]
        public void AReleaseBuildFetchesTheUpdateListFirst()
        {
            MainThread.Run(() =>
            {
                try
                {
                    SCR_ResourcesLoad.f_bIsDevelop = false;
                    Session.FreshData();
                    UnityHost.Reset();
                    Program.LoadSceneObjects("initScene");
                    FakeServer.Pump(Program.Frame, () => Session.Label("UpDateLoading/Message") == "下载更新列表:");
                    Assert.Null(GameObject.Find("Down/CurrentServer"));
                    Assert.Equal("0%", Session.Label("UpDateLoading/Progress"));
                    FakeServer.Pump(Program.Frame, () => GameObject.Find("Down/CurrentServer") != null);
                }
                finally
                {
                    SCR_ResourcesLoad.f_bIsDevelop = true;
                    Session.EndGame();
                }
            });
        }
    }
}
