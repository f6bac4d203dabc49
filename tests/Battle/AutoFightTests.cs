using UnityEngine;
using Xunit;

namespace Tests.Battle
{
    public class AutoFightTests
    {
        // with the owned item 开启自动战斗 the battle's auto fight button recruits by itself until the enemy base falls
        [Fact]
        public void AutoFightRecruitsByItselfAndWinsTheLevel()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("InitUserOwnItem 开启自动战斗1 开启自动战斗");
                LevelSelectTests.EnterBattle(s);
                s.Click("UIRootBattle/AutoFight/Btn");
                Assert.Equal(true, s.Expect("SaveAutoFightSetData").Value[0]);
                Assert.Equal("托管中", Session.Label("UIRootBattle/AutoFight/Btn/Label"));
                // the card's share of the population (30 of 30 for the one card)
                Assert.Equal("30", Session.Label("UIRootBattle/AutoFight/Soliders/AutoArmsHeroDown(Clone)/Count"));
                Assert.Equal(new object[] { "普通1_2", "", 1 }, Pvp.Fields.Sent(s, "FbWinAward"));
                s.Pump(() => GameObject.Find("GameOverWin/AniWin") != null);
            });
        }
    }
}
