using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.MainCity
{
    public class LoadingAndAudioTests
    {
        // the city's music at entry and again after its length, a click's sound, and the loading screen on the
        // way from the city back to the login screen
        [Fact]
        public void TheCityPlaysItsMusicAndLeavesThroughTheLoadingScreen()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Assert.Contains("主场景音效", UnityHost.TakeSounds());
                s.Click("PlayerInfo/Gold/BuyBtn");
                Assert.Contains("点击界面正确响应", UnityHost.TakeSounds());
                s.Wait(120f);
                Assert.Contains("主场景音效", UnityHost.TakeSounds());
                s.f_server.SendLine("ForcedLogout 帐号在别处登录");
                s.Pump(() => GameObject.Find("loadingScene(Clone)") != null);
                // the bar fills over "loading时间长度" (2 s) before the login screen shows
                s.Pump(() => int.Parse(Session.Label("loadingScene(Clone)/Percent")) >= 50);
                Assert.Null(GameObject.Find("Down/CurrentServer"));
                s.Pump(() => GameObject.Find("loadingScene(Clone)") == null && GameObject.Find("Down/CurrentServer") != null);
            });
        }
    }
}
