using GameLogic.Load;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class UpdateTests
    {
        // a release build (m_bIsDevelop false) asks etc/AssetBundleURL for the update list before the login
        // screen; nothing serves it here, so the start waits on the update's progress screen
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
                    for (int i = 0; i < 30; i++)
                    {
                        Program.Frame();
                    }
                    Assert.Null(GameObject.Find("Down/CurrentServer"));
                    Assert.Equal("0%", Session.Label("UpDateLoading/Progress"));
                }
                finally
                {
                    SCR_ResourcesLoad.f_bIsDevelop = true;
                    UnityHost.Reset();
                }
            });
        }
    }
}
