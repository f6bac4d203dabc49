using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
    /// <summary>
    /// Level select and the PVE battle from the main city, through the real scenes and views, with the
    /// FakeServer playing account.txt (passed: 普通1_1; entering: 普通1_2; chapter 1 runs to its boss level 普通1_5).
    /// </summary>
    public class LevelSelectTests
    {
        const string Field = "SelectLevel/Normal/Field/";

        // main city → level select (GetFinishLevel → ReturnFinishLevel) → chapter 1
        static void OpenLevelSelect(Session s)
        {
            s.Click("MainLineMenu/MainlineBtn");
            Assert.Equal("Init", s.Expect("GetFinishLevel").Value[0]);
            // the answer comes in over the network: frames go on until it has been read; the entry shows the
            // chapter list, whose chapter 1 opens its levels
            OpenChapter(s, 1);
            s.Pump(() => GameObject.Find(Field + "Scroll/Grid/1_1") != null);
            s.Step();
        }

        // the chapter list (once ReturnFinishLevel is in) → chapter uChapter's levels
        static void OpenChapter(Session s, int uChapter)
        {
            s.Pump(() => GameObject.Find("SelectLevel/Normal/Chapter/Panel/Grid/" + uChapter) != null);
            s.Wait(0.2f);
            s.Click("SelectLevel/Normal/Chapter/Panel/Grid/" + uChapter);
        }

        // level 1_2 → line-up with the hero → EnterLevelScene → the battle scene after its start sequence
        internal static void EnterBattle(Session s)
        {
            OpenLevelSelect(s);
            s.Click(Field + "Scroll/Grid/1_2/Child/FieldBtn");
            s.Click(Field + "Fight");
            EnterFromLineUp(s, "普通1_2");
        }

        static void EnterFromLineUp(Session s, string sField)
        {
            s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
            s.Click("SelectHero(Clone)/FightBtn");
            Assert.Equal(new object[] { sField, "原型兵", false }, s.Expect("EnterLevelScene").Value);
            s.Pump(() => Application.loadedLevelName == "battleScene" && GameObject.Find("UIRootBattle/Timer") != null);
            s.Pump(() => GameObject.Find("UIRootBattle/CloseGameBtn") != null);
        }

        // account.txt for a player who has passed 普通1_1 to 普通1_4, has not seen the boss display of
        // 普通1_5 and is let into 普通1_5 (its award and chapter award named after it)
        static string LastLevelOfChapter1()
        {
            string sFile = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(sFile, System.IO.File.ReadAllLines(Session.ms_sAccount)
                .Where(l => l != "on LoginGame: ReturnFirstFinish Boss展示普通1_5")
                .Select(l => l.StartsWith("on GetFinishLevel:") ? "on GetFinishLevel: ReturnFinishLevel 1,2,3,4 Init"
                    : l.StartsWith("on EnterLevelScene:") || l.StartsWith("on FbWinAward:") || l.StartsWith("on ChapterAward:") ? l.Replace("普通1_2", "普通1_5") : l));
            return sFile;
        }

        static bool CSBattleOver()
        {
            return (bool)typeof(SCR_GameMain).Assembly.GetType("GameLogic.Scene.BattleScene.CSBattleMgr").GetProperty("f_bGameOver").GetValue(
                typeof(SCR_GameMain).Assembly.GetType("GameLogic.Scene.BattleScene.CSBattleMgr").GetProperty("f_instance").GetValue(null));
        }

        // game seconds pass (recruiting with the player's card for a win) until the result window shows
        internal static void FightToTheEnd(Session s, string sResult)
        {
            for (int i = 0; i < 400 && !CSBattleOver(); i++)
            {
                GameObject card = GameObject.Find("PlayerArms/A0/Self");
                if (card != null && sResult == "GameOverWin")
                {
                    NGUIHost.Click(card);
                }
                s.Wait(1f);
            }
            // the award's answer comes in over the network
            for (int k = 0; k < 4000 && GameObject.Find(sResult) == null; k++)
            {
                s.Step();
                System.Threading.Thread.Sleep(5);
            }
            Session.Find(sResult);
            s.Step();
        }

        [Fact]
        public void LevelSelectMarksThePassedLevelsPagesChaptersAndALockedLevelRefuses()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenLevelSelect(s);
                Assert.True(Session.Find(Field + "Scroll/Grid/1_1/Child/Complete").activeSelf);
                Assert.Equal("第二关", Session.Label(Field + "Scroll/Grid/1_2/Child/FieldBtn/Desc"));
                s.Click(Field + "Scroll/Grid/1_2/Child/FieldBtn");
                Assert.Equal("第二关", Session.Label(Field + "LevelName"));

                // nothing passed: 1_2 is locked and says which level comes first
                // (the level select entered from the main city shows the chapter list on each ReturnFinishLevel)
                s.f_server.SendLine("ReturnFinishLevel \"\" Init");
                OpenChapter(s, 1);
                s.Pump(() => GameObject.Find(Field + "Scroll/Grid/1_2/Child/Complete") == null);
                s.Step();
                s.Click(Field + "Scroll/Grid/1_2/Child/FieldBtn");
                Assert.Equal("要先获得 第一关 赛胜利！", Session.Label("WaveLabel(Clone)/Child"));

                // chapter 1 passed: chapter 2 shows, the previous page goes back to chapter 1
                s.f_server.SendLine("ReturnFinishLevel 1,2,3,4,5 Init");
                OpenChapter(s, 2);
                s.Pump(() => Session.Label(Field + "ChapterName") == "第二章");
                Assert.NotNull(GameObject.Find(Field + "Scroll/Grid/2_1"));
                s.Step();
                s.Click(Field + "PreChap");
                Assert.Equal("第一章", Session.Label(Field + "ChapterName"));
                Assert.NotNull(GameObject.Find(Field + "Scroll/Grid/1_2"));
            });
        }

        [Fact]
        public void EliteChaptersShowTheirLevelAFightWithoutCountsAsksToBuyOneAndWithCountsGoesToTheLineUp()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenLevelSelect(s);
                s.Click("ShiftBtn/EliteBtn");
                Assert.Equal("精英第一关", Session.Label("SelectLevel/Elite/Field/Scroll/Grid/1_1/Child/FieldBtn/Desc"));
                s.Click("SelectLevel/Elite/Field/Scroll/Grid/1_1/Child/FieldBtn");
                s.Click("SelectLevel/Elite/Field/Fight");
                s.Expect("PrepareBuyEliteCount");
                // with three fights a day the fight goes on to the line-up
                s.f_server.SendLine("RetEliteCount 3");
                s.Pump(() => GameLogic.Map.CSMapInfo.f_uEliteCount == 3);
                s.Pump(() =>
                {
                    NGUIHost.Click(Session.Find("SelectLevel/Elite/Field/Fight"));
                    s.Wait(0.2f);
                    return GameObject.Find("SelectHero(Clone)/FightBtn") != null;
                });
            });
        }

        [Fact]
        public void AThreeStarLevelSweepsShowsItsAwardAndRefusesWithoutStamina()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("SetAccountLevelStar 1,3*");
                s.f_server.SendLine("InitUserOwnItem 解锁扫荡1 解锁扫荡");
                OpenLevelSelect(s);
                s.Click(Field + "Scroll/Grid/1_1/Child/FieldBtn");
                Assert.Equal("6", Session.Label(Field + "Fight/Sweep/Physical"));
                s.Click(Field + "Fight");
                Assert.Equal(new object[] { "普通1_1", "扫荡", 0 }, s.Expect("FbWinAward").Value);
                s.f_server.SendLine("ReturnFbAwardBegin 普通1_1");
                s.f_server.SendLine("ReturnFbAward 1 木剑 1");
                s.f_server.SendLine("ReturnFbAwardEnd true 普通1_1 扫荡");
                s.Pump(() => GameObject.Find("SweepPanel(Clone)/Items/AwardItem(Clone)") != null);
                s.Wait(1f);
                // Continue sweeps again (once the server has told the elite count, which it checks for
                // every level): the same request, its award in a new window
                s.f_server.SendLine("RetEliteCount 3");
                s.Pump(() => GameLogic.Map.CSMapInfo.f_uEliteCount == 3);
                s.Click("SweepPanel(Clone)/Continue");
                Assert.Equal(new object[] { "普通1_1", "扫荡", 0 }, s.Expect("FbWinAward").Value);
                s.f_server.SendLine("ReturnFbAwardBegin 普通1_1");
                s.f_server.SendLine("ReturnFbAward 1 木剑 1");
                s.f_server.SendLine("ReturnFbAwardEnd true 普通1_1 扫荡");
                s.Pump(() => GameObject.Find("SweepPanel(Clone)/Items/AwardItem(Clone)") != null);
                Assert.True(Session.Find("SweepPanel(Clone)/Continue").GetComponent<UIButton>().isEnabled);
                s.Wait(1f);
                s.Click("SweepPanel(Clone)/Ok");
                s.Pump(() => GameObject.Find("SweepPanel(Clone)") == null);
                // no stamina left: the sweep is refused
                s.f_server.SendLine("RetAddIntegral 3 0");
                s.Pump(() => GameLogic.InitData.CSInitIntegral.f_uPhysical == 0);
                s.f_server.f_lstRecv.Clear();
                s.Click(Field + "Fight");
                s.Wait(0.5f);
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "FbWinAward");
                Assert.NotNull(GameObject.Find("TipsLabel(Clone)"));
            });
        }

        [Fact]
        public void LineUpRefusesWithNoHeroAndShowsTheServersRefusal()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                OpenLevelSelect(s);
                s.Click(Field + "Scroll/Grid/1_2/Child/FieldBtn");
                s.Click(Field + "Fight");
                Assert.Equal("6", Session.Label("SelectHero(Clone)/FightBtn/Magic"));
                s.Click("SelectHero(Clone)/FightBtn");
                Assert.NotNull(GameObject.Find("TipsWnd(Clone)"));
                Assert.DoesNotContain(s.f_server.f_lstRecv, rpc => rpc.Key == "EnterLevelScene");
                s.f_server.SendLine("ReturnLevelSceneFailed 体力不足");
                s.Pump(() => GameObject.Find("WaveLabel(Clone)/Child") != null && Session.Label("WaveLabel(Clone)/Child") == "体力不足");
                Assert.Equal("体力不足", Session.Label("WaveLabel(Clone)/Child"));
            });
        }

        [Fact]
        public void PauseStopsTheBattleResumeGoesOnAndExitReturnsToLevelSelect()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                EnterBattle(s);
                s.Click("UIRootBattle/CloseGameBtn");
                Assert.Equal(0f, Time.timeScale);
                s.Click("PauseGame(Clone)/LoadGame");
                Assert.Equal(1f, Time.timeScale);
                s.Click("UIRootBattle/CloseGameBtn");
                s.Click("PauseGame(Clone)/ExitGame");
                s.Expect("GetFinishLevel");
                s.Pump(() => GameObject.Find("selectLevel/selectLevelScene") != null);
            });
        }

        [Fact]
        public void TheBattleStartsRecruitsAndAWinAsksForItsAwardShowsStarsItemsAndDamageAndReturns()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session(LastLevelOfChapter1());
                OpenLevelSelect(s);
                // 普通1_5, the chapter's boss level: the boss display comes before the line-up (seen once)
                s.Click(Field + "Scroll/Grid/1_5/Child/FieldBtn");
                s.Click(Field + "Fight");
                Assert.Equal("Boss展示普通1_5", s.Expect("SaveFirstFinish").Value[0]);
                s.Wait(2f);
                Assert.Equal("巨龙", Session.Label("BossDisplay(Clone)/Name"));
                s.Click("BossDisplay(Clone)/Background");
                EnterFromLineUp(s, "普通1_5");
                // the start sequence: camera, task goal, the fort bars, the cards; the timer runs
                Assert.Equal("MainCamera", Session.Find("MainCamera").tag);
                Assert.Equal("150秒内胜利", Session.Label("UIRootBattle/TaskGoal(Clone)/Name"));
                Assert.True(Session.Find("MonsterHpSlider(Clone)").GetComponent<UISlider>().value > 0f);
                string sTime = Session.Label("UIRootBattle/Timer");
                // a card recruits soldiers (the population grows)
                string sPop = Session.Label("Population/Player");
                for (int i = 0; i < 30 && Session.Label("Population/Player") == sPop; i++)
                {
                    s.Click("PlayerArms/A0/Self");
                    s.Wait(1f);
                }
                Assert.NotEqual(sPop, Session.Label("Population/Player"));
                Assert.NotEqual(sTime, Session.Label("UIRootBattle/Timer"));
                // auto fight is not owned yet: the disabled button says why
                s.Click("AutoFight/Disabled");
                Assert.Equal("通关更多关卡并拥有自动战斗后才能使用", Session.Label("WaveLabel(Clone)/Child"));
                // the enemy soldiers killed charge battery II (its first meter fills); its button, pressed, shows the charge
                for (int i = 0; i < 90 && Session.Find("UIRootBattle/BatteryII/Meter1").GetComponent<UISprite>().fillAmount == 0f; i++)
                {
                    s.Click("PlayerArms/A0/Self");
                    s.Wait(1f);
                }
                NGUIHost.Press(Session.Find("UIRootBattle/BatteryII/ShowTip"), true);
                Assert.StartsWith("杀敌充电，充满后向上拖动卡牌放兵 进度 ", Session.Label("UIRootBattle/BatteryII/Tip"));
                Assert.NotEqual("杀敌充电，充满后向上拖动卡牌放兵 进度 0 / 100", Session.Label("UIRootBattle/BatteryII/Tip"));
                NGUIHost.Press(Session.Find("UIRootBattle/BatteryII/ShowTip"), false);
                FightToTheEnd(s, "GameOverWin");
                Assert.Equal(new object[] { "普通1_5", "", 1 }, s.Expect("FbWinAward").Value);
                s.Expect("ChapterAward");
                s.Expect("FbWinHeroAward");
                object uStars = s.Expect("SaveCurLevelStar").Value[0];
                s.Click("GameOverWin/AniWin");
                s.Wait(2f);
                Assert.NotNull(GameObject.Find("GameOverWin/Award/Items/AwardItem(Clone)"));
                Assert.NotNull(GameObject.Find("GameOverWin/DamageBgGrid/DamageStatistic(Clone)"));
                Assert.NotNull(GameObject.Find("GameOverWin/StarWin/StarWin(Clone)"));
                // the stars shown (win, time, wall) are the stars saved
                Assert.Equal(uStars, new[] { "StarWin", "StarTime", "StarHp" }.Count(n => GameObject.Find("GameOverWin/" + n + "/StarWin(Clone)") != null));
                s.Click("GameOverWin/GameOverBtn");
                s.Expect("GetFinishLevel");
                // the server now counts 1_5 as passed: the last level of chapter 1 shows the chapter award
                s.f_server.SendLine("ReturnFinishLevel 1,2,3,4,5 Init");
                s.Pump(() => GameObject.Find("ChapterAward(Clone)") != null);
                Assert.Equal("章节奖励普通1_5", s.Expect("SaveFirstFinish").Value[0]);
                s.Wait(2f);
                s.Click("ChapterAward(Clone)/ClickBg");
                s.Wait(1f);
                s.Click("ChapterAward(Clone)/Exit");
                s.Wait(10f);
                Assert.Null(GameObject.Find("ChapterAward(Clone)"));
            });
        }

        // the fort button: the click pays the cost shown, the tech level rises and a miner comes out
        static void UpgradeTheFort(Session s, int uCost)
        {
            s.Pump(() => Session.Find("FortIcon/Btn").GetComponent<UIButton>().isEnabled);
            Assert.Equal(uCost.ToString(), Session.Label("FortIcon/Consume"));
            int uMp = GameLogic.Framework.I_Unity2Dll.GetPlayerCurMp();
            int uLevel = GameLogic.Framework.I_Unity2Dll.GetEconomyTechLevel();
            string sPop = Session.Label("Population/Player");
            Assert.True(NGUIHost.Click(Session.Find("FortIcon/Btn")));
            Assert.Equal(uMp - uCost, GameLogic.Framework.I_Unity2Dll.GetPlayerCurMp());
            Assert.Equal(System.Math.Min(uLevel + 1, 3), GameLogic.Framework.I_Unity2Dll.GetEconomyTechLevel());
            s.Step();
            Assert.Equal(int.Parse(sPop.Split('/')[0]) + 1, int.Parse(Session.Label("Population/Player").Split('/')[0]));
        }

        [Fact]
        public void TheFortsTechUpgradePaysTheCostShownWaitsForTheMagicAndPastItsLastLevelStillAddsAMiner()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                EnterBattle(s);
                // FortTechRelationMPCfg: levels 1..3 cost 30, 50, 80 (the magic starts at 100)
                UpgradeTheFort(s, 30);
                UpgradeTheFort(s, 50);
                // the magic bar shows the 20 left of its 100 (BattleValueCfg: five cells of 20)
                Assert.InRange(Session.Find("UIRootBattle/Magic/Slider").GetComponent<UISlider>().value, 0.19f, 0.25f);
                // 20 magic left: the button takes no click until the magic has grown to the cost
                Assert.False(NGUIHost.Click(Session.Find("FortIcon/Btn")));
                UpgradeTheFort(s, 80);
                // past the last level the cost shown stays, is paid, and a miner still comes out
                UpgradeTheFort(s, 80);
            });
        }

        static int EnemiesOnTheGround()
        {
            System.Type tMgr = typeof(SCR_GameMain).Assembly.GetType("GameLogic.Scene.BattleScene.CSBattleMgr");
            object enemy = tMgr.GetProperty("f_enemyTeam").GetValue(tMgr.GetProperty("f_instance").GetValue(null));
            return (int)enemy.GetType().GetMethod("GetMemberCountByType").Invoke(enemy, new object[] { "地面" });
        }

        [Fact]
        public void TheSystemHeroGoesIntoTheLineUpAndItsSkillButtonCastsAndCoolsDown()
        {
            MainThread.Run(() =>
            {
                try
                {
                    SystemHeroBattle();
                }
                finally
                {
                    ForgetTheSystemHero();
                }
            });
        }

        // the system hero's place in the line-up is a static that no login clears: the next start (as a new process)
        // has none
        static void ForgetTheSystemHero()
        {
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.Scene.BattleScene.CSBattleMgr").GetProperty("f_sSystemHeroName").SetValue(null, "");
        }

        static void SystemHeroBattle()
        {
            using Session s = new Session();
            // the server gives the system hero 英雄 and its skill 英雄1 (as README's job 6 types them)
            s.f_server.SendLine("InitHeroMsgBegin 英雄 1 1 0 1 0");
            s.f_server.SendLine("InitHeroSkillMsgBegin 英雄1 英雄1 白 1");
            OpenLevelSelect(s);
            s.Click(Field + "Scroll/Grid/1_2/Child/FieldBtn");
            s.Click(Field + "Fight");
            // 英雄 (SoldierCfg 系统兵种) goes to the line-up's system-hero place and into the battle after the heroes
            s.Click("SelectHero(Clone)/Unlocked/Grid/U1");
            s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
            s.Click("SelectHero(Clone)/FightBtn");
            Assert.Equal(new object[] { "普通1_2", "原型兵,英雄", false }, s.Expect("EnterLevelScene").Value);
            s.Pump(() => Application.loadedLevelName == "battleScene" && GameObject.Find("UIRootBattle/CloseGameBtn") != null);
            // its card comes first; its skill's button (HeroPassiveSkillCfg 攻击翻倍) waits grey for a battery charge
            Assert.Equal("英雄", Session.Find("PlayerArms/A0").GetComponent<SCR_ArmsBtn>().f_sSoldierName);
            GameObject btn = Session.Find("PassiveSkills/Slot1/PassiveSkillBtn(Clone)");
            GameObject skill = btn.transform.Find("Skill").gameObject;
            Assert.False(skill.GetComponent<BoxCollider>().enabled);
            s.Click("PlayerArms/A0/Self");
            // the enemy soldiers killed charge the battery (a 原型兵 killed: 125%)
            for (int i = 0; i < 90 && !skill.GetComponent<BoxCollider>().enabled; i++)
            {
                s.Click("PlayerArms/A1/Self");
                s.Wait(1f);
            }
            Assert.Equal("skill_n", skill.GetComponent<UISprite>().spriteName);
            // pressed while an enemy stands on the ground: the hero's attack doubles (its effect shows), the cooldown runs
            s.Pump(() => EnemiesOnTheGround() > 0);
            Assert.True(NGUIHost.Click(skill));
            Assert.NotNull(GameObject.Find("PressiveSkillFx(Clone)"));
            Assert.True(btn.transform.Find("CD").gameObject.activeSelf);
            Assert.Equal("skill_g", skill.GetComponent<UISprite>().spriteName);
            Assert.False(NGUIHost.Click(skill));
            // 10 s later (HeroFightSkillCfg 英雄1 间隔时间) the cooldown is over
            s.Wait(11f);
            Assert.False(btn.transform.Find("CD").gameObject.activeSelf);
        }

        [Fact]
        public void WhenThePlayersFortFallsTheBattleIsLostAndTheFailWindowShows()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                EnterBattle(s);
                FightToTheEnd(s, "GameOverFail");
                Assert.Equal("普通1_2", s.Expect("FbGameOverFail").Value[0]);
                s.Click("GameOverFail/GameOverBtn");
                s.Expect("GetFinishLevel");
            });
        }
    }
}
