/*
 * Walks the three common windows from the top bar in one session: the confirm window, the tips
 * window and the waiting panel. Each window is closed, and pumped until gone, before the next one
 * opens, so later lookups by path cannot hit a leftover window.
 */
using UnityEngine;
using Xunit;

namespace Tests.MainCity
{
    public class CommonWindowTests
    {
        // the common windows as the top bar opens them: the confirm window (diamonds), the tips window (where gold
        // is earned) and the waiting panel while the server keeps a request unanswered
        [Fact]
        public void TheTopBarsCommonWindows()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("PlayerInfo/Diamond/BuyBtn");
                s.Step();
                // Only checks that some confirm text is shown, not its wording.
                Assert.NotEqual("", Session.Label("ConfirmWnd(Clone)/TipLabel"));
                s.Click("ConfirmWnd(Clone)/CancelBtn");
                s.Pump(() => GameObject.Find("ConfirmWnd(Clone)") == null);

                s.Click("PlayerInfo/Gold/BuyBtn");
                s.Pump(() => GameObject.Find("BuyTokenWnd(Clone)") != null);
                s.Step();
                s.Click("BuyTokenWnd(Clone)/GetBtn");
                s.Step();
                // The tips text must contain the gold-mine wording after the get button of
                // BuyTokenWnd is pressed.
                Assert.Contains("金矿", Session.Label("TipsWnd(Clone)/TipLabel"));
                s.Click("TipsWnd(Clone)/OkBtn");
                s.Pump(() => GameObject.Find("TipsWnd(Clone)") == null);
                s.Click("BuyTokenWnd(Clone)/CancelBtn");
                s.Pump(() => GameObject.Find("BuyTokenWnd(Clone)") == null);

                // Unanswer stops s.f_server from replying to PrepareBuyPower, so after 1.5 s the
                // waiting panel shows; the manual RetPrepareBuyPower line then clears it and
                // brings up BuyTokenWnd, which the last line looks up.
                s.f_server.Unanswer("PrepareBuyPower");
                s.Click("PlayerInfo/Power/BuyBtn");
                s.Expect("PrepareBuyPower");
                s.Wait(1.5f);
                Assert.Equal("网络连接中，请稍候", Session.Label("WaitForStableConnWnd/Label"));
                s.f_server.SendLine("RetPrepareBuyPower 0 10");
                s.Pump(() => GameObject.Find("WaitForStableConnWnd") == null);
                Session.Find("BuyTokenWnd(Clone)");
            });
        }
    }
}
