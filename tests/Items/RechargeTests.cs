/*
 * Tests the recharge entry points: an SDK diamond purchase, the VIP window, the growth fund and
 * the time-limited gift. The SDK test sets AndroidJavaObject.CallHandler so that each bridge call
 * is logged as its method and arguments and still made. It clears the handler in finally, so no
 * later test runs with it set.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Items
{
    public class RechargeTests
    {
        // records the game's calls into the Android bridge, which the stand-in answers
        static List<string> RecordBridge()
        {
            // Each entry is the method name followed by the arguments joined with spaces.
            List<string> lstCalls = new List<string>();
            System.Action<string, string, object[]> handler = null;
            handler = (sClass, sMethod, args) =>
            {
                lstCalls.Add(sMethod + " " + string.Join(" ", args));
                // The handler clears itself around the real call, so that call is not logged again
                // and does not re-enter the handler. It then puts itself back for the next call.
                AndroidJavaObject.CallHandler = null;
                new AndroidJavaObject(sClass).Call(sMethod, args);
                AndroidJavaObject.CallHandler = handler;
            };
            AndroidJavaObject.CallHandler = handler;
            return lstCalls;
        }

        static void BuyDiamondsOnTheSdk()
        {
            List<string> lstBridge = null;
            try
            {
                using SdkSession s = new SdkSession();
                // Recording starts after the session is built, so only calls from the recharge
                // clicks onward are listed.
                lstBridge = RecordBridge();
                s.Click("Recharge/OpenBtn");
                s.Click("Recharge/Child/RechargeBtn");
                Assert.Equal("300", Session.Label("RechargeWnd(Clone)/TotalDiamond"));
                s.Click("RechargeWnd(Clone)/Grid/RechargeItem(Clone)");
                // The order request carries these four values, in this order.
                Assert.Equal(new object[] { 1, "钻石", "钻石", 1 }, s.Expect("CreatePaymentOrder").Value);
                // The test waits until the bridge has been asked for the payment with these
                // fields.
                s.Pump(() => lstBridge.Contains("Payment cp0001 1 diamond60"));
                // Thirty frames give any grant time to appear. Diamonds must still read 300, no
                // reward window may exist, and no request with Recharge in its key may have been
                // sent apart from the order.
                for (int i = 0; i < 30; i++)
                {
                    s.Step();
                }
                Assert.Equal("300", Session.Label("PlayerInfo/Diamond/Label"));
                Assert.Null(GameObject.Find("RewardWnd(Clone)"));
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key != "CreatePaymentOrder" && rpc.Key.Contains("Recharge"));
            }
            finally
            {
                AndroidJavaObject.CallHandler = null;
            }
        }

        [Fact]
        public void ARechargeOrderReachesTheBridgeWhichAnswersUnpaidAndNothingIsGranted()
        {
            // The helper is passed as a method group, so its try/finally runs on the main thread.
            MainThread.Run(BuyDiamondsOnTheSdk);
        }

        [Fact]
        public void TheVipWindowShowsLevelZerosPrivilegesAndARiseShowsTheVipUpWindow()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("PlayerInfo/VIP");
                Assert.Equal("VIP0特权", Session.Label("VIPWnd(Clone)/VIPLevel"));
                Assert.Equal("1.每日可购买体力1次", Session.Label("VIPWnd(Clone)/ScrollView/Grid/VIPDescItem(Clone)"));
                s.Click("VIPWnd(Clone)/NextBtn");
                Assert.Equal("1.每日可购买体力2次", Session.Label("VIPWnd(Clone)/ScrollView/Grid/VIPDescItem(Clone)"));
                s.Click("VIPWnd(Clone)/CloseBtn");
                // The pushed level line must raise VIP from 0 to 1 and open the upgrade window.
                // The half-second wait comes before its labels are read.
                s.f_server.SendLine("RetPlayerLevel 5 30 1");
                s.Pump(() => GameObject.Find("VIPUpgradeWnd(Clone)") != null);
                s.Wait(0.5f);
                Assert.Equal("0", Session.Label("VIPUpgradeWnd(Clone)/Center/OldLevel"));
                Assert.Equal("1", Session.Label("VIPUpgradeWnd(Clone)/Center/NewLevel"));
            });
        }

        [Fact]
        public void TheGrowthFundIsBoughtThenALevelIsClaimedIntoTheRewardWindow()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("Recharge/OpenBtn");
                s.Click("Recharge/Child/FundBtn");
                const string Item = "GrowupFundWnd(Clone)/Grid/GrowupFundItem(Clone)/";
                Assert.Equal("1级领取", Session.Label(Item + "NeedLevel"));
                s.Click("GrowupFundWnd(Clone)/BuyBtn");
                s.Expect("BuyGrowupFund");
                // The receive button is enabled only after the purchase reply, so the test waits
                // for that.
                s.Pump(() => Session.Find(Item + "ReceiveBtn").GetComponent<UIButton>().isEnabled);
                s.Click(Item + "ReceiveBtn");
                // The claim sends the level, 1, as an int.
                Assert.Equal(1, s.Expect("ReceiveGrowupFund").Value[0]);
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Name") != null);
                Assert.Equal("1", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Name"));
            });
        }

        [Fact]
        public void WithoutTheDiamondsTheFundCannotBeBought()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                // Diamonds are lowered to 100 first. The buy click must then report that it was
                // not handled.
                s.f_server.SendLine("RetAddIntegral 2 100");
                s.Pump(() => Session.Label("PlayerInfo/Diamond/Label") == "100");
                s.Click("Recharge/OpenBtn");
                s.Click("Recharge/Child/FundBtn");
                Assert.False(NGUIHost.Click(Session.Find("GrowupFundWnd(Clone)/BuyBtn")));
            });
        }

        [Fact]
        public void TheTimeLimitedGiftListsItsRewardsAndOrdersItsPriceInFen()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("Recharge/OpenBtn");
                s.Click("Recharge/Child/GiftBtn");
                Assert.Equal("新手礼包", Session.Label("TimelimitGiftWnd(Clone)/Title"));
                // The shown price ￥6 is ordered as 600, since 6 × 100 = 600 fen.
                Assert.Equal("￥6", Session.Label("TimelimitGiftWnd(Clone)/NowPrice"));
                Assert.Equal("小体力药水", Session.Label("TimelimitGiftWnd(Clone)/ScrollView/Grid/TimelimitItem(Clone)/Name"));
                s.Click("TimelimitGiftWnd(Clone)/RechargeBtn");
                Assert.Equal(new object[] { 600, "礼包", "新手礼包", 1 }, s.Expect("CreatePaymentOrder").Value);
            });
        }
    }
}
