using System.Linq;
using GameLogic.Config;
using GameLogic.Gm;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class GmTests
    {
        static bool Drawn(string sKind, string sText)
        {
            return UnityHost.GuiDrawn.Any(kv => kv.Key == sKind && kv.Value == sText);
        }

        // RetBIsOpenGM, a key held 5 s, the debug button GM, the GM tools' GM: the GM window
        static void OpenGmWindow(Session s)
        {
            s.f_server.SendLine("RetBIsOpenGM");
            s.Pump(() => CSGacConfig.f_Inst.f_bIsOpenGM);
            UnityHost.HoldKey(5);
            s.Wait(5.5f);
            UnityHost.PressButton("GM");
            s.Step();
            UnityHost.PressButton("GM#2");
            s.Step();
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
                    Assert.Equal(0, s.Expect("GM_AddPlayerExp").Value[0]);
                    s.f_server.SendLine("RetGMMsg 经验已增加");
                    s.Pump(() => Drawn("Button", "经验已增加"));
                }
                finally
                {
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
                    s.f_server.f_lstRecv.Clear();
                    foreach (string sTool in new[] { "增加物品", "增加英雄" })
                    {
                        UnityHost.PressButton(sTool);
                        s.Step();
                        UnityHost.PressButton("确定");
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

        // the battle-info window (RetBIsOpenDebugMsg: fight messages) opens beside the GM button and logs after 开启
        [Fact]
        public void TheBattleInfoWindowOpensAndLogsOnceStarted()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                try
                {
                    s.f_server.SendLine("RetBIsOpenDebugMsg");
                    s.Pump(() => CSGacConfig.f_Inst.f_bIsOpenFightMsg);
                    OpenGmWindow(s);
                    UnityHost.PressButton("关闭");
                    s.Step();
                    UnityHost.PressButton("战斗信息");
                    s.Step();
                    s.Step();
                    Assert.True(Drawn("Window", "战斗信息 工具"));
                    SCR_GMTools.SetBattleEvent("弓箭手", "原型兵", 10, 90);
                    UnityHost.PressButton("开启");
                    s.Step();
                    SCR_GMTools.SetBattleEvent("弓箭手", "原型兵", 10, 80);
                    s.Step();
                    Assert.True(UnityHost.GuiDrawn.Any(kv => kv.Key == "TextArea" && kv.Value == "1:   原型兵遭到弓箭手攻击，所受伤害为10，当前血量为80\r\n"));
                    UnityHost.PressButton("清屏");
                    s.Step();
                }
                finally
                {
                    DebugSwitches.Off();
                }
            });
        }

        // in the level select the chapter and item tools send their RPCs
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
                    Assert.Equal(new object[] { 0, -1 }, s.Expect("GM_SetChapter").Value);
                    UnityHost.PressButton("增加物品");
                    s.Step();
                    UnityHost.PressButton("确定");
                    Assert.Equal(new object[] { "0", 1 }, s.Expect("GM_AddItem").Value);
                }
                finally
                {
                    DebugSwitches.Off();
                }
            });
        }
    }
}
