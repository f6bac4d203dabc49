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
            List<string> lstCalls = new List<string>();
            System.Action<string, string, object[]> handler = null;
            handler = (sClass, sMethod, args) =>
            {
                lstCalls.Add(sMethod + " " + string.Join(" ", args));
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
                lstBridge = RecordBridge();
                s.Click("Recharge/OpenBtn");
                s.Click("Recharge/Child/RechargeBtn");
                Assert.Equal("300", Session.Label("RechargeWnd(Clone)/TotalDiamond"));
                s.Click("RechargeWnd(Clone)/Grid/RechargeItem(Clone)");
                Assert.Equal(new object[] { 1, "钻石", "钻石", 1 }, s.Expect("CreatePaymentOrder").Value);
                s.Pump(() => lstBridge.Contains("Payment cp0001 1 diamond60"));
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
            MainThread.Run(BuyDiamondsOnTheSdk);
        }
    }
}
