/*
 * Drives the daily challenge window through a fake server session and checks its screens. The
 * first test opens the window from the main menu, reads the stage note, claims its reward and
 * checks the note afterwards. The second test pushes two server lines with no window open and
 * checks the popups they raise.
 */
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class DayChallengeTests
    {
        // today's challenge note from RetChallengeData, its stage reward claimed, the next stage's goal
        [Fact]
        public void TheDayChallengeShowsTodaysProgressAndTheStageRewardIsClaimed()
        {
            // Session is created inside the main-thread runner and disposed by the using at the
            // end of the lambda.
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/DayChallengeBtn");
                s.Expect("GetDayChallengeData");
                // Pumping waits for the window object to exist; the extra Step comes before any
                // label inside it is read.
                s.Pump(() => GameObject.Find("DayChallenge(Clone)") != null);
                s.Step();
                Assert.Equal("5", Session.Label("DayChallenge(Clone)/AwardCount"));
                Transform memo = Session.Find("DayChallenge(Clone)/Grid").transform.GetChild(0);
                // The first child of the grid is the stage note; progress 3 of goal 3 means its
                // reward can be claimed.
                Assert.Equal("3/3次", memo.Find("Child/Progress").GetComponent<UILabel>().text);
                // The Assert fails here if the click is not taken, rather than later at the
                // request check.
                Assert.True(NGUIHost.Click(memo.Find("Child/Award").gameObject));
                s.Expect("GetChallengeAward");
                // Waiting on the Num label means the award item is built, so its Name label can be
                // read too.
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                Assert.Equal("胖火枪灵魂石", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Name"));
                Assert.Equal("5", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num"));
                // After the claim the same note moves to the next stage: progress stays 3, the
                // goal goes from 3 to 6.
                Assert.Equal("3/6次", memo.Find("Child/Progress").GetComponent<UILabel>().text);
                Assert.False(memo.Find("Child/Award").gameObject.activeSelf);
            });
        }

        // a refused claim shows the server's text; a reached stage pops the tip note
        [Fact]
        public void ARefusedClaimShowsTheServersTextAndAReachedStagePopsTheTip()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // A refused claim is sent unprompted; its last field is the text the wave label is
                // expected to show.
                s.f_server.SendLine("RetChallengeAward false 1 挑战尚未完成");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("挑战尚未完成", Session.Label("WaveLabel(Clone)/Child"));
                // The argument 3 matches the "3/3次" progress shown by the tip's note.
                s.f_server.SendLine("RetCompleteChallenge 3");
                s.Pump(() => GameObject.Find("DayChallengeTip(Clone)/Parent/ChallengeMemo(Clone)/Child/Progress") != null);
                Assert.Equal("3/3次", Session.Label("DayChallengeTip(Clone)/Parent/ChallengeMemo(Clone)/Child/Progress"));
            });
        }
    }
}
