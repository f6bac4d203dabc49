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
    }
}
