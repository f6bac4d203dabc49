/*
 * Tests the hero list that the main menu's hero button opens. One test checks the owned and
 * unsummoned entries, the stone count, and that clicking the unsummoned entry sends SummonHero and
 * shows the hero card. The other two check what changes with too few stones and with a refused
 * summon. Each body runs through MainThread.Run, and its Session is disposed by the using
 * declaration when the lambda ends.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests.Heroes
{
    public class HeroListTests
    {
        [Fact]
        public void TheListShowsOwnedAndSummonableHeroesAndSummonsOneFromItsStones()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                s.Click("MainLineMenu/HeroBtn");
                Assert.Equal("原型兵", Session.Label("HeroListSummonItem/Name"));
                Assert.Equal("弓箭手", Session.Label("HeroListUnSummonItem/Name"));
                Assert.Equal("10/10", Session.Label("HeroListUnSummonItem/Stone/Label"));
                s.Click("HeroListUnSummonItem");
                // The request must carry exactly one argument, the clicked hero's name.
                Assert.Equal(new[] { "弓箭手" }, HeroSession.Args(s.Expect("SummonHero")));
                s.Pump(() => SCR_ShowHero.f_instance != null);
                Assert.Equal("弓箭手", Session.Label("HeroShow(Clone)/Card/Name"));
                // After the half-second wait, the unsummoned entry must be gone from the list.
                s.Wait(0.5f);
                Assert.Null(GameObject.Find("HeroListUnSummonItem"));
            });
        }

        [Fact]
        public void WithTooFewStonesTheStonesWaysShowAndNothingIsSent()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // This bag line lowers the stone count to 4, below the 10 the label asks for. The
                // click must then open the stones' ways window, and no request may be sent.
                s.f_server.SendLine("InitPlayerBagBegin 103 3 弓箭手灵魂石 4");
                HeroSession.Sync(s);
                s.Click("MainLineMenu/HeroBtn");
                Assert.Equal("4/10", Session.Label("HeroListUnSummonItem/Stone/Label"));
                s.Click("HeroListUnSummonItem");
                Assert.Equal("(4/10)", Session.Label("HeroStoneWay(Clone)/Num"));
                Assert.Equal("弓箭手灵魂石", Session.Label("HeroStoneWay(Clone)/Name"));
                Assert.True(GameObject.Find("HeroStoneWay(Clone)/Ways/Grid/ComplexWayItem(Clone)") != null);
                Assert.True(HeroSession.NotSent(s, "SummonHero"));
            });
        }

        [Fact]
        public void ARefusedSummonLetsTheClickedHeroBeSummonedAgain()
        {
            MainThread.Run(() =>
            {
                string sScript = Path.Combine(Path.GetTempPath(), "heroes-summon-refused.txt");
                // The account script is copied to a temp file with the summon answered false. The
                // follow-up hero, skill and bag lines are turned into "# " lines, so nothing after
                // the refusal makes the hero owned.
                File.WriteAllText(sScript, File.ReadAllText(Session.ms_sAccount).Replace("on SummonHero: ReturnSummonHero 弓箭手 true", "on SummonHero: ReturnSummonHero 弓箭手 false")
                    .Replace("on SummonHero: InitHeroMsgBegin", "# ").Replace("on SummonHero: InitHeroSkillMsgBegin", "# ").Replace("on SummonHero: InitPlayerBagBegin", "# "));
                using Session s = HeroSession.Start(sScript);
                s.Click("MainLineMenu/HeroBtn");
                s.Click("HeroListUnSummonItem");
                s.Expect("SummonHero");
                // After the refusal is synced, the same entry must still be clickable and must
                // send a second SummonHero with the same name.
                HeroSession.Sync(s);
                s.Click("HeroListUnSummonItem");
                Assert.Equal(new[] { "弓箭手" }, HeroSession.Args(s.Expect("SummonHero")));
            });
        }
    }
}
