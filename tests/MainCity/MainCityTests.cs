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
                // the activity panel clears the chosen activity when it closes; the next start would reopen it
                SCR_ActivityMgr.ms_sActivityType = "";
            });
        }

        // a one-finger drag pans the camera, a pinch moves it up and back along its view
        [Fact]
        public void DragAndPinchMoveTheCitysCamera()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Transform cam = Camera.main.transform;
                Vector3 start = cam.position;
                UnityHost.Drag(new Vector2(-200f, 100f));
                s.Pump(() => !UnityHost.InputBusy);
                Assert.NotEqual(start.x, cam.position.x);
                Assert.NotEqual(start.z, cam.position.z);
                Assert.Equal(start.y, cam.position.y);
                float y = cam.position.y;
                UnityHost.Pinch(-100f);
                s.Pump(() => !UnityHost.InputBusy);
                Assert.True(cam.position.y > y, "a pinch in raises the camera");
            });
        }

        // an award bubble that becomes ready in the city (游戏厅's taken, 科研所's ready): a tap asks for
        // it, the amount rises over the building
        [Fact]
        public void TappingTheAwardBubbleGetsTheAward()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("RetResidueTime NewGamingType 0 false");
                s.Pump(() => GameObject.Find("UIRootMainline/ActivitiesAwardBubble(Clone)") == null);
                s.f_server.SendLine("RetResidueTime threeMinutes 0 true");
                s.Pump(() => GameObject.Find("UIRootMainline/ActivitiesAwardBubble(Clone)") != null);
                Assert.True(UnityHost.Tap(Session.Find("UIRootMainline/ActivitiesAwardBubble(Clone)")));
                Assert.Equal("threeMinutes", s.Expect("GetAward").Value[0]);
                s.f_server.SendLine("ShowGetAwardInfo true 金币 100 threeMinutes");
                s.Pump(() => GameObject.Find("UIRootMainline/FlyLabel(Clone)") != null);
                Assert.Equal("100", Session.Label("UIRootMainline/FlyLabel(Clone)"));
            });
        }

        // coming back to the city (from the hero window or level select) builds no second UI root and city
        [Fact]
        public void ReturningToTheCityBuildsNoSecondRoot()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                typeof(SCR_GameMain).Assembly.GetType("GameLogic.Scene.CSLoadSceneUIRoot").GetMethod("LoadSceneUIRoot").Invoke(null, new object[] { "mainlineScene" });
                s.Wait(0.5f);
                Assert.Single(GameObject.FindGameObjectsWithTag("UIRoot"));
                Assert.Single(GameObject.FindGameObjectsWithTag("MainCamera"));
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
