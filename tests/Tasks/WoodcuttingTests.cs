using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class WoodcuttingTests
    {
        // the notice (ReturnWoodCDTime: level 1, 30 wood, 1 of 5 fights used) → WoodcuttingInfo → Fight: ActionEvent 伐木 → the
        // line-up → field Woodcutting1 (the server names it): soldiers cut logs until time runs out, UpdateWoodcutting with the
        // logs cut, account.txt's ReturnWoodHero (not won: the next level's hero greyed, its star) → the wood result → the city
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
                Pvp.Fields.WaitFor(s, () => Pvp.Fields.Started && Session.Label("UIRootBattle/Timer") == "01:00");
                for (int i = 0; i < 10; i++)
                {
                    NGUIHost.Click(Session.Find("PlayerArms/A0/Self"));
                    s.Wait(2f);
                }
                // logs fall as they are cut (WoodPropertyCfg level 1)
                Assert.NotEqual("", Session.Label("UIRootBattle/Timer/Woodcutting"));
                int uCut = (int)Pvp.Fields.Sent(s, "UpdateWoodcutting")[0];
                s.Pump(() => GameObject.Find("GameOverWin/AniWin") != null);
                s.Click("GameOverWin/AniWin");
                Assert.Equal(uCut + " / 100", Session.Label("GameOverWin/WoodNum"));
                Assert.Equal("X 5", Session.Label("GameOverWin/AddNum"));
                Assert.Equal("弓箭手", Session.Label("GameOverWin/HeroLabelHui"));
                Assert.True(Session.Find("GameOverWin/WoodAwardShowHui/Star1").activeSelf);
                Assert.Null(GameObject.Find("GameOverWin/WoodAwardShowHui/Star2"));
                s.Click("GameOverWin/GameOverBtn");
                s.Pump(() => Application.loadedLevelName == "mainlineScene" && GameObject.Find("MainLineMenu/Guide_Woodcutting") != null);
            });
        }
    }
}
