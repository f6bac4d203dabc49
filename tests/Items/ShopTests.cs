/*
 * Drives the shop window through its UI: the play-points shop opened from a building's activity
 * panel, and the PVP shop opened from the arena. Each test runs inside MainThread.Run with its own
 * Session, which is disposed at the end. Every step clicks by scene path, then checks the labels
 * shown and the calls the client sent to s.f_server, or that none was sent. The activity-panel
 * route is shared through OpenFromActivityPanel; the PVP route is built inline from a scripted
 * ReturnEnterPVP line.
 */
using UnityEngine;
using Xunit;

namespace Tests.Items
{
    public class ShopTests
    {
        /// <summary>
        /// Path of the first item row in the shop grid; its Name, Cost and BuyBtn children are
        /// reached by appending to it.
        /// </summary>
        const string Row = "ShopWnd(Clone)/Grid/ShopWndItem(Clone)";

        // the play-points shop: a building's activity panel (ActivesTwo), its shop button
        static void OpenFromActivityPanel(Session s)
        {
            // The tap goes through UnityHost on the tagged building object, and the assert fails
            // if the tap is not taken; the two pumps then wait for input to settle and for the
            // shop button to exist, and the extra Step lets that button become clickable.
            Assert.True(UnityHost.Tap(GameObject.FindGameObjectWithTag("ActivesTwo")));
            s.Pump(() => !UnityHost.InputBusy);
            s.Pump(() => GameObject.Find("ActiviesPanel(Clone)/IntegralShop") != null);
            s.Step();
            s.Click("ActiviesPanel(Clone)/IntegralShop");
        }

        [Fact]
        public void ThePlayPointsShopListsItsRowsAndBuysWithPoints()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenFromActivityPanel(s);
                Assert.Equal("50", Session.Label("ShopWnd(Clone)/TotalIntegral"));
                Assert.Equal("小体力药水", Session.Label(Row + "/Name"));
                Assert.Equal("30", Session.Label(Row + "/Cost"));
                s.Click(Row + "/BuyBtn");
                // The buy sends DoBuyItem with the shop name and a count of 1; the points then
                // drop from 50 to 20, which is the cost of 30 read above, traced as 50 − 30.
                Assert.Equal(new object[] { "玩法商店", 1 }, s.Expect("DoBuyItem").Value);
                s.Pump(() => Session.Label("ShopWnd(Clone)/TotalIntegral") == "20");
                s.Click("ShopWnd(Clone)/CloseBtn");
                s.Step();
                Assert.Null(GameObject.Find("ShopWnd(Clone)"));
            });
        }

        [Fact]
        public void WithoutEnoughPvpPointsTheBuyIsRefusedAndNothingIsSent()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // the PVP shop: the arena's shop button
                s.Click("MainLineMenu/PVPBtn");
                s.Expect("EnterPVP");
                // This scripted reply to EnterPVP is what brings up the arena panel; the test uses
                // only its shop button.
                s.f_server.SendLine("ReturnEnterPVP 3 1234 1 7 1,2 甲,乙 900,800 2 0 0 0 true 0 0 true 15 3 2");
                s.Pump(() => GameObject.Find("PVP3DUI(Clone)/PVPPanel/goIntegralShop") != null);
                s.Step();
                s.Click("PVP3DUI(Clone)/PVPPanel/goIntegralShop");
                Assert.Equal("60", Session.Label("ShopWnd(Clone)/TotalIntegral"));
                // The second row (child index 1) is read straight from the grid because Row names
                // only the first clone.
                GameObject row2 = Session.Find("ShopWnd(Clone)/Grid").transform.GetChild(1).gameObject;
                Assert.Equal("攻击符文", row2.transform.FindChild("Name").GetComponent<UILabel>().text);
                Assert.True(NGUIHost.Click(row2.transform.FindChild("BuyBtn").gameObject));
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("PVP积分不足", Session.Label("WaveLabel(Clone)/Child"));
                // The short wait gives any request time to reach s.f_server, so the DoesNotContain
                // check shows the refusal stayed on the client.
                s.Wait(0.2f);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "DoBuyItem");
            });
        }

        [Fact]
        public void TheShopsHeroButtonOpensTheHeroStateWindowInItsPlace()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenFromActivityPanel(s);
                // After the shop closes, the activity panel is still up, so its shop button can
                // reopen the shop before the hero button is pressed.
                s.Click("ShopWnd(Clone)/CloseBtn");
                s.Click("ActiviesPanel(Clone)/IntegralShop");
                s.Click("ShopWnd(Clone)/HeroFetterBtn");
                s.Step();
                Assert.NotNull(Session.Find("HeroCurStateWnd(Clone)"));
                Assert.Null(GameObject.Find("ShopWnd(Clone)"));
            });
        }
    }
}
