using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class PvpTests
    {
        // after login: the arena button, EnterPVP and the server's arena state (placement done: 3 of 3)
        private static void OpenArena(Session s)
        {
            // the stamina that the arena's Fight checks comes with the answer to the top bar's GetStamina
            s.Pump(() => Session.Label("PlayerInfo/Stamina/Label") != "");
            s.Click("MainLineMenu/PVPBtn");
            Assert.Equal("tester", (string)s.Expect("EnterPVP").Value[0]);
            s.f_server.SendLine("ReturnEnterPVP 3 1234 1 7 1,2 甲,乙 900,800 2 0 0 0 true 0 0 true 15 3 2");
            s.Pump(() => GameObject.Find("PVP3DUI(Clone)/PVPPanel") != null);
            s.Step();
        }

        // the arena's match: robot 1 (account.txt, level 3) against the player's automatic soldiers
        [Fact]
        public void TheArenaMatchesARobotWhichThePlayersAutomaticSoldiersBeat()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenArena(s);
                Assert.Equal("1234", Session.Label("PVP3DUI(Clone)/PVPPanel/Score"));
                Assert.Equal("Win:3", Session.Label("PVP3DUI(Clone)/PVPPanel/PVPWinNum"));
                // PVP level 2 is at or above the guide table's one level (1): the first line past the beginners'
                Assert.Equal("三线队员", Session.Label("PVP3DUI(Clone)/PVPPanel/LevelLine"));
                s.Click("PVP3DUI(Clone)/PVPPanel/Fight");
                s.Expect("CheckPVPEnemy");
                s.Pump(() => Session.Label("PVPCheckPanel(Clone)/enemyName") != "");
                Assert.Equal("对手", Session.Label("PVPCheckPanel(Clone)/enemyName"));
                Assert.Equal("胜利可获得900金币", Session.Label("PVPCheckPanel(Clone)/PVPLevel"));
                s.Click("PVPCheckPanel(Clone)/Fight");
                Fields.Fight(s, "pvp0");
                // the server's population limit of the match (10), not the field's (30)
                Assert.EndsWith("/10", Session.Label("UIRootBattle/Population/Enemy"));
                Assert.Equal(true, Fields.Sent(s, "SetPVPGuideTime")[0]);
                // the player's cards take no click here: the soldiers on the field came by themselves
                Assert.DoesNotMatch("^0/", Session.Label("UIRootBattle/Population/Player"));
                s.f_server.SendLine("ReturnPVPEvent 1 true 15 对手 1 6 1234 -1 false");
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/AniWin") != null);
                s.Wait(1f);
                s.Click("UIRootBattle/GameOverWin/GameOverBtn");
                // back in the city the arena asks for its state again
                s.Expect("EnterPVP");
                Assert.Equal("mainlineScene", Application.loadedLevelName);
            });
        }

        // no placement played yet (0 of 定级赛场数 3): the instructor's line-up (PVPValue 教官士兵) on field pvp1
        [Fact]
        public void TheFirstPlacementMatchFightsTheInstructorOnPvp1()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/PVPBtn");
                s.Expect("EnterPVP");
                s.f_server.SendLine("ReturnEnterPVP 0 0 1 0 \"\" \"\" \"\" 0 0 0 0 false 0 0 true 0 0 0");
                s.Pump(() => GameObject.Find("PVP3DUI(Clone)/PVPPanel") != null);
                s.Step();
                s.Click("PVP3DUI(Clone)/PVPPanel/Fight");
                Assert.Equal("教官", Session.Label("PVPCheckPanel(Clone)/enemyName"));
                s.Click("PVPCheckPanel(Clone)/Fight");
                Fields.Fight(s, "pvp1");
                Assert.Equal(true, Fields.Sent(s, "SetPVPGuideTime")[0]);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "CheckPVPEnemy");
            });
        }

        // a robot of level 10 outlasts the player's level-3 soldiers: the lost result's details show on a click
        [Fact]
        public void AStrongerRobotWinsAndTheLostResultShowsTheArenaExp()
        {
            string sScript = Session.AccountAnswering("CheckPVPEnemy", "ReturnPVPEnemyHero 1 5 对手 10 1200 x 2 1000 10 tester 对手 6 false 1 50");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                OpenArena(s);
                s.Click("PVP3DUI(Clone)/PVPPanel/Fight");
                s.Pump(() => Session.Label("PVPCheckPanel(Clone)/enemyName") != "");
                s.Click("PVPCheckPanel(Clone)/Fight");
                Fields.Fight(s, "pvp0");
                Assert.Equal(false, Fields.Sent(s, "SetPVPGuideTime")[0]);
                s.f_server.SendLine("ReturnPVPEvent 0 false 15 对手 1 8 1234 -1 false");
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/AniFail") != null);
                Assert.Null(GameObject.Find("UIRootBattle/GameOverWin/AniWin"));
                s.Click("UIRootBattle/GameOverWin/AniFail");
                s.Wait(2f);
                Assert.NotNull(GameObject.Find("UIRootBattle/GameOverWin/PVP"));
                // the arena exp level of the score after the loss (1234 - 15)
                Assert.Equal("2", Session.Label("UIRootBattle/GameOverWin/PVPExpLevelNum"));
            });
            File.Delete(sScript);
        }

        [Fact]
        public void WithoutStaminaTheArenaRefusesToMatch()
        {
            // the top bar asks for stamina again whenever it shows; unanswered here, so the 0 below stays
            string sScript = Session.AccountAnswering("GetStamina");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                s.f_server.SendLine("ReturnStamina 600 0 0");
                s.Pump(() => Session.Label("PlayerInfo/Stamina/Label") == "0/20");
                OpenArena(s);
                s.Click("PVP3DUI(Clone)/PVPPanel/Fight");
                Assert.True(GameObject.Find("PVPCheckPanel(Clone)") == null);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "CheckPVPEnemy");
                Assert.StartsWith("耐力不足", Session.Label("TipsLabel(Clone)/TipLabel"));
            });
            File.Delete(sScript);
        }

        // no team name: the arena's highest-level answer opens the team profile; its OK saves it
        [Fact]
        public void WithoutATeamTheArenaOpensTheTeamProfileWhichIsSaved()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("ReturnClearPlayerTeamData");
                s.Step();
                OpenArena(s);
                s.Pump(() => GameObject.Find("PlayerTeamWnd(Clone)/goPlayerEnSureBtn") != null);
                s.Step();
                NGUIHost.Type(Session.Find("PlayerTeamWnd(Clone)/InputArea"), "新队长");
                s.Click("PlayerTeamWnd(Clone)/goPlayerEnSureBtn");
                object[] save = s.Expect("SendToSavePlayerTeamData").Value;
                Assert.Equal("新队长", (string)save[0]);
                s.Pump(() => GameObject.Find("PVPStatePanel(Clone)") != null);
            });
        }

        // the day award's end opens RewardWnd with the items the server sent
        [Fact]
        public void TheDayAwardShowsTheServersItems()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenArena(s);
                s.Click("PVP3DUI(Clone)/PVPPanel/DayAwardBox/DayAward");
                s.Expect("PVPDayAward");
                s.f_server.SendLine("ReturnPVPDayAwardBegin x");
                s.f_server.SendLine("ReturnPVPDayAward 木剑 3");
                s.f_server.SendLine("ReturnPVPDayAwardEnd x");
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                Assert.Equal("3", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num"));
            });
        }

        // the members shown disable Fight and Member; hidden, both work again and a match is sought
        [Fact]
        public void AfterTheMembersAreHiddenTheArenaMatches()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenArena(s);
                s.Click("PVP3DUI(Clone)/PVPPanel/Member");
                Assert.Equal("甲", Session.Label("PVP3DUI(Clone)/PosGrid/PVPItem(Clone)/Name"));
                Assert.False(NGUIHost.Click(Session.Find("PVP3DUI(Clone)/PVPPanel/Fight")));
                s.Click("PVP3DUI(Clone)/PVPPanel/goHideMembersBtn");
                Assert.Equal(0, Session.Find("PVP3DUI(Clone)/PVPPanel/goHideMembersBtn").GetComponent<UISprite>().depth);
                s.Click("PVP3DUI(Clone)/PVPPanel/Fight");
                s.Expect("CheckPVPEnemy");
                s.Pump(() => Session.Label("PVPCheckPanel(Clone)/enemyName") == "对手");
            });
        }

        // the team profile offers PlayTeamCfg's pictures and teams; the arena then shows the team chosen
        [Fact]
        public void TheTeamProfileOffersTheTablesTeamsAndTheArenaShowsTheChosenOne()
        {
            // the saved team is answered below, as the server saved it
            string sScript = Session.AccountAnswering("SendToGetPlayerTeamData");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                s.f_server.SendLine("ReturnClearPlayerTeamData");
                s.Step();
                OpenArena(s);
                s.Pump(() => GameObject.Find("PlayerTeamWnd(Clone)/goPlayerEnSureBtn") != null);
                s.Step();
                Transform pictures = Session.Find("PlayerTeamWnd(Clone)/goPlayerPictureScrollView/Grid").transform;
                Transform teams = Session.Find("PlayerTeamWnd(Clone)/goPlayerTeamScrollView/Grid").transform;
                Assert.Equal(new[] { "head_1", "head_2", "head_3" }, Enumerable.Range(0, pictures.childCount)
                    .Select(i => pictures.GetChild(i).Find("goPlayerPictureObj").GetComponent<UISprite>().spriteName));
                Assert.Equal(new[] { "猛虎队", "雄鹰队", "蛟龙队" }, Enumerable.Range(0, teams.childCount)
                    .Select(i => teams.GetChild(i).GetComponentInChildren<UILabel>().text));
                Assert.True(NGUIHost.Click(pictures.GetChild(1).gameObject));
                s.Click("PlayerTeamWnd(Clone)/goPlayerTeamLeftTag");
                NGUIHost.Type(Session.Find("PlayerTeamWnd(Clone)/InputArea"), "新队长");
                s.Click("PlayerTeamWnd(Clone)/goPlayerEnSureBtn");
                Assert.Equal(new object[] { "新队长", "head_2", "雄鹰队" }, s.Expect("SendToSavePlayerTeamData").Value);
                s.Expect("SendToGetPlayerTeamData");
                s.f_server.SendLine("ReturnPlayerTeamDataContent 新队长 head_2 雄鹰队");
                s.Expect("EnterPVP");
                s.f_server.SendLine("ReturnEnterPVP 3 1234 1 7 1,2 甲,乙 900,800 2 0 0 0 true 0 0 true 15 3 2");
                s.Pump(() => Session.Label("PVP3DUI(Clone)/PVPPanel/PVPTitle") == "雄鹰队");
            });
            File.Delete(sScript);
        }
    }
}
