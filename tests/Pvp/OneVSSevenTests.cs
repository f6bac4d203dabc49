using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class OneVSSevenTests
    {
        private static void OpenOneVSSeven(Session s)
        {
            MainCity.MainCityTests.Tap(s, "ActivesFour");
            s.Expect("EnterOneVSSeven");
            Assert.Equal("对手1", (string)s.Expect("OneVSSevenFight").Value[0]);
            s.Pump(() => GameObject.Find("OneVSSevenPanel(Clone)") != null);
            s.Step();
        }

        [Fact]
        public void OneVersusSevenShowsTheMpBeforeTheBattleAndReportsAWinOnce()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenOneVSSeven(s);
                Assert.Equal("对手1", Session.Label("OneVSSevenPanel(Clone)/labelEnemyName"));
                Assert.Equal("第1关", Session.Label("OneVSSevenPanel(Clone)/labelFieldName"));
                s.Click("OneVSSevenPanel(Clone)/goFightBtn");
                Fields.AnswerEnterLevelScene(s, "OneVSSeven");
                s.Pump(() => GameObject.Find("SelectHero(Clone)/Unlocked/Grid/U0") != null);
                s.Step();
                s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
                s.Click("SelectHero(Clone)/FightBtn");
                // the MP carried from the last fight counts up before the battle starts
                s.Pump(() => GameObject.Find("OneVSSevenShowMp(Clone)/ResidueMp") != null);
                Assert.Equal("30", Session.Label("OneVSSevenShowMp(Clone)/ResidueMp"));
                Fields.WaitFor(s, () => Fields.Started && Fields.Soldiers(false).Count > 0);
                Fields.KillSoldiers(false);
                Assert.Equal(true, Fields.Sent(s, "OneVSSevenFightWin")[10]);
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/GameOverBtn") != null);
                s.Wait(1f);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "OneVSSevenFightWin");
                s.Click("UIRootBattle/GameOverWin/GameOverBtn");
                // back in the city the panel opens again with the server's state
                s.Expect("EnterOneVSSeven");
                s.Pump(() => GameObject.Find("OneVSSevenPanel(Clone)") != null);
            });
        }

        // a time-out loses: the player's fort falls and the result is sent once, as a loss
        [Fact]
        public void ATimeOutIsReportedOnceAsALoss()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenOneVSSeven(s);
                s.Click("OneVSSevenPanel(Clone)/goFightBtn");
                Fields.Fight(s, "OneVSSeven");
                s.f_server.f_lstRecv.Clear();
                s.Wait(190f);
                var lst = s.f_server.f_lstRecv.FindAll(r => r.Key == "OneVSSevenFightWin");
                Assert.Single(lst);
                Assert.Equal(false, lst[0].Value[10]);
            });
        }
    }
}
