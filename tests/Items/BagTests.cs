/*
 * Tests the bag window on a plain Session. One test lists counts, uses a potion, switches to the
 * caps tab and sells a typed quantity. The other test covers a refused use and the limits on the
 * sell-quantity input.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Items
{
    public class BagTests
    {
        /// <summary>
        /// Prefix shared by every bag path below.
        /// </summary>
        const string Bag = "BagWnd(Clone)/";

        [Fact]
        public void TheBagListsUsesAndSellsAChosenQuantity()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/BagBtn");
                Assert.Equal("5", Session.Label(Bag + "ScrollView/Grid/0/Count"));
                Assert.NotNull(GameObject.Find(Bag + "ScrollView/Grid/3"));
                s.Click(Bag + "ScrollView/Grid/0");
                Assert.Equal("小体力药水", Session.Label(Bag + "ItemShow/Name"));
                s.Click(Bag + "ItemShow/UseBtn");
                Assert.Equal("小体力药水", s.Expect("UsePhysicalItem").Value[0]);
                // Using one potion must lower its count from 5 to 4 once the reply arrives.
                s.Pump(() => Session.Label(Bag + "ItemShow/Num") == "4");

                // the tab of type 4: the caps; sell 2 of 3
                s.Click(Bag + "Menu/Tab2");
                s.Click(Bag + "ScrollView/Grid/0");
                Assert.Equal("布帽", Session.Label(Bag + "ItemShow/Name"));
                s.Click(Bag + "ItemShow/SellBtn");
                NGUIHost.Type(Session.Find(Bag + "Sell/Input"), "2");
                // The price follows the typed quantity: 2 caps give 20.
                Assert.Equal("20", Session.Label(Bag + "Sell/Price"));
                s.Click(Bag + "Sell/SellBtn");
                // SellItem carries the name and the quantity as an int, not as text.
                Assert.Equal(new object[] { "布帽", 2 }, s.Expect("SellItem").Value);
                // The stack of 3 minus the 2 sold leaves 1.
                s.Pump(() => Session.Label(Bag + "ScrollView/Grid/0/Count") == "1");
                s.Click(Bag + "ReturnBtn");
                Assert.NotNull(Session.Find("MainLineMenu/BagBtn"));
            });
        }

        [Fact]
        public void ARefusedUseShowsTheServersReasonAndASaleIsCappedAtTheStack()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/BagBtn");
                s.Click(Bag + "ScrollView/Grid/0");
                // A refused use shows the server's reason text, and the count stays at 5.
                s.f_server.SendLine("RetUsePhysicalItem false 体力已满");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("体力已满", Session.Label("WaveLabel(Clone)/Child"));
                Assert.Equal("5", Session.Label(Bag + "ItemShow/Num"));
                s.Click(Bag + "ItemShow/SellBtn");
                // Typing 99 is capped at the stack of 5. A non-numeric entry then falls back to 1.
                NGUIHost.Type(Session.Find(Bag + "Sell/Input"), "99");
                Assert.Equal("5", Session.Label(Bag + "Sell/Input/Label"));
                NGUIHost.Type(Session.Find(Bag + "Sell/Input"), "x");
                Assert.Equal("1", Session.Label(Bag + "Sell/Input/Label"));
            });
        }
    }
}
