using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Tools
{
    public class GuideTests
    {
        // account.txt less some of its finished guide steps (ReturnFirstFinish lines)
        static string Script(params string[] arrUnfinished)
        {
            string sFile = Path.GetTempFileName();
            File.WriteAllLines(sFile, File.ReadAllLines(Session.ms_sAccount)
                .Where(l => !l.Contains("ReturnFirstFinish") || !arrUnfinished.Any(n => l.EndsWith("ReturnFirstFinish " + n) || n == "*")));
            return sFile;
        }

        // the game keeps the finished steps and the running one for the process: the next start begins clean
        static void Forget()
        {
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.Common.CSGuide").GetMethod("Clear").Invoke(null, null);
            SCR_GuideMgr.ClearGuideInfo();
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.Guide.CSCommunication").GetMethod("StopTalk").Invoke(null, null);
        }

        static void Release(Session s, string sPath)
        {
            GameObject go = Session.Find(sPath);
            NGUIHost.Press(go, true);
            s.Step();
            NGUIHost.Press(go, false);
            s.Step();
        }

        // a step of the main city: its dialog, then the wire frame on the main-line button; the click finishes it
        [Fact]
        public void AnUnfinishedStepShowsItsDialogAndFrameAndTheClickSavesIt()
        {
            MainThread.Run(() =>
            {
                Forget();
                try
                {
                    using Session s = new Session(Script("进入选关"));
                    // the finished steps come over the socket: the step is chosen once they are in
                    s.Pump(() => SCR_GuideMgr.m_sCurGuide == "进入选关");
                    s.Wait(1);
                    Assert.Equal("新的关卡开放了，点击主线继续闯关吧。", Session.Label("Talk(Clone)/Comm/ClickBg/Dialog/Left/Dialog(Clone)/Content"));
                    Release(s, "Talk(Clone)/Comm/ClickBg");
                    Assert.Equal("进入主线", Session.Label("WireFrame(Clone)/TipBg/Tip"));
                    s.Click("MainLineMenu/MainlineBtn");
                    Assert.Equal("进入选关", s.Expect("SaveFirstFinish").Value[0]);
                    Assert.Null(GameObject.Find("WireFrame(Clone)"));
                }
                finally
                {
                    Forget();
                }
            });
        }

        // a first-time player: the world-view comic (its end is saved), then the first step's dialog and frame
        [Fact]
        public void AFirstTimePlayerSeesTheComicThenTheFirstStep()
        {
            MainThread.Run(() =>
            {
                Forget();
                try
                {
                    using Session s = new Session(Script("*"));
                    s.Click("Cartoon(Clone)/ClickBg");
                    Assert.Equal("很久以前，王国的边境燃起了战火。", Session.Label("Cartoon(Clone)/CartoonItem(Clone)/WorldDesc"));
                    s.Click("Cartoon(Clone)/ClickBg");
                    s.Click("Cartoon(Clone)/Continue");
                    s.Pump(() => GameObject.Find("Cartoon(Clone)/CartoonItem(Clone)/CartoonBubble(Clone)") != null);
                    s.Pump(() => GameObject.Find("Cartoon(Clone)/Continue") != null);
                    Assert.Equal("指挥官，\n拿起武器吧！", Session.Label("Cartoon(Clone)/CartoonItem(Clone)/PicDesc"));
                    s.Click("Cartoon(Clone)/Continue");
                    Assert.Equal("串场漫画世界观", s.Expect("SaveFirstFinish").Value[0]);
                    Assert.Null(GameObject.Find("Cartoon(Clone)"));
                    Assert.Equal("普通1_1", SCR_GuideMgr.m_sCurGuide);
                    s.Pump(() => GameObject.Find("Talk(Clone)/Comm/ClickBg/Dialog/Left/Dialog(Clone)/Name") != null);
                    Assert.Equal("军师", Session.Label("Talk(Clone)/Comm/ClickBg/Dialog/Left/Dialog(Clone)/Name"));
                    s.Wait(1);
                    Release(s, "Talk(Clone)/Comm/ClickBg");
                    Assert.Null(GameObject.Find("Talk(Clone)"));
                    Assert.Equal("进入主线", Session.Label("WireFrame(Clone)/TipBg/Tip"));
                }
                finally
                {
                    Forget();
                }
            });
        }

        const string Content = "Talk(Clone)/Comm/ClickBg/Dialog/Left/Dialog(Clone)/Content";

        // a first-time player past the comic: the main-line click leads into the chapter list (its frame on
        // chapter 1), the level's dialog and the frame on 出战, the line-up's two steps; 出战 saves them all
        [Fact]
        public void AFirstTimePlayerIsLedIntoLevelSelectAndTheLineUp()
        {
            MainThread.Run(() =>
            {
                Forget();
                try
                {
                    string sScript = Script("*");
                    File.AppendAllLines(sScript, new[] { "on LoginGame: ReturnFirstFinish 串场漫画世界观" });
                    using Session s = new Session(sScript);
                    s.Pump(() => SCR_GuideMgr.m_sCurGuide == "普通1_1");
                    s.Wait(1);
                    Release(s, "Talk(Clone)/Comm/ClickBg");
                    s.Click("MainLineMenu/MainlineBtn");
                    Assert.Equal("选择第一章", SCR_GuideMgr.m_sCurGuide);
                    // the request's blocker goes when ReturnFinishLevel is in; the chapter list shows its frame
                    s.Pump(() => GameObject.Find("WireFrame(Clone)/TipBg/Tip") != null);
                    s.Wait(0.5f);
                    Assert.Equal("选择章节", Session.Label("WireFrame(Clone)/TipBg/Tip"));
                    Assert.Null(GameObject.Find("DebugToolBackground(Clone)"));
                    s.Click("SelectLevel/Normal/Chapter/Panel/Grid/1");
                    s.Wait(1);
                    Assert.Equal("点击出战，参加海选比赛。", Session.Label(Content));
                    Release(s, "Talk(Clone)/Comm/ClickBg");
                    Assert.Equal("参加海选比赛", Session.Label("WireFrame(Clone)/TipBg/Tip"));
                    s.Click("SelectLevel/Normal/Field/Fight");
                    s.Wait(1);
                    Assert.Equal("这些是你的士兵。", Session.Label(Content));
                    Release(s, "Talk(Clone)/Comm/ClickBg");
                    s.Click("HeroShow(Clone)/Exit");
                    Assert.Equal("选择兵种上阵", Session.Label("WireFrame(Clone)/TipBg/Tip"));
                    s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
                    s.Wait(1);
                    Assert.Equal("选好士兵，让他们上阵吧。", Session.Label(Content));
                    Assert.Equal("开始战斗吧", Session.Label("WireFrame(Clone)/TipBg/Tip"));
                    s.Click("SelectHero(Clone)/FightBtn");
                    foreach (string sStep in new[] { "普通1_1", "选择第一章", "进入普通1_1", "普通1_1士兵展示", "普通1_1士兵上阵" })
                    {
                        Assert.Equal(sStep, s.Expect("SaveFirstFinish").Value[0]);
                    }
                    s.Expect("EnterLevelScene");
                    s.Pump(() => Application.loadedLevelName == "battleScene" && GameObject.Find("UIRootBattle/Timer") != null);
                }
                finally
                {
                    Forget();
                }
            });
        }

        // the returning player of account.txt: every step finished, no comic, dialog or frame
        [Fact]
        public void AReturningPlayerSeesNoGuide()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.Wait(1);
                Assert.True(SCR_GuideMgr.m_bGuideState);
                Assert.Equal("", SCR_GuideMgr.m_sCurGuide);
                Assert.Null(GameObject.Find("Cartoon(Clone)"));
                Assert.Null(GameObject.Find("Talk(Clone)"));
                Assert.Null(GameObject.Find("WireFrame(Clone)"));
            });
        }

        // ForcedLogout rebuilds the guide tables (ClearGuideInfo): every GuideCfg row must name a known event
        [Fact]
        public void ForcedLogoutRebuildsTheGuideAndReachesTheLoginScene()
        {
            MainThread.Run(() =>
            {
                using Session s = new Session();
                s.f_server.SendLine("ForcedLogout x");
                s.Pump(() => Application.loadedLevelName == "loginScene");
            });
        }
    }
}
