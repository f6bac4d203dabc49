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
                Fields.OpenActivityLevel(s, "ActivesTwo", "threeMinutes3");
                Assert.Equal("threeMinutes", (string)s.Expect("GetShowActivityBtn").Value[0]);
                Fields.Fight(s, "threeMinutes3");
                // the timed kill runs for ActivitiesValueCfg threeMinutes (180 s, its goal's) and ends by time; the
                // first enemy soldier comes about 10 s in, at 02:50 or 02:49 by the frame the battle starts
                Assert.StartsWith("02:", Session.Label("UIRootBattle/Timer"));
                Fields.WaitFor(s, () => (string)Fields.Get(Fields.Battle, "f_sBattleAccountState") == "Fail", 200f);
                // the server's ReturnFbFail opens the fail window
                s.Pump(() => GameObject.Find("UIRootBattle/GameOverFail") != null);
                Assert.Equal("threeMinutes3", (string)s.Expect("FbGameOverFail").Value[0]);
            });
        }

        // the training hall's gold hill ends by time (ActivitiesValueCfg FightGoldHill); back in the city its panel reopens
        [Fact]
        public void TheGoldHillEndsByTimeAndItsPanelReopens()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Fields.OpenActivityLevel(s, "ActivesThree", "FightGoldHill3");
                Assert.Equal("FightGoldHill", (string)s.Expect("GetShowActivityBtn").Value[0]);
                // the player's fort starts at level 8 (FortLevelCfg)
                Fields.Fight(s, "FightGoldHill3");
                // the task goal of the activity's type (BattleTaskGaolCfg FightGoldHill)
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/TaskGoal(Clone)/Name") != null);
                Assert.Equal("180秒内胜利", Session.Label("UIRootBattle/TaskGoal(Clone)/Name"));
                Fields.WaitFor(s, () => (string)Fields.Get(Fields.Battle, "f_sBattleAccountState") == "Fail", 200f);
                // the server's ReturnFbFail opens the fail window
                s.Pump(() => GameObject.Find("UIRootBattle/GameOverFail/GameOverBtn") != null);
                Assert.Equal("FightGoldHill3", (string)s.Expect("FbGameOverFail").Value[0]);
                s.Wait(1f);
                s.Click("UIRootBattle/GameOverFail/GameOverBtn");
                Assert.Equal("FightGoldHill", (string)s.Expect("GetShowActivityBtn").Value[0]);
                s.Pump(() => GameObject.Find("ActiviesPanel(Clone)/Grid/FightGoldHill3/UnLocked") != null);
            });
        }

        // the games hall's boss battle: the enemy fort's fall wins it and the stage award shows
        [Fact]
        public void TheBossBattleIsWonByTheEnemyFortsFallAndShowsItsAward()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Fields.OpenActivityLevel(s, "ActivesOne", "NewGamingType3");
                Fields.Fight(s, "NewGamingType3");
                // the player recruits with the card until the enemy fort falls
                Battle.LevelSelectTests.FightToTheEnd(s, "GameOverWin");
                Assert.Equal("NewGamingType3", (string)Fields.Sent(s, "FbWinAward")[0]);
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/AniWin") != null);
                s.Wait(1f);
                s.Click("UIRootBattle/GameOverWin/AniWin");
                s.Wait(2f);
                Assert.NotNull(GameObject.Find("GameOverWin/Award/Items/AwardItem(Clone)"));
            });
        }
    }
}
