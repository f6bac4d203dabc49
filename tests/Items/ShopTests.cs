using UnityEngine;
using Xunit;

namespace Tests.Items
{
    public class ShopTests
    {
        const string Row = "ShopWnd(Clone)/Grid/ShopWndItem(Clone)";

        // the activity panel's shop button (SCR_ActivityPanel._goIntegralShop) and the PVP window's
        // (SCR_PVPMgr._goIntegralShop) call these; their panels are the tasks and PVP areas'
        static void OpenFromActivityPanel()
        {
            GameObject go = new GameObject("ActivityPanel");
            go.SetActive(false);
            go.AddComponent<SCR_ActivityPanel>().DoOpenIntegralShop(null);
        }

        [Fact]
        public void ThePlayPointsShopListsItsRowsAndBuysWithPoints()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenFromActivityPanel();
                s.Step();
                Assert.Equal("50", Session.Label("ShopWnd(Clone)/TotalIntegral"));
                Assert.Equal("小体力药水", Session.Label(Row + "/Name"));
                Assert.Equal("30", Session.Label(Row + "/Cost"));
                s.Click(Row + "/BuyBtn");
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
                GameObject go = new GameObject("PVP");
                go.SetActive(false);
                go.AddComponent<SCR_PVPMgr>().DoOpenIntegralShop(null);
                s.Step();
                Assert.Equal("60", Session.Label("ShopWnd(Clone)/TotalIntegral"));
                GameObject row2 = ((Transform)Session.Find("ShopWnd(Clone)/Grid").transform.GetChild(1)).gameObject;
                Assert.Equal("攻击符文", row2.transform.FindChild("Name").GetComponent<UILabel>().text);
                Assert.True(NGUIHost.Click(row2.transform.FindChild("BuyBtn").gameObject));
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("PVP积分不足", Session.Label("WaveLabel(Clone)/Child"));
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
                OpenFromActivityPanel();
                s.Step();
                s.Click("ShopWnd(Clone)/CloseBtn");
                OpenFromActivityPanel();
                s.Step();
                s.Click("ShopWnd(Clone)/HeroFetterBtn");
                s.Step();
                Assert.NotNull(Session.Find("HeroCurStateWnd(Clone)"));
                Assert.Null(GameObject.Find("ShopWnd(Clone)"));
            });
        }
    }
}
