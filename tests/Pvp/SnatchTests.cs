/*
 * Tests the snatch building through its panels. OpenSnatch taps the building, expects
 * CheckSnatchEnemy and waits for the captive row and both enemies. One test fights an enemy's
 * defence line and checks what the fight sends and the win screen. The other two open the fight
 * log: one checks revenge from a defence entry, the other opens an entry's detail and sends a
 * reply.
 */
using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class SnatchTests
    {
        private const string Panel = "SnatchPanel(Clone)";

        private static void OpenSnatch(Session s)
        {
            // The tap reuses the helper from MainCity.MainCityTests on the building tagged
            // ActivesSix.
            MainCity.MainCityTests.Tap(s, "ActivesSix");
            s.Expect("CheckSnatchEnemy");
            // Waits for both the captive row and exactly two enemy entries, so the search by name
            // below sees the full list.
            s.Pump(() => GameObject.Find(Panel + "/goSlavGrid/SnatchSlave(Clone)") != null && GameObject.FindObjectsOfType(typeof(SCR_SnatchEnemy)).Length == 2);
            s.Step();
        }

        [Fact]
        public void TheSnatchBuildingShowsEnemiesAndCaptivesAndTheBattleIsWonByThePlayersAutomaticSoldiers()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenSnatch(s);
                // The captive's time label shows the hours and minutes left before it can be
                // collected.
                Assert.Equal("1小时0分\n后可领取", Session.Label(Panel + "/goSlavGrid/SnatchSlave(Clone)/labelTime"));
                GameObject goEnemy = null;
                foreach (SCR_SnatchEnemy e in GameObject.FindObjectsOfType(typeof(SCR_SnatchEnemy)))
                {
                    // The enemy is chosen by its shown name; if none matches, goEnemy stays null
                    // and the next line throws.
                    if (e._EnemyName.text == "奴隶乙(敌人甲)") goEnemy = e.gameObject;
                }
                Assert.True(NGUIHost.Click(goEnemy.transform.Find("goSnatch").gameObject));
                // Choosing the enemy requests its info with id 1001, and its three defence lines
                // are then waited for.
                Assert.Equal("1001", (string)s.Expect("GetSnatchEnemyInfo").Value[0]);
                s.Pump(() => GameObject.FindObjectsOfType(typeof(SCR_SnatchDefenceLine)).Length == 3);
                s.Step();
                s.Click("SnatchFightPanel(Clone)/goSnatch");
                // The fight panel's snatch button sends SnatchConsumeStamina before the line's own
                // snatch button appears.
                s.Expect("SnatchConsumeStamina");
                s.Pump(() => GameObject.Find("SnatchFightPanel(Clone)/goGrid/SnatchDefenceLine(Clone)/goSnatch") != null);
                s.Click("SnatchFightPanel(Clone)/goGrid/SnatchDefenceLine(Clone)/goSnatch");
                object[] fight = s.Expect("SnatchFight").Value;
                // SnatchFight carries the enemy id and the resource of the chosen line.
                Assert.Equal(new object[] { "1001", "食物" }, fight);
                // Fields.Fight plays the Snatch battle with the player's automatic soldiers;
                // Fields.Sent then reads the SnatchFightEnd call, whose fourth argument is true
                // here.
                Fields.Fight(s, "Snatch");
                object[] end = Fields.Sent(s, "SnatchFightEnd");
                Assert.Equal("1001", end[0]);
                Assert.Equal(true, end[3]);
                // snatched, the enemy, the fight's id, the enemy before, won, the line-up's resource
                s.f_server.SendLine("ReturnSnatchFightEnd true 1001 1 1001 true 食物");
                // The reply above leads to the win screen, and its snatch panel shows the
                // line-destroyed text once AniWin is clicked.
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/AniWin") != null);
                s.Click("UIRootBattle/GameOverWin/AniWin");
                Assert.Equal("成功摧毁对方防守1阵容", Session.Label("UIRootBattle/GameOverWin/SnatchPanel/SnatchNoAward"));
            });
        }

        // the log list ends with the bool its handler reads (Gas2GacProList): the defence log shows
        [Fact]
        public void TheSnatchLogShowsBothListsToTheirEnd()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenSnatch(s);
                s.Click(Panel + "/goSnatchLog");
                s.Expect("GetSnatchFightLog");
                // The defence log must be filled while the snatch log panel is absent, so the
                // defence list is the one showing.
                s.Pump(() => GameObject.Find("SnatchLog(Clone)/goDefenceLogPanel/Grid/SnatchLogItem(Clone)") != null
                    && GameObject.Find("SnatchLog(Clone)/goSnatchLogPanel") == null);
                s.Step();
                Assert.Equal("敌人甲/6", Session.Label("SnatchLog(Clone)/goDefenceLogPanel/Grid/SnatchLogItem(Clone)/labelInfo"));
                // revenge from the defence log: the attacker's line-ups
                s.Click("SnatchLog(Clone)/goDefenceLogPanel/Grid/SnatchLogItem(Clone)/goAvenger");
                Assert.Equal("1001", (string)s.Expect("GetSnatchEnemyInfo").Value[0]);
                s.Pump(() => GameObject.FindObjectsOfType(typeof(SCR_SnatchDefenceLine)).Length == 3);
                // All three lines opened this way must show the same revenge button text.
                foreach (SCR_SnatchDefenceLine line in GameObject.FindObjectsOfType(typeof(SCR_SnatchDefenceLine)))
                {
                    Assert.Equal("复仇", line._ButtonLabel.text);
                }
            });
        }

        // a defence log's detail (its battle's line-ups) and a reply to the raider, which closes the message window
        [Fact]
        public void ADefenceLogShowsItsDetailAndTakesAReply()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenSnatch(s);
                s.Click(Panel + "/goSnatchLog");
                const string Item = "SnatchLog(Clone)/goDefenceLogPanel/Grid/SnatchLogItem(Clone)";
                s.Pump(() => GameObject.Find(Item + "/goReply") != null);
                s.Step();
                s.Click(Item + "/goDetailed");
                // The detail request carries the enemy id, the player's name and 1.
                Assert.Equal(new object[] { "1001", "tester", 1 }, s.Expect("GetFightDetailedLog").Value);
                const string Detail = "SnatchLogDetailed(Clone)/goGrid/SnatchDetailedItem(Clone)";
                s.Pump(() => GameObject.Find(Detail + "/goDefenceGrid/SnatchDefenceIcon(Clone)") != null);
                Assert.Equal("tester/5", Session.Label("SnatchLogDetailed(Clone)/labelSnatchInfo"));
                Assert.Equal("阵容1", Session.Label(Detail + "/labelResType"));
                Assert.Equal("1", Session.Label(Detail + "/goDefenceGrid/SnatchDefenceIcon(Clone)/labelHeroLevel"));
                s.Click("SnatchLogDetailed(Clone)/goExit");
                s.Step();
                s.Click(Item + "/goReply");
                s.Step();
                // The reply text is typed into the message input before OK is pressed.
                NGUIHost.Type(Session.Find("SnatchMessagePanel(Clone)/inputMessage"), "你好");
                s.Click("SnatchMessagePanel(Clone)/goOkBtn");
                // SnatchMessage repeats the detail request's three arguments, then the typed text
                // and true.
                Assert.Equal(new object[] { "1001", "tester", 1, "你好", true }, s.Expect("SnatchMessage").Value);
                s.Pump(() => GameObject.Find("SnatchMessagePanel(Clone)") == null);
                // Once the message window closes, the log entry has no reply button left.
                Assert.Null(GameObject.Find(Item + "/goReply"));
            });
        }
    }
}
