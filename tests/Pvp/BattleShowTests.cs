/*
 * Runs the login screen's backdrop battle without a Session. It loads fresh data, resets UnityHost
 * and loads initScene, then pumps Program.Frame until the battle has soldiers. A tap on ColiderBg
 * must clear them. The finally block always calls EndGame, so a failed assert still leaves the
 * game shut for later tests.
 */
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
                    // Soldiers(true) above zero means the setup has been recruited; after the tap
                    // the same count must reach 0.
                    FakeServer.Pump(Program.Frame, () => Fields.Soldiers(true).Count > 0);
                    Assert.NotNull(GameObject.Find("Ground(Clone)/Land2newZ01(Clone)"));
                    Assert.True(NGUIHost.Click(GameObject.Find("ColiderBg")));
                    FakeServer.Pump(Program.Frame, () => Fields.Soldiers(true).Count == 0);
                }
                finally
                {
                    Session.EndGame();
                }
            });
        }
    }
}
