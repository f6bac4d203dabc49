using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class CounsellorTests
    {
        // the challenge's line-up, the pvc battle won by the enemy fort's fall, its award and the way back to the city
        [Fact]
        public void TheCounsellorsChallengeLeadsToThePvcBattleAndBack()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/CounsellorBtn");
                s.Expect("GetCounsellorFightTimes");
                s.f_server.SendLine("GetCounsellorFightTimes 3");
                s.Pump(() => GameObject.Find("ShowCounsellor(Clone)/CloseBtn") != null);
                s.Wait(0.5f);
                s.Click("ShowCounsellor(Clone)/CloseBtn");
                s.Wait(0.5f);
                // the fight times told (the window's first frame reads them for its FightBtn)
                s.Pump(() => (int)Fields.Get(typeof(SCR_PVPBtn).Assembly.GetType("GameLogic.Item.Counsellor.CSCounsellor", true), "_uFightTimes") == 3);
                s.Click("MainLineMenu/CounsellorBtn");
                s.Pump(() => GameObject.Find("ShowCounsellor(Clone)/FightBtn") != null
                    && GameObject.Find("ShowCounsellor(Clone)/FightBtn").GetComponent<BoxCollider>().enabled);
                s.Click("ShowCounsellor(Clone)/FightBtn");
                // the line-up hides the main-line window's top bar and menu; the counsellor window is gone
                Assert.Null(GameObject.Find("MainLineMenu"));
                Assert.Null(GameObject.Find("MainlineWnd/PlayerInfo"));
                s.Step();
                Assert.Null(GameObject.Find("ShowCounsellor(Clone)"));
                Fields.Fight(s, "pvc");
                // the player recruits with the card until the enemy fort falls
                Battle.LevelSelectTests.FightToTheEnd(s, "GameOverWin");
                Assert.Equal("pvc", (string)Fields.Sent(s, "FbWinAward")[0]);
                Fields.WaitFor(s, () => GameObject.Find("UIRootBattle/GameOverWin/AniWin") != null);
                s.Wait(1f);
                s.Click("UIRootBattle/GameOverWin/AniWin");
                s.Wait(2f);
                Assert.NotNull(GameObject.Find("GameOverWin/Award/Items/AwardItem(Clone)"));
                s.Click("UIRootBattle/GameOverWin/GameOverBtn");
                // back in the city the counsellor window opens again by itself
                s.Pump(() => Application.loadedLevelName == "mainlineScene" && GameObject.Find("ShowCounsellor(Clone)/FightBtn") != null);
            });
        }
    }
}
