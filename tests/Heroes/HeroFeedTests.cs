/*
 * Drives the hero screens through a Session from HeroSession.Start, clicking NGUI objects, reading
 * labels and checking the RPCs the client sends or the answers the server gives. Each test starts
 * its own session, which the using statement disposes. Feeding a hero uses an experience item and
 * raises the hero to level 4. With no food, nothing is sent. A server level update shows on the
 * hero window. A won battle shows the hero's level-up on the result window.
 */
using UnityEngine;
using Xunit;

namespace Tests.Heroes
{
    public class HeroFeedTests
    {
        [Fact]
        public void FeedingRaisesTheHeroToItsNextLevel()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                s.Click("MainLineMenu/HeroExpBtn");
                // Waits half a second after the click, then reads the labels.
                s.Wait(0.5f);
                Assert.Equal("20", Session.Label("HeroAddExpWnd(Clone)/FoodNum"));
                Assert.Equal("原型兵", Session.Label("HeroExp(Clone)/HeroName"));
                Assert.Equal("3", Session.Label("HeroExp(Clone)/ItemNum"));
                s.Click("HeroExp(Clone)");
                // The three arguments of UseExpItem are the item, the hero and "3", all read back
                // as strings.
                Assert.Equal(new[] { "小饲料", "原型兵", "3" }, HeroSession.Args(s.Expect("UseExpItem")));
                // Pumps until the hero's level label shows 4. The food count then drops from 20 to
                // 17.
                s.Pump(() => Session.Label("HeroExp(Clone)/HeroPic/HeroPicture(Clone)/LevelBg/Level") == "4");
                Assert.Equal("17", Session.Label("HeroAddExpWnd(Clone)/FoodNum"));
                Assert.Equal("4", Session.Label("HeroExp(Clone)/ItemNum"));
                s.Click("HeroAddExpWnd(Clone)/ExitBtn");
                // The window at this path must exist once the feeding window's exit button has
                // been clicked.
                Assert.NotNull(Session.Find("FightValueUpWnd(Clone)"));
            });
        }

        [Fact]
        public void WithoutFoodAHeroIsNotFed()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // The server sets the food item's count to 0, and Sync waits for that change to
                // reach the client before the window opens.
                s.f_server.SendLine("InitPlayerBagBegin 101 1 小饲料 0");
                HeroSession.Sync(s);
                s.Click("MainLineMenu/HeroExpBtn");
                s.Wait(0.5f);
                Assert.Equal("0", Session.Label("HeroAddExpWnd(Clone)/FoodNum"));
                s.Click("HeroExp(Clone)");
                // With no food, clicking the hero sends no UseExpItem.
                Assert.True(HeroSession.NotSent(s, "UseExpItem"));
            });
        }

        [Fact]
        public void AfterABattleTheServersLevelsReachTheHeroes()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.Sync(s);
                // After the server's UpdateHeroLevelExp answer, the hero window shows level 4 with
                // 50 of 400 experience.
                s.f_server.Answer("UpdateHeroLevelExp");
                HeroSession.Sync(s);
                HeroSession.OpenHeroMain(s);
                Assert.Equal("4", Session.Label("HeroMainWnd(Clone)/Level"));
                Assert.Equal("50/400", Session.Label("HeroMainWnd(Clone)/Exp"));
            });
        }

        [Fact]
        public void AfterAWonBattleTheResultWindowShowsTheHeroesLevelUp()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // level 1_2 with the hero, as the battle tests enter it; the player's card recruits until the enemy fort falls
                Battle.LevelSelectTests.EnterBattle(s);
                // Clicks the player's card about once a second, up to 400 times, until the
                // GameOverWin object appears.
                for (int i = 0; i < 400 && GameObject.Find("GameOverWin") == null; i++)
                {
                    GameObject card = GameObject.Find("PlayerArms/A0/Self");
                    if (card != null) NGUIHost.Click(card);
                    s.Wait(1f);
                }
                // The win must send FbWinHeroAward before the hero's level-up entry is checked.
                s.Expect("FbWinHeroAward");
                s.Pump(() => GameObject.Find("GameOverWin/AllHero/UpgradeHero(Clone)") != null);
                Assert.Equal("EXP +300", Session.Label("GameOverWin/AllHero/UpgradeHero(Clone)/Exp"));
                // UpDateHeroMsgEnd fills the bar past level 3 and shows level 4 with the level-up tip
                s.Pump(() => Session.Label("GameOverWin/AllHero/UpgradeHero(Clone)/Level") == "4");
                Assert.True(Session.Find("GameOverWin/AllHero/UpgradeHero(Clone)/Tips").activeSelf);
            });
        }
    }
}
