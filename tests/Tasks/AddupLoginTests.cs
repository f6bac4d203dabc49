/*
 * Tests the cumulative-login reward window opened from the main menu. One test claims day 2 and
 * checks its rewards, its claim call and the refused button afterwards. The other answers the
 * claim with a failure from a script file and checks the text shown and that the button turns on
 * again.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class AddupLoginTests
    {
        // day 2 is claimable (day 1 claimed): its rewards, the claim, then day 3 is not yet due
        [Fact]
        public void TheDayToClaimIsShownAndClaimed()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/AddupLoginBtn");
                s.Step();
                // The title names day 2, and the first award label gives its diamond reward.
                Assert.Equal("累计登录2天", Session.Label("AddupLoginWnd(Clone)/DescTitle"));
                Assert.Equal("钻石*20", Session.Label("AddupLoginWnd(Clone)/AwardGrid/AddupLoginAwardLabel(Clone)"));
                s.Click("AddupLoginWnd(Clone)/CollectBtn");
                // The claim call names the day as Day2.
                Assert.Equal("Day2", s.Expect("AddupLoginCollect").Value[0]);
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                Assert.Equal("2", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num"));
                // After the claim the button shows the not-yet-due text, and NGUIHost refuses a
                // click on it.
                Assert.Equal("时间未到", Session.Label("AddupLoginWnd(Clone)/CollectBtn/Label"));
                Assert.False(NGUIHost.Click(Session.Find("AddupLoginWnd(Clone)/CollectBtn")));
                s.Click("AddupLoginWnd(Clone)/CloseBtn");
                Assert.Null(GameObject.Find("AddupLoginWnd(Clone)"));
            });
        }

        // a failed claim shows the server's text and lets the day be claimed again
        [Fact]
        public void AFailedClaimShowsTheTextAndEnablesTheButtonAgain()
        {
            // The script answers AddupLoginCollect with a failure carrying the text checked below;
            // the file is deleted after the run.
            string sScript = Session.AccountAnswering("AddupLoginCollect", "RetCollectInfo false 奖励领取失败 \"\" \"\"");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                s.Click("MainLineMenu/AddupLoginBtn");
                s.Step();
                s.Click("AddupLoginWnd(Clone)/CollectBtn");
                // Straight after the first click, before the claim is even checked, a second click
                // is refused.
                Assert.False(NGUIHost.Click(Session.Find("AddupLoginWnd(Clone)/CollectBtn")));
                s.Expect("AddupLoginCollect");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("奖励领取失败", Session.Label("WaveLabel(Clone)/Child"));
                // Pumped until the button is enabled again after the failure.
                s.Pump(() => Session.Find("AddupLoginWnd(Clone)/CollectBtn").GetComponent<UIButton>().isEnabled);
                s.Click("AddupLoginWnd(Clone)/CloseBtn");
            });
            File.Delete(sScript);
        }
    }
}
