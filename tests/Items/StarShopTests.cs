/*
 * Tests the technology shop that spends stars, reached from the level-select scene.
 * OpenTheStarShop gets there through the main menu. PressAndRelease sends the press and release
 * that trigger a buy. One test buys item 0_0 and follows CheckBuyItem and UpdateUserPower to the
 * success window. The other first lowers the account's stars with a scripted line and checks that
 * only the check is sent.
 */
using UnityEngine;
using Xunit;

namespace Tests.Items
{
    public class StarShopTests
    {
        static void OpenTheStarShop(Session s)
        {
            s.Click("MainLineMenu/MainlineBtn");
            s.Pump(() => GameObject.Find("selectLevelScene/TechEnterBtn") != null);
            // The button is pumped into existence first, then given a short wait before the click.
            s.Wait(0.3f);
            s.Click("selectLevelScene/TechEnterBtn");
        }

        /// <summary>
        /// Sends a press and then a release to the same object, and asserts that NGUIHost accepts
        /// each; the buy happens on the release.
        /// </summary>
        static void PressAndRelease(string sPath)
        {
            GameObject go = Session.Find(sPath);
            Assert.True(NGUIHost.Press(go, true));
            Assert.True(NGUIHost.Press(go, false));
        }

        [Fact]
        public void ATechnologyIsBoughtWithStarsOnReleaseAndTheSuccessWindowShowsIt()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenTheStarShop(s);
                Assert.Equal("10", Session.Label("TechEnterBtn/StarNum"));
                s.Click("TechShop/Items/0_0");
                Assert.Equal("基地血量提升10%", Session.Label("TechShop/Show/Desc"));
                Assert.Equal("3", Session.Label("TechShop/Show/Consume"));
                PressAndRelease("TechShop/BuyBtn");
                Assert.Equal("0_0", s.Expect("CheckBuyItem").Value[0]);
                // UpdateUserPower carries the cost 3 shown as Consume, then two item keys and the
                // name shown in the success title; the star count then reads 7, that is 10 − 3.
                Assert.Equal(new object[] { 3, "1_0", "0_0", "基地血量" }, s.Expect("UpdateUserPower").Value);
                s.Pump(() => GameObject.Find("TechShop/Success/Title") != null);
                Assert.Equal("基地血量", Session.Label("TechShop/Success/Title"));
                Assert.Equal("7", Session.Label("TechShop/Show/StarCount"));
                // The bought item's Bought marker must be active after the purchase.
                Assert.True(Session.Find("TechShop/Items/0_0/Bought").activeSelf);
            });
        }

        [Fact]
        public void WithTooFewStarsTheBuyIsRefusedWithATip()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // Sent before the shop opens, so the star count is already 2 when the pump below
                // checks it.
                s.f_server.SendLine("InitAccountPower 2 \"\"");
                OpenTheStarShop(s);
                s.Pump(() => Session.Label("TechShop/Show/StarCount") == "2");
                s.Click("TechShop/Items/0_3");
                PressAndRelease("TechShop/BuyBtn");
                Assert.Equal("0_3", s.Expect("CheckBuyItem").Value[0]);
                s.Pump(() => GameObject.Find("TipsWnd(Clone)/TipLabel") != null);
                Assert.Equal("星星不足，通关关卡可获得星星", Session.Label("TipsWnd(Clone)/TipLabel"));
                // CheckBuyItem still goes out; the wait then shows that no UpdateUserPower follows
                // the refusal.
                s.Wait(0.2f);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "UpdateUserPower");
            });
        }
    }
}
