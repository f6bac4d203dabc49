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
                UnityHost.LogToConsole = true; using Session s = new Session();
                Assert.Equal("tester", Session.Label("PlayerInfo/PlayerBtn/Name"));
            });
        }

        [Fact]
        public void Again()
        {
            MainThread.Run(() =>
            {
                UnityHost.LogToConsole = true; using Session s = new Session();
                Assert.Equal("tester", Session.Label("PlayerInfo/PlayerBtn/Name"));
            });
        }
    }
}
