using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class WoodcuttingTests
    {
        // the notice (ReturnWoodCDTime: level 1, 30 wood, 1 of 5 fights used) → WoodcuttingInfo → Fight: ActionEvent 伐木 → the line-up
        [Fact]
        public void TheNoticeOpensWoodcuttingAndItsFightOpensTheLineUp()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Pump(() => GameObject.Find("MainLineMenu/Guide_Woodcutting/WoodCutting/Level") != null && Session.Label("MainLineMenu/Guide_Woodcutting/WoodCutting/Level") == "Lv 1");
                s.Click("MainLineMenu/Guide_Woodcutting/WoodCutting");
                s.Step();
                Assert.Equal("30/100", Session.Label("WoodcuttingInfo(Clone)/Score"));
                Assert.Equal("4/5", Session.Label("WoodcuttingInfo(Clone)/Num"));
                Assert.True(Session.Find("WoodcuttingInfo(Clone)/Hero/Stars/Star1").activeSelf);
                s.Click("WoodcuttingInfo(Clone)/FightBtn");
                Assert.Equal("伐木", s.Expect("ActionEvent").Value[0]);
                s.Pump(() => GameObject.Find("SelectHero(Clone)/FightBtn") != null);
                Assert.Null(GameObject.Find("WoodcuttingInfo(Clone)"));
            });
        }
    }
}
