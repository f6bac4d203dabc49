/*
 * Drives the GM and debug tools of a logged-in Session and checks what the client sends and draws.
 * OpenGmWindow turns GM on with a server line, holds a key for five seconds, then presses the
 * debug button's GM and the GM tools' GM. Each test then presses IMGUI buttons by label through
 * UnityHost and reads the RPCs with Expect or the drawn GUI with Drawn. Each test calls
 * DebugSwitches.Off in a finally block, so the process-wide switches are off for the next start.
 * HpOf reads battle state by reflection to check the battle-info window's hit points against the
 * live sufferers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameLogic.Config;
using GameLogic.Gm;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class GmTests
    {
        /// <summary>
        /// True when any element in UnityHost.GuiDrawn has both this kind and exactly this text,
        /// e.g. ("Window", "GM 工具").
        /// </summary>
        static bool Drawn(string sKind, string sText)
        {
            return UnityHost.GuiDrawn.Any(kv => kv.Key == sKind && kv.Value == sText);
        }

        // RetBIsOpenGM, a key held 5 s, the debug button GM, the GM tools' GM: the GM window
        static void OpenGmWindow(Session s)
        {
            s.f_server.SendLine("RetBIsOpenGM");
            // The key hold only counts once the client has applied RetBIsOpenGM, so pump until the
            // flag is set.
            s.Pump(() => CSGacConfig.f_Inst.f_bIsOpenGM);
            UnityHost.HoldKey(5);
            // 5.5 s is 165 frames at 30 per second, a margin past the 5 s hold.
            s.Wait(5.5f);
            UnityHost.PressButton("GM");
            s.Step();
            UnityHost.PressButton("GM#2");
            s.Step();
            // One more frame, so the window is drawn and recorded before Drawn checks it.
            s.Step();
            Assert.True(Drawn("Window", "GM 工具"));
        }

        [Fact]
        public void TheGmWindowSendsPlayerExpAndShowsTheServersAnswer()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                try
                {
                    OpenGmWindow(s);
                    UnityHost.PressButton("加玩家经验");
                    s.Step();
                    UnityHost.PressButton("确定");
                    // Expect drops earlier RPCs up to the first GM_AddPlayerExp; its first
                    // argument is 0.
                    Assert.Equal(0, s.Expect("GM_AddPlayerExp").Value[0]);
                    s.f_server.SendLine("RetGMMsg 经验已增加");
                    s.Pump(() => Drawn("Button", "经验已增加"));
                }
                finally
                {
                    // In finally, so a failed assertion still turns the switches off.
                    DebugSwitches.Off();
                }
            });
        }

        // the scene guard: items are not added in the main city; a hero not in SoldierCfg is refused
        [Fact]
        public void InTheMainCityItemsAndUnknownHeroesSendNothing()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                try
                {
                    OpenGmWindow(s);
                    // Cleared so that RPCs sent before the tools are pressed can't match the
                    // assertion below.
                    s.f_server.f_lstRecv.Clear();
                    foreach (string sTool in new[] { "增加物品", "增加英雄" })
                    {
                        UnityHost.PressButton(sTool);
                        s.Step();
                        UnityHost.PressButton("确定");
                        // 0.2 s is 6 frames, time enough for an RPC to go out if the guard let it.
                        s.Wait(0.2f);
                    }
                    Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "GM_AddItem" || rpc.Key == "GM_AddHero");
                }
                finally
                {
                    DebugSwitches.Off();
                }
            });
        }

        // the hit points now of the battle's sufferers (both teams' members and forts) named sName
        static IEnumerable<string> HpOf(string sName)
        {
            // The battle types are reached by name through reflection.
            System.Type mgr = typeof(SCR_GameMain).Assembly.GetType("GameLogic.Scene.BattleScene.CSBattleMgr");
            object battle = mgr.GetProperty("f_instance").GetValue(null);
            foreach (string sTeam in new[] { "f_playerTeam", "f_enemyTeam" })
            {
                object team = mgr.GetProperty(sTeam).GetValue(battle);
                // The fort comes first, then the members of the four lists; null entries are
                // dropped by the filter below.
                List<object> lstSufferer = new List<object> { team.GetType().GetProperty("f_fort").GetValue(team) };
                foreach (string sList in new[] { "f_lstFloorMembers", "f_lstSkyMembers", "f_lstGatherMembers", "f_lstUnderMembers" })
                {
                    lstSufferer.AddRange(((System.Collections.IEnumerable)team.GetType().GetProperty(sList).GetValue(team)).Cast<object>());
                }
                // Matched by model name, so several sufferers sharing it each yield a value.
                foreach (object sufferer in lstSufferer.Where(o => o != null && (string)o.GetType().GetMethod("GetModelName").Invoke(o, null) == sName))
                {
                    System.Type tSufferer = mgr.Assembly.GetType("GameLogic.Fight.Sufferer.CSBaseSufferer");
                    // DeclaredOnly takes the f_Property declared on CSBaseSufferer itself, not one
                    // a subclass declares with the same name.
                    object property = tSufferer.GetProperty("f_Property", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).GetValue(sufferer);
                    // Formatted as text so it compares with the number the window shows.
                    yield return string.Format("{0}", mgr.Assembly.GetType("GameLogic.Fight.Sufferer.CSBaseSuffererProperty").GetField("m_fCurHP").GetValue(property));
                }
            }
        }

        // the battle-info window (RetBIsOpenDebugMsg: fight messages) in a battle from the start: after 开启 it
        // lists the battle's hits, the newest first, with the hit points the sufferer has now
        [Fact]
        public void TheBattleInfoWindowListsTheHitsOfTheBattle()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                try
                {
                    s.f_server.SendLine("RetBIsOpenDebugMsg");
                    s.Pump(() => CSGacConfig.f_Inst.f_bIsOpenFightMsg);
                    // the window is opened in the main city (the debug tool is the first scene's: it stays open)
                    OpenGmWindow(s);
                    UnityHost.PressButton("关闭");
                    s.Step();
                    UnityHost.PressButton("战斗信息");
                    s.Step();
                    s.Step();
                    Assert.True(Drawn("Window", "战斗信息 工具"), string.Join("; ", UnityHost.GuiDrawn));
                    Battle.LevelSelectTests.EnterBattle(s);
                    Assert.True(Drawn("Window", "战斗信息 工具"));
                    UnityHost.PressButton("开启");
                    // soldiers recruited until the fighting has begun and the newest hit left its sufferer alive
                    System.Text.RegularExpressions.Match hit = null;
                    // At most 1200 frames (40 s); it goes on while there is no match or the
                    // matched hit's current HP (group 4) is "0".
                    for (int i = 0; i < 1200 && (hit == null || !hit.Success || hit.Groups[4].Value == "0"); i++)
                    {
                        // Every 30th frame, once a second, a soldier is recruited while the button
                        // exists.
                        if (i % 30 == 0 && GameObject.Find("PlayerArms/A0/Self") != null)
                        {
                            NGUIHost.Click(GameObject.Find("PlayerArms/A0/Self"));
                        }
                        s.Step();
                        // The last TextArea drawn, or "" when none was drawn.
                        string sText = UnityHost.GuiDrawn.LastOrDefault(kv => kv.Key == "TextArea").Value ?? "";
                        // Anchored at "1:", the first and newest hit; groups are sufferer,
                        // attacker, damage and current HP.
                        hit = System.Text.RegularExpressions.Regex.Match(sText, "^1:   (.+)遭到(.+)攻击，所受伤害为(.+)，当前血量为(.+)\r\n");
                    }
                    Assert.True(hit.Success);
                    // The HP shown must equal the current HP of some sufferer of that name, and
                    // the attacker must exist too.
                    Assert.Contains(hit.Groups[4].Value, HpOf(hit.Groups[1].Value));
                    Assert.NotEmpty(HpOf(hit.Groups[2].Value));
                }
                finally
                {
                    DebugSwitches.Off();
                }
            });
        }

        // in the level select the chapter and item tools send their RPCs (the item and count typed into the field)
        [Fact]
        public void InTheLevelSelectTheChapterAndItemToolsSend()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                try
                {
                    s.Click("MainLineMenu/MainlineBtn");
                    s.Pump(() => SCR_InitGame.LoadedLevelName == "selectLevelScene" && GameObject.Find("selectLevel") != null);
                    OpenGmWindow(s);
                    UnityHost.PressButton("通关章节");
                    s.Step();
                    UnityHost.PressButton("确定");
                    // The chapter tool's defaults send 0 and -1.
                    Assert.Equal(new object[] { 0, -1 }, s.Expect("GM_SetChapter").Value);
                    UnityHost.PressButton("增加物品");
                    s.Step();
                    // typed over the text field's 0: an item and its count
                    UnityHost.TypeGui("0", "小饲料,5");
                    s.Step();
                    Assert.Contains(new KeyValuePair<string, string>("TextField", "小饲料,5"), UnityHost.GuiDrawn);
                    UnityHost.PressButton("确定");
                    Assert.Equal(new object[] { "小饲料", 5 }, s.Expect("GM_AddItem").Value);
                }
                finally
                {
                    DebugSwitches.Off();
                }
            });
        }
    }
}
