/*
 * Drives the hero window through its buttons, on the main thread, against the account script's
 * hero. Each test starts from cleared player data and opens the owned hero's window through the
 * hero list. Windows and labels are found by their clone paths. Server lines pushed with SendLine
 * are followed by HeroSession.Sync, so the client has handled them before the window reads them.
 * Expect waits for the client's next RPC of a name and drops the ones before it. Pump then steps
 * frames until the window shows the scripted reply.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Heroes
{
    public class HeroMainTests
    {
        [Fact]
        public void TheHeroWindowShowsLevelStageStarsFightValueAndParts()
        {
            // The using ends the session when the lambda leaves, also when an assertion throws.
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // Opens the window on the hero that the list's summon item holds, then waits half
                // a second for it to build.
                HeroSession.OpenHeroMain(s);
                Assert.Equal("原型兵", Session.Label("HeroMainWnd(Clone)/Name"));
                Assert.Equal("3", Session.Label("HeroMainWnd(Clone)/Level"));
                Assert.Equal("50/300", Session.Label("HeroMainWnd(Clone)/Exp"));
                // The hero window writes the stage without the dot that the advance success panel
                // puts between stage and quality.
                Assert.Equal("1阶白色品质+0", Session.Label("HeroMainWnd(Clone)/StageDesc"));
                Assert.True(int.Parse(Session.Label("HeroMainWnd(Clone)/Power")) > 0);
                // One star is expected: the row has a Gold1 child and no Gold2.
                Assert.True(GameObject.Find("HeroMainWnd(Clone)/Stars/Gold1") != null);
                Assert.Null(GameObject.Find("HeroMainWnd(Clone)/Stars/Gold2"));
                Assert.True(GameObject.Find("HeroMainWnd(Clone)/Equip1/Item/CommonBaseItem(Clone)") != null);
                Assert.True(SCR_ShowSpot.ms_goShowSpot.activeSelf);
                // A second hero arrives after login; Sync makes the client handle it before
                // RightBtn steps to the next hero.
                s.f_server.SendLine("InitHeroMsgBegin 弓箭手 1 1 0 1 0");
                HeroSession.Sync(s);
                s.Click("HeroMainWnd(Clone)/RightBtn");
                Assert.Equal("弓箭手", Session.Label("HeroMainWnd(Clone)/Name"));
                Assert.Equal("1", Session.Label("HeroMainWnd(Clone)/Level"));
            });
        }

        [Fact]
        public void AdvanceWithAllFourPartsWornShowsTheNextStage()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // Wears 铁剑 as part 4, the part the crafting test finds missing, so all four parts
                // are worn before the window opens.
                s.f_server.SendLine("InitHeroEquipInlayMsgBegin 原型兵 4 铁剑");
                HeroSession.Sync(s);
                HeroSession.OpenHeroMain(s);
                // The first AdvanceBtn opens the Advanced panel; its own AdvanceBtn is the one
                // that sends the request.
                s.Click("HeroMainWnd(Clone)/AdvanceBtn");
                s.Click("HeroMainWnd(Clone)/Advanced/AdvanceBtn");
                // HeroAdvance carries the hero's name as its only argument.
                Assert.Equal(new[] { "原型兵" }, HeroSession.Args(s.Expect("HeroAdvance")));
                // The success panel fills only after the scripted reply arrives, so this waits
                // until CurName is non-empty.
                s.Pump(() => Session.Label("HeroMainWnd(Clone)/AdvanceSucceed/CurName") != "");
                Assert.Equal("1阶·白色品质+0", Session.Label("HeroMainWnd(Clone)/AdvanceSucceed/PreName"));
                Assert.Equal("2阶·绿色品质+1", Session.Label("HeroMainWnd(Clone)/AdvanceSucceed/CurName"));
                // the HP row: before, after and the rise
                Assert.Equal("310.0", Session.Label("HeroMainWnd(Clone)/AdvanceSucceed/PreHpValue"));
                Assert.Equal("320.0", Session.Label("HeroMainWnd(Clone)/AdvanceSucceed/CurHpValue"));
                // The rise is the current value minus the previous one, 320.0 − 310.0 = 10.0, in
                // brackets with one decimal.
                Assert.Equal("( + 10.0 )", Session.Label("HeroMainWnd(Clone)/AdvanceSucceed/HpChangeValue"));
            });
        }

        [Fact]
        public void AdvanceWithAPartMissingOffersOnlyTheGreyButton()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.OpenHeroMain(s);
                s.Click("HeroMainWnd(Clone)/AdvanceBtn");
                // With a part missing, the Advanced panel has no live AdvanceBtn; GameObject.Find
                // returns null for inactive objects too.
                Assert.Null(GameObject.Find("HeroMainWnd(Clone)/Advanced/AdvanceBtn"));
                s.Click("HeroMainWnd(Clone)/Advanced/GreyBtn");
                Assert.Equal("装备未集齐，无法进阶", Session.Label("WaveLabel(Clone)/Child"));
                // NotSent waits half a second and then looks through every RPC the server holds
                // and has not yet taken.
                Assert.True(HeroSession.NotSent(s, "HeroAdvance"));
            });
        }

        [Fact]
        public void RisingAStarShowsTheNewStars()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.OpenHeroMain(s);
                // a second hero comes with two stars
                s.f_server.SendLine("InitHeroMsgBegin 弓箭手 1 1 0 2 1");
                HeroSession.Sync(s);
                // The star button sends HeroRisingStar with the hero's name as its only argument.
                // The window is awaited through the rising-star window's static instance.
                s.Click("HeroMainWnd(Clone)/RisingStar");
                Assert.Equal(new[] { "原型兵" }, HeroSession.Args(s.Expect("HeroRisingStar")));
                s.Pump(() => SCR_HeroRisingStar.f_instance != null);
                // The previous and new star rows are counted by their children: 1 before the rise,
                // 2 after.
                Assert.Equal(1, GameObject.Find("HeroRisingStarWnd(Clone)/PreHeroStar").transform.childCount);
                Assert.Equal(2, GameObject.Find("HeroRisingStarWnd(Clone)/EndHeroStar").transform.childCount);
                // two heroes at two stars: the achievement 兵种星级2 is complete
                s.Click("HeroRisingStarWnd(Clone)/Background");
                // Backs out through the rising-star window, the hero window and the hero list to
                // the main line menu.
                s.Click("HeroRisingStarWnd(Clone)/Background");
                s.Click("HeroMainWnd(Clone)/CloseBtn");
                s.Click("HeroListWnd(Clone)/ReturnBtn");
                s.Click("MainLineMenu/AchievementBtn");
                // One more frame before the grid's rows are read.
                s.Step();
                // Single fails if no row, or more than one row, carries that name.
                Transform row = Session.Find("AchievementWnd(Clone)/ItemPanel/Grid").transform.Cast<Transform>().Single(r => r.Find("Name").GetComponent<UILabel>().text == "兵种星级2");
                // The raw label text is compared, NGUI colour markup around the 2 included.
                Assert.Equal("[f3e560]2[-]/1", row.Find("Plan").GetComponent<UILabel>().text);
            });
        }

        [Fact]
        public void ASkillUpgradeSpendsAPointAndShowsTheNewLevel()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.OpenHeroMain(s);
                // The Index label of the first skill reads 1 before the upgrade and 2 after the
                // reply.
                Assert.Equal("1", Session.Label("HeroMainWnd(Clone)/Skill/Skill1/Index"));
                s.Click("HeroMainWnd(Clone)/Skill/Skill1/Upgrade");
                // All five RPC arguments are compared as strings, in order.
                Assert.Equal(new[] { "原型兵", "原型兵1", "原型兵1", "白", "1" }, HeroSession.Args(s.Expect("UpgradeHeroSkillLevel")));
                s.Pump(() => Session.Label("HeroMainWnd(Clone)/Skill/Skill1/Index") == "2");
            });
        }

        [Fact]
        public void ResearchRollsANewSkillThatEnsureKeeps()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.OpenHeroMain(s);
                Assert.True(NGUIHost.Press(Session.Find("HeroMainWnd(Clone)/Skill/Skill1/Desc"), true));
                s.Step();
                Assert.StartsWith("当前技能伤害", Session.Label("HeroSkillTip(Clone)/Cur"));
                Assert.True(NGUIHost.Press(Session.Find("HeroMainWnd(Clone)/Skill/Skill1/Desc"), false));
                s.Click("HeroMainWnd(Clone)/Skill/Skill2/Lock");
                s.Click("ShowSkillDetailWnd(Clone)/SkillResearchBtn");
                // Research first sends SendToRecordSkillResearChCount; its reply leads to
                // EnsureBtn showing.
                s.Expect("SendToRecordSkillResearChCount");
                s.Pump(() => GameObject.Find("ShowSkillDetailWnd(Clone)/EnsureBtn") != null);
                string sNew = Session.Label("ShowSkillDetailWnd(Clone)/NewSkillName");
                // The rolled skill may be either name, so the test keeps whichever was shown and
                // checks that Ensure sends that one.
                Assert.Contains(sNew, new[] { "狂暴", "坚守" });
                s.Click("ShowSkillDetailWnd(Clone)/EnsureBtn");
                string[] arrArgs = HeroSession.Args(s.Expect("SendToReceiveNewSkillContent"));
                // The first argument is the slot of the researched skill, the second the rolled
                // name.
                Assert.Equal("原型兵2", arrArgs[0]);
                Assert.Equal(sNew, arrArgs[1]);
            });
        }

        [Fact]
        public void AMissingPartIsCraftedFromItsMaterialsAndWorn()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.OpenHeroMain(s);
                // Part 4 is empty for this hero; its click opens the equipment window on 铁剑.
                s.Click("HeroMainWnd(Clone)/Equip4");
                Assert.Equal("铁剑", Session.Label("EquipWnd(Clone)/Chip/Name"));
                // a part with no rune: no button to take a rune off
                Assert.Null(GameObject.Find("EquipWnd(Clone)/Chip/RuneWnd/ClearBtn"));
                s.Click("EquipWnd(Clone)/Chip/ObtainBtn");
                // A one-second wait lets the craft window build its material rows.
                s.Wait(1);
                // The label on the one material row reads 3/2 here; the next test shows the button
                // disabled instead.
                Assert.Equal("3/2", Session.Label("ComplexMidWnd(Clone)/Chips/ComplexItem(Clone)/Label"));
                s.Click("ComplexMidWnd(Clone)/ComplexBtn");
                Assert.Equal(new[] { "铁剑" }, HeroSession.Args(s.Expect("EquipComplex")));
                // EquipBtn appears only once the crafted part is in the bag.
                s.Pump(() => GameObject.Find("EquipWnd(Clone)/Chip/EquipBtn") != null);
                Assert.Equal("拥有 [00ffff]1[-] 件", Session.Label("EquipWnd(Clone)/Chip/Num"));
                s.Click("EquipWnd(Clone)/Chip/EquipBtn");
                // HeroEquipInlay carries the hero's name and the part number, 4.
                Assert.Equal(new[] { "原型兵", "4" }, HeroSession.Args(s.Expect("HeroEquipInlay")));
                s.Pump(() => GameObject.Find("EquipWnd(Clone)") == null);
                // With part 4 worn, its Add marker is gone.
                Assert.Null(GameObject.Find("HeroMainWnd(Clone)/Equip4/Add"));
            });
        }

        [Fact]
        public void APartWithoutItsMaterialsCannotBeCrafted()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // This bag line, handled before the window opens, leaves 铁剑 without its materials.
                s.f_server.SendLine("InitPlayerBagBegin 102 4 木剑 1");
                HeroSession.Sync(s);
                HeroSession.OpenHeroMain(s);
                s.Click("HeroMainWnd(Clone)/Equip4");
                s.Click("EquipWnd(Clone)/Chip/ObtainBtn");
                s.Wait(1);
                // The disabled button is read directly, since a click on it would send nothing to
                // check.
                Assert.False(Session.Find("ComplexMidWnd(Clone)/ComplexBtn").GetComponent<UIButton>().isEnabled);
                Assert.True(HeroSession.NotSent(s, "EquipComplex"));
            });
        }

        [Fact]
        public void AtStageFourThePickedRuneIsInlaidInAWornPart()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                // Resends 原型兵 with the record the stage-four case needs, before the rune lines.
                s.f_server.SendLine("InitHeroMsgBegin 原型兵 4 3 50 1 0");
                // a rune reply that names part 1 only
                s.f_server.SendLine("InitRuneMsgGuideBegin \"\"");
                s.f_server.SendLine("InitRuneMsgGuide 原型兵 1 1");
                HeroSession.Sync(s);
                HeroSession.OpenHeroMain(s);
                s.Click("HeroMainWnd(Clone)/Equip1");
                // Part 1 shows the rune named by the guide reply.
                Assert.Equal("力量符文.力量", Session.Label("EquipWnd(Clone)/Chip/RuneWnd/Name"));
                s.Click("EquipWnd(Clone)/Chip/RuneWnd/Min");
                Assert.Equal("2", Session.Label("EquipWnd(Clone)/RuneMgr/Content/RuneItem(Clone)/Count"));
                s.Click("EquipWnd(Clone)/RuneMgr/Content/RuneItem(Clone)");
                s.Click("EquipWnd(Clone)/RuneMgr/Inlay");
                // HeroRuneInlay carries hero, rune and part 1, the part the guide named.
                Assert.Equal(new[] { "原型兵", "力量符文", "1" }, HeroSession.Args(s.Expect("HeroRuneInlay")));
                s.Pump(() => Session.Label("EquipWnd(Clone)/RuneMgr/Content/RuneItem(Clone)/Count") == "1");
            });
        }

        [Fact]
        public void AnAdvanceTakesTheRunesOffThroughTheRuneReturnWindow()
        {
            MainThread.Run(() =>
            {
                // Copies the account script to a temp file with the HeroAdvance reply raised from
                // stage 2 to 5. If the text is absent, Replace leaves the script unchanged.
                string sScript = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "heroes-advance-to-5.txt");
                System.IO.File.WriteAllText(sScript, System.IO.File.ReadAllText(Session.ms_sAccount).Replace("on HeroAdvance: ReturnHeroAdvance true 原型兵 2", "on HeroAdvance: ReturnHeroAdvance true 原型兵 5"));
                using Session s = HeroSession.Start(sScript);
                // Stage 4 hero, part 4 worn, and a 力量符文 inlaid in part 1 through the Begin, entry
                // and End lines.
                s.f_server.SendLine("InitHeroMsgBegin 原型兵 4 3 50 1 0");
                s.f_server.SendLine("InitHeroEquipInlayMsgBegin 原型兵 4 铁剑");
                s.f_server.SendLine("InitRuneMsgGuide 原型兵 1 2");
                s.f_server.SendLine("InitHeroRuneInlayMsgBegin 原型兵");
                s.f_server.SendLine("InitHeroRuneInlayMsg 原型兵 1 力量符文 1");
                s.f_server.SendLine("InitHeroRuneInlayMsgEnd 原型兵");
                HeroSession.Sync(s);
                HeroSession.OpenHeroMain(s);
                s.Click("HeroMainWnd(Clone)/AdvanceBtn");
                s.Click("HeroMainWnd(Clone)/Advanced/AdvanceBtn");
                s.Expect("HeroAdvance");
                // taps on the success window: the first shows all, the next closes it and opens the rune window
                s.Pump(() =>
                {
                    GameObject goBg = GameObject.Find("HeroMainWnd(Clone)/AdvanceSucceed/Background");
                    if (goBg != null)
                    {
                        NGUIHost.Click(goBg);
                    }
                    return GameObject.Find("HeroMainWnd(Clone)/HeroRuneReturn/ReturnBtn") != null;
                });
                // One frame lets the rune return window take clicks.
                s.Step();
                s.Click("HeroMainWnd(Clone)/HeroRuneReturn/ReturnBtn");
                string[] arrArgs = HeroSession.Args(s.Expect("HeroUnLoadRune"));
                Assert.Equal("原型兵", arrArgs[0]);
                // HeroUnLoadRune names the hero and part 1, where the rune was inlaid.
                Assert.Equal("1", arrArgs[1]);
            });
        }

        [Fact]
        public void WithoutPointsTheUpgradeOffersToBuyThem()
        {
            MainThread.Run(() =>
            {
                using Session s = HeroSession.Start();
                HeroSession.OpenHeroMain(s);
                // The window asks for skill points when it opens. Sync lets that answer arrive
                // first, so the 0 sent next is the last one handled.
                HeroSession.Sync(s);
                s.f_server.SendLine("ReturnSkillPointNum 0 60");
                s.Pump(() => Session.Label("HeroMainWnd(Clone)/Skill/Points") == "剩余魔法树叶:0");
                // Without points the upgrade sends nothing and opens the buy window instead.
                s.Click("HeroMainWnd(Clone)/Skill/Skill1/Upgrade");
                Assert.True(HeroSession.NotSent(s, "UpgradeHeroSkillLevel"));
                s.Click("BuyTokenWnd(Clone)/BuyBtn");
                s.Expect("BuySkillPointNum");
                // BuySkillPointNum's scripted reply brings the count to 5.
                s.Pump(() => Session.Label("HeroMainWnd(Clone)/Skill/Points") == "剩余魔法树叶:5");
            });
        }
    }
}
