using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class CounsellorTests
    {
        [Fact]
        public void TheCounsellorsChallengeLeadsToThePvcBattle()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Click("MainLineMenu/CounsellorBtn");
                s.Expect("GetCounsellorFightTimes");
                s.f_server.SendLine("GetCounsellorFightTimes 3");
                s.Pump(() => GameObject.Find("ShowCounsellor(Clone)/CloseBtn") != null);
                s.Wait(0.5f);
                s.Click("ShowCounsellor(Clone)/CloseBtn");
                s.Wait(0.5f);
                s.Click("MainLineMenu/CounsellorBtn");
                s.Pump(() => GameObject.Find("ShowCounsellor(Clone)/FightBtn") != null
                    && GameObject.Find("ShowCounsellor(Clone)/FightBtn").GetComponent<BoxCollider>().enabled);
                s.Click("ShowCounsellor(Clone)/FightBtn");
                Fields.Fight(s, "pvc");
            });
        }
    }
}
