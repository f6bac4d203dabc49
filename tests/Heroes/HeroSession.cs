using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests.Heroes
{
    /// <summary>
    /// Helpers for the hero tests: the account's heroes as login sends them (the game keeps its
    /// player data in statics from one session to the next, and forgets it only on a forced
    /// logout, so each test starts by the same clearing), the window clones by path and labels.
    /// </summary>
    public static class HeroSession
    {
        // the player data that CSSceneMgr.LoadLoginSceneOnForcedLogout clears
        private static readonly string[] ms_arrPlayerData =
        {
            "GameLogic.InitData.CSBagItemData", "GameLogic.InitData.CSEquipEnchantData", "GameLogic.InitData.CSHeroData",
            "GameLogic.InitData.CSHeroProperyData", "GameLogic.InitData.CSHeroRuneData", "GameLogic.InitData.CSHeroSkillData",
            "GameLogic.InitData.CSHeroSkillProperty", "GameLogic.InitData.CSInitEquipMsgGuide", "GameLogic.InitData.CSInitHeroData",
        };

        public static Session Start(string sScript = null)
        {
            foreach (string sType in ms_arrPlayerData)
            {
                Type t = typeof(SCR_GameMain).Assembly.GetType(sType);
                Assert.True(t != null, sType);
                t.GetMethod("ClearData", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            }
            return new Session(sScript);
        }

        // the hero window of the list's owned hero
        public static void OpenHeroMain(Session s)
        {
            s.Click("MainLineMenu/HeroBtn");
            s.Click("HeroListSummonItem");
            s.Wait(0.5f);
        }

        // waits until the client has handled what the server sent before: RetEliteCount 0, then -1 (not told,
        // as FreshData leaves it; no hero test reads it), each read back; the answers to what the client asked
        // before come in between. (RetSkillPointNum is no sign: the main city and hero windows ask it too.)
        public static void Sync(Session s)
        {
            s.f_server.f_lstRecv.Clear();
            s.f_server.SendLine("RetEliteCount 0");
            s.Pump(() => GameLogic.Map.CSMapInfo.f_uEliteCount == 0);
            s.f_server.SendLine("RetEliteCount -1");
            s.Pump(() => GameLogic.Map.CSMapInfo.f_uEliteCount == -1);
        }

        // true when the client sent no RPC of that name in the frames waited
        public static bool NotSent(Session s, string sName, float fSeconds = 0.5f)
        {
            s.Wait(fSeconds);
            return !s.f_server.f_lstRecv.Exists(rpc => rpc.Key == sName);
        }

        public static string[] Args(KeyValuePair<string, object[]> rpc)
        {
            return Array.ConvertAll(rpc.Value, o => o.ToString());
        }
    }
}
