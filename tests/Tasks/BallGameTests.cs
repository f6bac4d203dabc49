using GameLogic.UI.Activities;
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class BallGameTests
    {
        // the first open asks for the data (three awards: three holes); Start drops the ball, it falls into a hole: BallGameAward with
        // that hole's award slot, the award shows; OK asks for the new data, Close returns to the city
        [Fact]
        public void TheBallFallsIntoAHoleAndItsAwardShows()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/BallGameBtn");
                Assert.Equal(0, s.Expect("GetBallGameData").Value[0]);
                s.Pump(() => GameObject.Find("BallGameBg(Clone)") != null);
                s.Step();
                Assert.Equal(3, SCR_BallGame.ms_Instance.f_lstHole.Count);
                Assert.Null(GameObject.Find("MainLineMenu"));
                s.Click("BallGameBg(Clone)/StartBtn");
                // the slots of 金币, 钻石, 经验药水 among the eight
                Assert.Contains((int)s.Expect("BallGameAward").Value[0], new[] { 1, 3, 4 });
                s.Pump(() => GameObject.Find("BallGameAward(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                Assert.Equal("经验药水", Session.Label("BallGameAward(Clone)/Grid/AwardItem(Clone)/Item/Name"));
                s.Click("BallGameAward(Clone)/OkBtn");
                s.Expect("GetBallGameData");
                s.Pump(() => SCR_BallGame.ms_Instance.f_lstHole.Count == 3);
                s.Click("BallGameBg(Clone)/CloseBtn");
                Assert.True(Session.Find("MainLineMenu").activeSelf);
            });
        }
    }
}
