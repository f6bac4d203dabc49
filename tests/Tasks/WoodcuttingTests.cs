using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class WoodcuttingTests
    {
        // the notice (ReturnWoodCDTime: level 1, 30 wood, 1 of 5 fights used) → WoodcuttingInfo → Fight: ActionEvent 伐木 → the
        // line-up → field Woodcutting1 (the server names it): the soldiers cut the 99 logs and the ice, UpdateWoodcutting 100,
        // account.txt's ReturnWoodHero (the next level's hero won, one star) → the hero comes out of the ice → the result → the city
        [Fact]
        public void TheNoticeOpensWoodcuttingAndItsFightCutsWoodUntilTheResult()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session(Session.AccountAnswering("EnterLevelScene", "ReturnEnterLevelScene Woodcutting1 1"));
                s.Pump(() => GameObject.Find("MainLineMenu/Guide_Woodcutting/WoodCutting/Level") != null && Session.Label("MainLineMenu/Guide_Woodcutting/WoodCutting/Level") == "Lv 1");
                s.Click("MainLineMenu/Guide_Woodcutting/WoodCutting");
                s.Step();
                Assert.Equal("30/100", Session.Label("WoodcuttingInfo(Clone)/Score"));
                Assert.Equal("4/5", Session.Label("WoodcuttingInfo(Clone)/Num"));
                Assert.True(Session.Find("WoodcuttingInfo(Clone)/Hero/Stars/Star1").activeSelf);
                s.Click("WoodcuttingInfo(Clone)/FightBtn");
                Assert.Equal("伐木", s.Expect("ActionEvent").Value[0]);
                s.Pump(() => GameObject.Find("SelectHero(Clone)/Unlocked/Grid/U0") != null);
                Assert.Null(GameObject.Find("WoodcuttingInfo(Clone)"));
                s.Step();
                s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
                s.Click("SelectHero(Clone)/FightBtn");
                Assert.Equal("Woodcutting1", (string)s.Expect("EnterLevelScene").Value[0]);
                // the timer starts at BattleValueCfg 伐木时间
                Pvp.Fields.WaitFor(s, () => Pvp.Fields.Started && Session.Label("UIRootBattle/Timer") == "01:30");
                for (int i = 0; i < 20; i++)
                {
                    NGUIHost.Click(Session.Find("PlayerArms/A0/Self"));
                    s.Wait(1f);
                }
                // the stack falls as its logs are cut (WoodPropertyCfg level 1)
                Assert.EndsWith(" / 100", Session.Label("UIRootBattle/Timer/Woodcutting"));
                Assert.Equal(100, (int)Pvp.Fields.Sent(s, "UpdateWoodcutting")[0]);
                Assert.True(Session.Label("UIRootBattle/Timer") != "00:00");
                s.Pump(() => GameObject.Find("GameOverWin/AniWin") != null);
                // the win takes every soldier off the field to celebrate
                Assert.Empty(Pvp.Fields.Soldiers(true));
                s.Click("GameOverWin/AniWin");
                Assert.Equal("100 / 100", Session.Label("GameOverWin/WoodNum"));
                Assert.Equal("X 5", Session.Label("GameOverWin/AddNum"));
                Assert.Equal("弓箭手", Session.Label("GameOverWin/WoodHeroName"));
                Assert.NotNull(GameObject.Find("GameOverWin/WoodHero/Star1"));
                Assert.Null(GameObject.Find("GameOverWin/WoodHero/Star2"));
                s.Click("GameOverWin/GameOverBtn");
                s.Pump(() => Application.loadedLevelName == "mainlineScene" && GameObject.Find("MainLineMenu/Guide_Woodcutting") != null);
            });
        }
    }
}
