/*
 * Tests the gift-key window opened from the main menu. A typed key is sent unchanged, and the
 * items from the reply show in the reward window. An empty key is refused on the client with no
 * call sent. A key refused by the script file's answer shows the server's text and no reward
 * window.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Tasks
{
    public class CDKeyTests
    {
        // a typed key is sent and the server's items show in the reward window
        [Fact]
        public void ATypedKeyBringsTheServersItems()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/CDKeyBtn");
                s.Step();
                // Typing into the input must be accepted.
                Assert.True(NGUIHost.Type(Session.Find("CDKeyWnd(Clone)/Input"), "GIFT2026"));
                s.Click("CDKeyWnd(Clone)/OkBtn");
                Assert.Equal("GIFT2026", s.Expect("CDKeyCollect").Value[0]);
                s.Pump(() => GameObject.Find("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num") != null);
                // The first reward item's Name label reads 5000 and its Num label reads 3.
                Assert.Equal("5000", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Name"));
                Assert.Equal("3", Session.Label("RewardWnd(Clone)/Grid/AwardItem(Clone)/Item/Num"));
            });
        }

        // an empty key is refused by the client; a refused key shows the server's text
        [Fact]
        public void AnEmptyKeyIsNotSentAndARefusedKeyShowsTheServersText()
        {
            // The script answers CDKeyCollect with a refusal carrying the text checked below; the
            // file is deleted after the run.
            string sScript = Session.AccountAnswering("CDKeyCollect", "ShowCDKeyAward false 兑换码无效 0 \"\"");
            MainThread.Run(() =>
            {
                using Session s = new Session(sScript);
                s.Click("MainLineMenu/CDKeyBtn");
                s.Step();
                // With the input left empty, OK shows the empty-key text, and the wait shows that
                // no CDKeyCollect was sent.
                s.Click("CDKeyWnd(Clone)/OkBtn");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("兑换码不能为空", Session.Label("WaveLabel(Clone)/Child"));
                s.Wait(0.5f);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "CDKeyCollect");
                // The old WaveLabel is destroyed so the next pump waits for the new message
                // instead of finding this one.
                Object.Destroy(GameObject.Find("WaveLabel(Clone)"));
                NGUIHost.Type(Session.Find("CDKeyWnd(Clone)/Input"), "BAD");
                s.Click("CDKeyWnd(Clone)/OkBtn");
                s.Expect("CDKeyCollect");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null);
                Assert.Equal("兑换码无效", Session.Label("WaveLabel(Clone)/Child"));
                // A refused key must not open the reward window.
                Assert.Null(GameObject.Find("RewardWnd(Clone)"));
            });
            File.Delete(sScript);
        }
    }
}
