/*
 * Drives the one-versus-seven activity through the client. A shared helper taps the city building
 * and waits for the panel. One test wins a battle, checks that the win is not sent twice, and
 * checks that the panel moves on to the next field. The other test makes the enemy stronger
 * through an account script and checks for a single lost result.
 */
using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class OneVSSevenTests
    {
        /// <summary>
        /// Needs a logged-in Session in the city. It ends with one Step so the panel's first frame
        /// has run before the caller clicks on it.
        /// </summary>
        private static void OpenOneVSSeven(Session s)
        {
            MainCity.MainCityTests.Tap(s, "ActivesFour");
            s.Expect("EnterOneVSSeven");
            // The opponent named by the first request is the one the panel's enemy label shows.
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
                // This is set before FightBtn is clicked, so the EnterLevelScene answer names the
                // OneVSSeven field.
                Fields.AnswerEnterLevelScene(s, "OneVSSeven");
                s.Pump(() => GameObject.Find("SelectHero(Clone)/Unlocked/Grid/U0") != null);
                s.Step();
                s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
                s.Click("SelectHero(Clone)/FightBtn");
                // the MP carried from the last fight counts down on its label before the battle starts
                s.Pump(() => GameObject.Find("OneVSSevenShowMp(Clone)/ResidueMp") != null);
                Assert.Equal("30", Session.Label("OneVSSevenShowMp(Clone)/ResidueMp"));
                Fields.WaitFor(s, () => Fields.Started && Fields.Soldiers(false).Count > 0);
                // Argument 10 of the win RPC is the result flag, true for this win.
                Assert.Equal(true, Fields.Sent(s, "OneVSSevenFightWin")[10]);
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/GameOverBtn") != null);
                s.Wait(1f);
                // A second OneVSSevenFightWin arriving after the first was taken would fail here.
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "OneVSSevenFightWin");
                s.Click("UIRootBattle/GameOverWin/GameOverBtn");
                // back in the city the panel opens again with the server's state: the next field after the win
                s.Expect("EnterOneVSSeven");
                s.Pump(() => GameObject.Find("OneVSSevenPanel(Clone)") != null);
                // The state comes after the panel has opened; the label then changes to the second
                // field.
                s.f_server.SendLine("ReturnEnterOneVSSeven 1 0 原型兵 1 30 1000 500 0 \"\" 0 0 1000 30 0 \"\" \"\"");
                s.Pump(() => Session.Label("OneVSSevenPanel(Clone)/labelFieldName") == "第2关");
            });
        }

        // an enemy of level 10 outlasts the player's level-3 soldiers: the result is sent once, as a loss
        [Fact]
        public void AStrongerEnemyWinsAndTheLossIsReportedOnce()
        {
            // Each OneVSSevenFight is answered with a level-10 opponent; the script file is
            // deleted after the run.
            string sScript = Session.AccountAnswering("OneVSSevenFight", "ReturnOneVSSevenFight 1 10 10 1 50 对手1");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                OpenOneVSSeven(s);
                s.Click("OneVSSevenPanel(Clone)/goFightBtn");
                Fields.Fight(s, "OneVSSeven");
                // Drops earlier messages, so the count below sees only this battle's results.
                s.f_server.f_lstRecv.Clear();
                // 190 s of game time is past the 180 s limit, so the battle ends by time.
                s.Wait(190f);
                // the result sent near the 180 s limit, read by the server
                s.Pump(() => s.f_server.f_lstRecv.Exists(r => r.Key == "OneVSSevenFightWin"));
                var lst = s.f_server.f_lstRecv.FindAll(r => r.Key == "OneVSSevenFightWin");
                Assert.Single(lst);
                Assert.Equal(false, lst[0].Value[10]);
            });
            System.IO.File.Delete(sScript);
        }
    }
}
