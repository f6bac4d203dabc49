/*
 * Covers four windows opened from MainLineMenu: enchanting a hero's part, seating heroes in the
 * fetter window, the counsellor list, and the yoke shown when a line-up is picked. Each test
 * starts a HeroSession and may push server lines first. It then navigates by clicks, presses and a
 * drag, and checks labels, the requests sent and whether windows close.
 */
using UnityEngine;
using Xunit;

namespace Tests.Heroes
{
    public class HeroOtherTests
    {
        [Fact]
        public void TheEnchantButtonEnchantsTheChosenPartOfTheChosenHero()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                s.Click("MainLineMenu/EnchantBtn");
                s.Click("EnchantWnd/ChooseBtn");
                // The hero is picked by its name, which is the grid child's object name.
                s.Click("EnchantWnd/HeroList/Grid/原型兵");
                Assert.Equal("原型兵", Session.Label("EnchantWnd/Name"));
                // Before enchanting there is no Pip1. After the reply Pip1 exists and Pip2 does
                // not, so the level shown rose by one.
                Assert.Null(GameObject.Find("EnchantWnd/Equip/Part1/Level/Pip1"));
                s.Click("EnchantWnd/Equip/Part1/Click");
                s.Click("EnchantWnd/EnchantBtn");
                // The request must list the hero, then the part's name, then a third argument in
                // that order.
                Assert.Equal(new[] { "原型兵", "木剑", "" }, HeroSession.Args(s.Expect("HeroEquipEnchant")));
                s.Pump(() => GameObject.Find("EnchantWnd/Equip/Part1/Level/Pip1") != null);
                Assert.Null(GameObject.Find("EnchantWnd/Equip/Part1/Level/Pip2"));
            });
        }

        [Fact]
        public void TheFetterWindowShowsTheSeatsAHerosFettersADragToASeatAndSavesOnReturn()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.Sync(s);
                s.Click("MainLineMenu/FetterBtn");
                Assert.Equal("原型兵", Session.Label("HeroCurStateWnd(Clone)/Seats/Seat1/Name"));
                // The Grade label keeps a trailing space, and the comparison includes it.
                Assert.Equal("1 级 ", Session.Label("HeroCurStateWnd(Clone)/HeroLeaderShip(Clone)/Grade"));
                s.Click("HeroCurStateWnd(Clone)/Heroes/Grid/HeroPicture(Clone)");
                Assert.Equal("原型兵", Session.Label("HeroFetterLabel(Clone)/Name"));
                Assert.Equal("触发效果: 领导力+10%", Session.Label("HeroFetterLabel(Clone)/Grid/HeroFetterListSmallWnd(Clone)/Effect"));
                // the hero pressed and dragged (the mouse from the screen's middle) onto seat 2 leaves seat 1
                NGUIHost.Press(Session.Find("HeroCurStateWnd(Clone)/Heroes/Grid/HeroPicture(Clone)"), true);
                // The drag moves the pointer by this offset from the screen's middle. Pumping
                // until input is idle, then one Step, lets the seats refresh before they are read.
                UnityHost.Drag(new Vector2(-216, 90));
                s.Pump(() => !UnityHost.InputBusy);
                s.Step();
                Assert.Equal("原型兵", Session.Label("HeroCurStateWnd(Clone)/Seats/Seat2/Name"));
                // Seat 1 must now be empty.
                Assert.Equal("", Session.Label("HeroCurStateWnd(Clone)/Seats/Seat1/Name"));
                s.Click("HeroCurStateWnd(Clone)/ReturnBtn");
                // The save is sent only on ReturnBtn, with "1" and the hero name, and the window
                // is then destroyed.
                Assert.Equal(new[] { "1", "原型兵" }, HeroSession.Args(s.Expect("SaveHeroFetterSetData")));
                Assert.Null(GameObject.Find("HeroCurStateWnd(Clone)"));
            });
        }

        [Fact]
        public void TheCounsellorsShowFriendlinessAndChallengesAndTakeTheServersUpdates()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                s.Click("MainLineMenu/CounsellorBtn");
                // Opening the window must request the fight times.
                s.Expect("GetCounsellorFightTimes");
                Assert.Equal("3/10", Session.Label("ShowCounsellor(Clone)/List/Cards/CounsellorCard(Clone)/Friendly"));
                Assert.Equal("英雄攻击+10%", Session.Label("ShowCounsellor(Clone)/AddInfo/Title1"));
                // Friendliness is pushed as 5 while the window is open. It is only checked after
                // the window is closed and reopened, where 3/10 must have become 5/10.
                s.f_server.SendLine("InitCounsellorBegin 军师1 5");
                HeroSession.Sync(s);
                s.Click("ShowCounsellor(Clone)/CloseBtn");
                Assert.Null(GameObject.Find("ShowCounsellor(Clone)"));
                s.Click("MainLineMenu/CounsellorBtn");
                Assert.Equal("5/10", Session.Label("ShowCounsellor(Clone)/List/Cards/CounsellorCard(Clone)/Friendly"));
                Assert.Equal("切磋", Session.Label("ShowCounsellor(Clone)/FightBtn/Label"));
            });
        }

        [Fact]
        public void PickingTwoHeroesOfOneRaceForTheLineUpShowsTheirYoke()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // Adds a second hero, 弓箭手, as the second pick of one race.
                s.f_server.SendLine("InitHeroMsgBegin 弓箭手 1 1 0 1 0");
                HeroSession.Sync(s);
                s.Click("MainLineMenu/MainlineBtn");
                // Each step waits until the next scene object exists. The fixed waits let it
                // settle before it is clicked.
                s.Pump(() => GameObject.Find("selectLevelScene/SelectLevel/Normal/Chapter/Panel/Grid/1") != null);
                s.Wait(0.2f);
                s.Click("selectLevelScene/SelectLevel/Normal/Chapter/Panel/Grid/1");
                s.Pump(() => GameObject.Find("selectLevelScene/SelectLevel/Normal/Field/Fight") != null);
                s.Click("selectLevelScene/SelectLevel/Normal/Field/Fight");
                s.Pump(() => GameObject.Find("SelectHero(Clone)/FightBtn") != null);
                s.Wait(0.5f);
                s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
                // One picked hero opens no yoke window; the second pick opens it.
                Assert.Null(GameObject.Find("ShowYokeWnd(Clone)"));
                s.Click("SelectHero(Clone)/Unlocked/Grid/U1");
                Assert.Equal("激活人族羁绊", Session.Label("ShowYokeWnd(Clone)/Grid/YokeItem(Clone)/Title"));
                Assert.StartsWith("攻击+10%", Session.Label("ShowYokeWnd(Clone)/Grid/YokeItem(Clone)/Des"));
                // Clicking the yoke window itself closes it.
                s.Click("ShowYokeWnd(Clone)");
                Assert.Null(GameObject.Find("ShowYokeWnd(Clone)"));
            });
        }
    }
}
