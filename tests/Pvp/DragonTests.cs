using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Pvp
{
    public class DragonTests
    {
        // the games hall's level, named the dragon's field by the server: the player's card (the line-up
        // saved for the level) fights the dragon's four waves; each cleared wave is reported and its award shows
        [Fact]
        public void TheDragonsWavesAreFoughtToTheirAwardWindow()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                Fields.OpenActivityLevel(s, "ActivesOne", "NewGamingType3");
                // the line-up saved for the games hall's level; the server names the dragon's field
                Fields.Fight(s, "NewGamingType3", "FightThreeHeadsDragon");
                s.Pump(() => GameObject.Find("PlayerArms/A0/Self") != null);
                for (int uWave = 1; uWave <= 4; uWave++)
                {
                    // the card recruits until the wave's last soldier dies
                    for (int i = 0; i < 120 && !s.f_server.f_lstRecv.Exists(r => r.Key == "ThreeHeadsDragon"); i++)
                    {
                        if (GameObject.Find("PlayerArms/A0/Self") != null)
                        {
                            NGUIHost.Click(GameObject.Find("PlayerArms/A0/Self"));
                        }
                        s.Wait(1f);
                    }
                    Assert.Equal(uWave + "Wave", (string)s.Expect("ThreeHeadsDragon").Value[0]);
                    // the pause button (tag CloseGameBtn) takes no click until the award comes
                    Assert.False(NGUIHost.Click(Session.Find("UIRootBattle/CloseGameBtn")));
                    // the server's award for the wave (FightThreeHeadsDragonAwardCfg: its money and experience) and its items
                    s.f_server.SendLine("ThreeHeadsDragonDef " + uWave + " 木剑/ 2/");
                    s.Pump(() => GameObject.Find("ThreeHeadsDragonAward(Clone)/grid/AwardItem(Clone)") != null);
                    s.Wait(1f);
                    string[] arrShown = Session.Find("ThreeHeadsDragonAward(Clone)/grid").GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray();
                    Assert.Equal(new[] { 100 * uWave + "", 10 * uWave + "", "木剑", "2" }, arrShown.Where(t => t != "").ToArray());
                    if (uWave < 4)
                    {
                        s.Click("ThreeHeadsDragonAward(Clone)/btn_OK");
                    }
                }
                // after the last award the pause window leads back to the games hall's panel
                s.Click("UIRootBattle/CloseGameBtn");
                s.Click("PauseGame(Clone)/ExitGame");
                Assert.Equal("NewGamingType", (string)s.Expect("GetShowActivityBtn").Value[0]);
            });
        }
    }
}
