using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class AchievementTests
    {
        private const string Grid = "AchievementWnd(Clone)/ItemPanel/Grid/";

        // the shown row of that achievement, or null (the game's statics keep earlier sessions' claims)
        private static Transform Row(string sName)
        {
            foreach (Transform row in Session.Find(Grid.TrimEnd('/')).transform)
            {
                if (row.gameObject.activeSelf && row.Find("Name").GetComponent<UILabel>().text == sName)
                {
                    return row;
                }
            }
            return null;
        }

        // its claim button (the row's first child)
        private static string GetBtn(string sName)
        {
            Transform row = Row(sName);
            return Grid + row.name + "/" + row.GetChild(0).name;
        }

        // the list from the login data (主角等级3 claimed, level 5), the claim and its reward
        [Fact]
        public void ClaimingAFinishedAchievementShowsItsRewardAndTheNextOne()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/AchievementBtn");
                s.Step();
                Assert.Null(Row("主角等级3"));
                Assert.Null(Row("主角等级10"));
                // an unfinished one can't be claimed
                Assert.False(NGUIHost.Click(Session.Find(GetBtn("兵种等级10"))));
                s.Click(GetBtn("主角等级5"));
                Assert.Equal("主角等级5", s.Expect("UpdateAchievement").Value[0]);
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                Assert.Equal("2", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num"));
                Assert.Null(Row("主角等级5"));
                Assert.Equal("[fe0303]5[-]/10", Row("主角等级10").Find("Plan").GetComponent<UILabel>().text);
                s.Click("AchievementWnd(Clone)/CloseBtn");
                Assert.True(Session.Find("MainLineMenu").activeSelf);
            });
        }

        // a claim left unanswered when the connection broke is sent again when the game resumes
        [Fact]
        public void AClaimWithoutAnswerIsSentAgainOnResume()
        {
            string sScript = Session.AccountAnswering("UpdateAchievement");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                s.Click("MainLineMenu/AchievementBtn");
                s.Step();
                s.Click(GetBtn("兵种技能等级5"));
                s.Expect("UpdateAchievement");
                s.f_server.SendLine("ResumeGame ok");
                Assert.Equal("兵种技能等级5", s.Expect("UpdateAchievement").Value[0]);
                s.Click("AchievementWnd(Clone)/CloseBtn");
            });
            File.Delete(sScript);
        }
    }
}
