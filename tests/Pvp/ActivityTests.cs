using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class ActivityTests
    {
        [Fact]
        public void TheResearchBuildingsActivityPanelLeadsToTheTimedKillBattle()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                MainCity.MainCityTests.Tap(s, "ActivesTwo");
                Assert.Equal("threeMinutes", (string)s.Expect("GetShowActivityBtn").Value[0]);
                s.Pump(() => GameObject.Find("ActiviesPanel(Clone)") != null);
                s.Step();
                s.Click("ActiviesPanel(Clone)/Grid/threeMinutes3/UnLocked");
                Fields.Fight(s, "threeMinutes3");
                // the timed kill runs for ActivitiesValueCfg threeMinutes (60 s) and ends by time
                Assert.StartsWith("00:", Session.Label("UIRootBattle/Timer"));
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverFail") != null, 150f);
                Assert.Equal("threeMinutes3", (string)s.Expect("FbGameOverFail").Value[0]);
            });
        }

        // the dragon's first wave comes from the row of its field (FightThreeHeadsDragonSoldierCfg)
        [Fact]
        public void TheDragonsFirstWaveSpawns()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                MainCity.MainCityTests.Tap(s, "ActivesOne");
                s.Pump(() => GameObject.Find("ActiviesPanel(Clone)/Grid/NewGamingType3/UnLocked") != null);
                s.Step();
                s.Click("ActiviesPanel(Clone)/Grid/NewGamingType3/UnLocked");
                // the server chooses the dragon for this level; Fight waits for its first wave
                Fields.Fight(s, "NewGamingType3", "FightThreeHeadsDragon");
            });
        }
    }
}
