/*
 * Tests a building's activity panel. Open taps the tagged building, checks that GetShowActivityBtn
 * names the activity type, and waits for the panel. Rows sit under Grid, named after the activity
 * type with a number, and the reward box has its own rows. The tests cover the panel's contents
 * and shop link, a box claim answered by a script file, and entering an open level through the
 * line-up window.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class ActivityTests
    {
        /// <summary>
        /// Ends with a slash so that row names can be appended directly.
        /// </summary>
        private const string Grid = "ActiviesPanel(Clone)/Grid/";

        private static void Open(Session s, string sTag, string sType)
        {
            // If the tagged object takes no tap, the failure message names the tag.
            Assert.True(UnityHost.Tap(GameObject.FindGameObjectWithTag(sTag)), sTag + " has no collider");
            s.Pump(() => !UnityHost.InputBusy);
            Assert.Equal(sType, s.Expect("GetShowActivityBtn").Value[0]);
            s.Pump(() => GameObject.Find("ActiviesPanel(Clone)") != null);
            s.Step();
        }

        // the building's activity with its levels: two done, the third open, the rest and the box locked (a tap shows their rewards); the shop link
        [Fact]
        public void ABuildingOpensItsActivityPanel()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Open(s, "ActivesTwo", "threeMinutes");
                Assert.Equal("限时三分钟\n击杀越多奖励越多", Session.Label("ActiviesPanel(Clone)/Desc"));
                // Level 2 shows as complete, level 3 shows its production, and level 4 and the box
                // stay locked.
                Assert.True(Session.Find(Grid + "threeMinutes2/Complete").activeSelf);
                Assert.Equal("18000", Session.Label(Grid + "threeMinutes3/Production/Count"));
                Assert.NotNull(GameObject.Find(Grid + "threeMinutesBox1/Locked"));
                // Tapping a locked level opens a reward bubble inside the panel, whose first item
                // name reads 2000.
                s.Click(Grid + "threeMinutes4/Locked");
                Assert.Equal("2000", Session.Label("ActiviesPanel(Clone)/ActivityBoxBubble(Clone)/Child/Grid/AwardItem(Clone)/Item/Name"));
                // the play-points shop link
                s.Click("ActiviesPanel(Clone)/IntegralShop");
                // The shop opened from here shows the same 50 points as the shop tests.
                Assert.Equal("50", Session.Label("ShopWnd(Clone)/TotalIntegral"));
                s.Click("ShopWnd(Clone)/CloseBtn");
                s.Click("ActiviesPanel(Clone)/CloseBtn");
                s.Step();
                Assert.Null(GameObject.Find("ActiviesPanel(Clone)"));
                Assert.True(Session.Find("MainLineMenu").activeSelf);
            });
        }

        // five levels done: the box opens and is claimed (its rewards, the panel again); a refused claim shows the server's text
        [Fact]
        public void AnOpenBoxIsClaimedAndARefusalShowsTheServersText()
        {
            // The script file makes GetShowActivityBtn get the answer RetShowActivityBtn 5, which
            // unlocks the box; the file is deleted after the run.
            string sScript = Session.AccountAnswering("GetShowActivityBtn", "RetShowActivityBtn 5");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                Open(s, "ActivesTwo", "threeMinutes");
                s.Click(Grid + "threeMinutesBox1/UnLocked");
                Assert.Equal("threeMinutesBox1", s.Expect("GetActivityBoxAward").Value[0]);
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                Assert.Equal("2", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num"));
                // After the reward window the client asks for the panel state again.
                s.Expect("GetShowActivityBtn");
                // The refusal line is sent by hand; its text shows in the WaveLabel and the box's
                // UnLocked row stays.
                s.f_server.SendLine("RetActivityBoxAward false threeMinutesBox1 宝箱已领取");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("宝箱已领取", Session.Label("WaveLabel(Clone)/Child"));
                s.Pump(() => GameObject.Find(Grid + "threeMinutesBox1/UnLocked") != null);
                s.Click("ActiviesPanel(Clone)/CloseBtn");
            });
            File.Delete(sScript);
        }

        // the open level enters through the line-up (SelectHero "ACTIVITY") into its field
        [Fact]
        public void AnOpenLevelEntersThroughTheLineUp()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Open(s, "ActivesTwo", "threeMinutes");
                s.Click(Grid + "threeMinutes3/UnLocked");
                s.Pump(() => GameObject.Find("SelectHero(Clone)/Unlocked/Grid/U0") != null);
                s.Step();
                // The activity panel is gone once the line-up window is up.
                Assert.Null(GameObject.Find("ActiviesPanel(Clone)"));
                s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
                s.Click("SelectHero(Clone)/FightBtn");
                // EnterLevelScene names the level row that was clicked.
                Assert.Equal("threeMinutes3", s.Expect("EnterLevelScene").Value[0]);
            });
        }
    }
}
