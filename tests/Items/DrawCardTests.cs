/*
 * Tests the card draw window: a single draw with its winner card, ten draws with their reward
 * page, the recharge offer when diamonds run out, and the tips on a pressed reward icon.
 * OpenSalvage is shared by all three tests and must run first. It leaves the draw window open, its
 * GetRandomCard request consumed, and one frame stepped.
 */
using UnityEngine;
using Xunit;

namespace Tests.Items
{
    public class DrawCardTests
    {
        /// <summary>
        /// Prefix for paths inside the draw window.
        /// </summary>
        const string Wnd = "DrawCardWnd(Clone)/CardWnd/CardWndMgr/";

        static void OpenSalvage(Session s)
        {
            // The window is opened by tapping the object tagged ActivesFive. The assert message
            // reports a missing collider when the tap fails.
            Assert.True(UnityHost.Tap(GameObject.FindGameObjectWithTag("ActivesFive")), "ActivesFive has no collider");
            s.Pump(() => !UnityHost.InputBusy);
            s.Expect("GetRandomCard");
            s.Pump(() => GameObject.Find(Wnd + "HelpBtn") != null);
            s.Step();
        }

        [Fact]
        public void ASingleDrawRacesToItsWinnerAndTenDrawsShowAClosablePage()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenSalvage(s);
                // The starting state: a cost of 100, a cage count of 7, and a card slot item5.
                Assert.Equal("100", Session.Label(Wnd + "Consume/Label"));
                Assert.Equal("7", Session.Label(Wnd + "Cage/Count"));
                Assert.NotNull(GameObject.Find(Wnd + "Cards/item5"));

                // a single draw: the prompt, the ring, the race, the winner (card 2: 小体力药水 ×2)
                s.Click(Wnd + "HelpBtn");
                Assert.Equal("消耗:100钻石,抛救生圈", Session.Label("PromptBoxWnd(Clone)/Child/ContentLabel"));
                s.Click("PromptBoxWnd(Clone)/Child/OkBtn");
                // Confirming sends SaveCardInfo. The test then waits for the winner card and
                // checks that the second card's item and its count of 2 are shown.
                s.Expect("SaveCardInfo");
                s.Pump(() => GameObject.Find("ShowWinCard(Clone)/MainCenter/Name") != null);
                Assert.Equal("小体力药水", Session.Label("ShowWinCard(Clone)/MainCenter/Name"));
                Assert.Equal("2", Session.Label("ShowWinCard(Clone)/MainCenter/Count"));
                Assert.Null(GameObject.Find("WaitForStableConnWnd"));
                // After a 1.2-second wait, clicking BigBG must request a fresh draw with
                // GetRandomCard.
                s.Wait(1.2f);
                s.Click("ShowWinCard(Clone)/BigBG");
                s.Expect("GetRandomCard");

                // ten draws: their items on a page that OK closes
                s.Pump(() => Session.Find(Wnd + "TenTimesBtn").GetComponent<UIButton>().isEnabled);
                s.Click(Wnd + "TenTimesBtn");
                // Ten draws cost 900, less than ten single draws at 10 × 100 = 1000.
                Assert.Equal("消耗:900钻石", Session.Label("PromptBoxWnd(Clone)/Child/ContentLabel"));
                s.Click("PromptBoxWnd(Clone)/Child/OkBtn");
                s.Expect("SaveTenTimesDrawCard");
                s.Pump(() => GameObject.Find("DrawCardTenTimes(Clone)/OkBtn") != null);
                s.Step();
                // The ten-draw page holds four reward children; OK destroys it after a frame.
                Assert.Equal(4, Session.Find("DrawCardTenTimes(Clone)/Grid").transform.childCount);
                s.Click("DrawCardTenTimes(Clone)/OkBtn");
                s.Step();
                Assert.Null(GameObject.Find("DrawCardTenTimes(Clone)"));

                // Closing the draw window must return to the main menu.
                s.Click(Wnd + "CloseBtn");
                s.Step();
                Assert.Null(GameObject.Find("DrawCardWnd(Clone)"));
                Assert.NotNull(Session.Find("MainLineMenu/BagBtn"));
            });
        }

        [Fact]
        public void WithoutDiamondsADrawOffersTheRecharge()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenSalvage(s);
                // The server's failure line opens a confirm window. Its OK button leads to the
                // recharge window's grid.
                s.f_server.SendLine("DrawCardFailBox 没有足够的钻石");
                s.Pump(() => GameObject.Find("ConfirmWnd(Clone)/TipLabel") != null);
                s.Step();
                Assert.Equal("钻石不足时可以充值获得，是否前往充值？", Session.Label("ConfirmWnd(Clone)/TipLabel"));
                s.Click("ConfirmWnd(Clone)/OkBtn");
                s.Pump(() => GameObject.Find("RechargeWnd(Clone)/Grid") != null);
            });
        }

        // the reward icons (AwardItem with CommonBaseItem) show ItemTips while pressed
        [Fact]
        public void APressedRewardIconShowsItsTipsUntilReleased()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenSalvage(s);
                s.Click(Wnd + "TenTimesBtn");
                s.Click("PromptBoxWnd(Clone)/Child/OkBtn");
                s.Pump(() => GameObject.Find("DrawCardTenTimes(Clone)/Grid/AwardItem(Clone)/Item/Name") != null);
                Assert.Equal("小体力药水", Session.Label("DrawCardTenTimes(Clone)/Grid/AwardItem(Clone)/Item/Name"));
                GameObject goIcon = Session.Find("DrawCardTenTimes(Clone)/Grid/AwardItem(Clone)/Item/ItemParent/CommonBaseItem(Clone)/Icon");
                // Pressing the icon shows its item tip. Releasing it and stepping a frame destroys
                // the tip.
                Assert.True(NGUIHost.Press(goIcon, true));
                Assert.Equal("恢复20点体力", Session.Label("ItemTips(Clone)/Desc"));
                Assert.True(NGUIHost.Press(goIcon, false));
                s.Step();
                Assert.Null(GameObject.Find("ItemTips(Clone)"));
            });
        }
    }
}
