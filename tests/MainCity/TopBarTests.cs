/*
 * Checks the main city's top bar against the player the login script gives. Each test starts a
 * fresh Session and reads labels by path. The purchase tests share one order: click a bar button,
 * wait for its Prepare RPC and for BuyTokenWnd, and step one frame so the window fills. Then they
 * click its buy button and wait for the buy RPC. Last they push the server's reply lines and pump
 * until the bar or window shows them.
 */
using UnityEngine;
using Xunit;

namespace Tests.MainCity
{
    public class TopBarTests
    {
        // the server's player in the top bar: gold, diamonds, power, stamina, level, exp, VIP and name
        [Fact]
        public void TheTopBarShowsTheServersPlayer()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // stamina comes with the answer to the bar's GetStamina, over the socket
                s.Pump(() => Session.Label("PlayerInfo/Stamina/Label") != "");
                // Gold has a thousands separator: 120000 shows as 120,000.
                Assert.Equal("120,000", Session.Label("PlayerInfo/Gold/Label"));
                Assert.Equal("300", Session.Label("PlayerInfo/Diamond/Label"));
                Assert.Equal("40/68", Session.Label("PlayerInfo/Power/Label"));
                Assert.Equal("15/20", Session.Label("PlayerInfo/Stamina/Label"));
                Assert.Equal("5", Session.Label("PlayerInfo/PlayerBtn/Level"));
                // Experience shows as a percentage with one decimal.
                Assert.Equal("6.0%", Session.Label("PlayerInfo/PlayerBtn/Exp"));
                Assert.Equal("0", Session.Label("PlayerInfo/VIP/Level"));
                Assert.Equal("tester", Session.Label("PlayerInfo/PlayerBtn/Name"));
            });
        }

        // buy gold: PrepareBuyGold, the buy window with its price, BuyGold, the server's new totals
        [Fact]
        public void BuyingGoldShowsTheNewTotals()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // The buy window opens only after the PrepareBuyGold reply, so both waits are
                // needed.
                s.Click("PlayerInfo/Gold/BuyBtn");
                s.Expect("PrepareBuyGold");
                s.Pump(() => GameObject.Find("BuyTokenWnd(Clone)") != null);
                // One more frame lets the window fill its price and button text.
                s.Step();
                Assert.Equal("10", Session.Label("BuyTokenWnd(Clone)/Ticket"));
                Assert.Equal("购买500金币", Session.Label("BuyTokenWnd(Clone)/BuyBtn/Label"));
                s.Click("BuyTokenWnd(Clone)/BuyBtn");
                s.Expect("BuyGold");
                // The integral lines carry the new diamond and gold totals; RetBuyGold's last
                // field is the purchase count that sets the next price.
                s.f_server.SendLine("RetAddIntegral 2 290");
                s.f_server.SendLine("RetAddIntegral 1 120300");
                s.f_server.SendLine("RetBuyGold true 购买成功 2");
                // The wave label shows only after RetBuyGold, by which time both totals have been
                // applied.
                s.Pump(() => GameObject.Find("WaveLabel(Clone)") != null);
                Assert.Equal("购买成功", Session.Label("WaveLabel(Clone)/Child"));
                Assert.Equal("120,300", Session.Label("PlayerInfo/Gold/Label"));
                Assert.Equal("290", Session.Label("PlayerInfo/Diamond/Label"));
                // After the second purchase the next price reads 20, up from 10.
                Assert.Equal("20", Session.Label("BuyTokenWnd(Clone)/Ticket"));
                // past the day's limit (10) the next price stays at the table's last row
                s.Click("BuyTokenWnd(Clone)/BuyBtn");
                s.Expect("BuyGold");
                s.f_server.SendLine("RetBuyGold true 购买成功 11");
                // With the count at 11 the price reads 100.
                s.Pump(() => Session.Label("BuyTokenWnd(Clone)/Ticket") == "100");
            });
        }

        // the server refuses when the player lacks diamonds: the message shows, the window and totals stay
        [Fact]
        public void BuyingPowerWithoutDiamondsIsRefused()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("PlayerInfo/Power/BuyBtn");
                s.Expect("PrepareBuyPower");
                s.Pump(() => GameObject.Find("BuyTokenWnd(Clone)") != null);
                s.Step();
                Assert.Equal("购买60体力", Session.Label("BuyTokenWnd(Clone)/BuyBtn/Label"));
                s.Click("BuyTokenWnd(Clone)/BuyBtn");
                s.Expect("BuyPower");
                s.f_server.SendLine("RetBuyPower false 钻石不足 0");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)") != null);
                Assert.Equal("钻石不足", Session.Label("WaveLabel(Clone)/Child"));
                // After a second the window is looked up again only to show it stays open after a
                // refusal; the result is not used.
                s.Wait(1f);
                Session.Find("BuyTokenWnd(Clone)");
                // Power is unchanged at 40/68.
                Assert.Equal("40/68", Session.Label("PlayerInfo/Power/Label"));
            });
        }

        // buy stamina: the window closes on success and the bar shows the server's stamina
        [Fact]
        public void BuyingStaminaClosesTheWindow()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("PlayerInfo/Stamina/BuyBtn");
                s.Expect("PrepareBuyStamina");
                s.Pump(() => GameObject.Find("BuyTokenWnd(Clone)") != null);
                s.Step();
                Assert.Equal("购买10耐力", Session.Label("BuyTokenWnd(Clone)/BuyBtn/Label"));
                s.Click("BuyTokenWnd(Clone)/BuyBtn");
                s.Expect("BuyStamina");
                s.f_server.SendLine("ReturnBuyStamina true 购买成功 1");
                // ReturnStamina sets the bar to 25 over a maximum of 20; the label shows it as is.
                s.f_server.SendLine("ReturnStamina 600 25 0");
                // Both conditions are awaited together: the window closed and the stamina shown.
                s.Pump(() => GameObject.Find("BuyTokenWnd(Clone)") == null && Session.Label("PlayerInfo/Stamina/Label") == "25/20");
            });
        }

        // pressing the power icon shows the time to the next point; releasing hides it
        [Fact]
        public void PressingPowerShowsTheRecoverTip()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                NGUIHost.Press(Session.Find("PlayerInfo/Power/Icon"), true);
                s.Step();
                // Only the ending is checked, since the time before it changes with the clock.
                Assert.EndsWith("后恢复1点", Session.Label("PlayerInfo/Power/RecoverDesc"));
                NGUIHost.Press(Session.Find("PlayerInfo/Power/Icon"), false);
                s.Step();
                // GameObject.Find skips inactive objects, so a tip that is only hidden also reads
                // as null.
                Assert.Null(GameObject.Find("PlayerInfo/Power/RecoverDesc"));
            });
        }
    }
}
