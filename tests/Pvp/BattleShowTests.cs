using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class BattleShowTests
    {
        // the login screen's backdrop: the BattleShowCfg setup recruited on the battleShow field;
        // a tap on the screen clears it
        [Fact]
        public void TheLoginScreensBackdropBattleRecruitsItsSetupAndATapClearsIt()
        {
            MainThread.Run(() =>
            {
                Session.FreshData();
                UnityHost.Reset();
                try
                {
                    Program.LoadSceneObjects("initScene");
                    FakeServer.Pump(Program.Frame, () => GameObject.Find("Down/CurrentServer") != null);
                    FakeServer.Pump(Program.Frame, () => Fields.Soldiers(true).Count > 0);
                    Assert.NotNull(GameObject.Find("Ground(Clone)/Land2newZ01(Clone)"));
                    Assert.True(NGUIHost.Click(GameObject.Find("ColiderBg")));
                    FakeServer.Pump(Program.Frame, () => Fields.Soldiers(true).Count == 0);
                }
                finally
                {
                    // as Session.Dispose: the game's end (SCR_GameMain.OnDestroy) must not shut the network down
                    if (SCR_GameMain.f_instance != null)
                    {
                        typeof(MonoBehaviour).GetField("m_bAwoken", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(SCR_GameMain.f_instance, false);
                    }
                    UnityHost.Reset();
                }
            });
        }
    }
}
