using UnityEngine;
using Xunit;

namespace Tests.MainCity
{
    public class MainCityTests
    {
        [Fact]
        public void AfterLoginTheMainCityShowsTheServersPlayerInTheTopBar()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Assert.Equal("tester", Session.Label("PlayerInfo/PlayerBtn/Name"));
                Assert.Equal("120,000", Session.Label("PlayerInfo/Gold/Label"));
                Assert.Equal("UIRoot", Session.Find("mainline/UIRootMainline").tag);
            });
        }

        // the city's buildings get their names over them, and a tap on one reaches what it opens
        [Fact]
        public void TappingTheCitysBuildingsSendsWhatEachOpens()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Assert.Equal("游戏厅", Session.Label("UIRootMainline/ZhuchengName(Clone)/Name/Label"));
                Tap(s, "ActivesOne");
                Assert.Equal("NewGamingType", s.Expect("GetShowActivityBtn").Value[0]);
                Tap(s, "ActivesFour");
                s.Expect("EnterOneVSSeven");
                Tap(s, "ActivesFive");
                s.Expect("GetRandomCard");
            });
        }

        internal static void Tap(Session s, string sTag)
        {
            Assert.True(UnityHost.Tap(GameObject.FindGameObjectWithTag(sTag)), sTag + " has no collider");
            s.Pump(() => !UnityHost.InputBusy);
            s.Step();
        }
    }
}
