using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameLogic.Scene.LoginScene;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// The program from its start to the main city, as a player runs it: the first scene, the login
    /// screen (account tester/secret) against a FakeServer that plays stubs/GameServer/account.txt, and
    /// the main-line scene once loading ends. Each frame the server answers what the client sent by the
    /// script's "on" rules. Use inside MainThread.Run, one at a time; Dispose ends the game.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public static readonly string ms_sAccount = Path.Combine(Resources.RootFolder, "..", "..", "stubs", "GameServer", "account.txt");

        public readonly FakeServer f_server = new FakeServer();
        // the player's data folder of this test process: the game keeps its path once it has read it
        private static readonly DirectoryInfo ms_data = Directory.CreateTempSubdirectory();

        // bKeepData: the player's data folder as the last session left it (a second start of the game)
        public Session(string sScript = null, bool bKeepData = false)
        {
            try
            {
                FreshData(bKeepData);
                f_server.Script(sScript ?? ms_sAccount);
                UnityHost.Reset();
                Program.LoadSceneObjects("initScene");
                Pump(() => GameObject.Find("Down/CurrentServer") != null && Label("Down/CurrentServer").StartsWith("当前服："));
                CSLoginMgr.f_instance.f_dicServerList[0] = "1,127.0.0.1," + f_server.f_uPort + ",测试服";
                Click("Down/OpenServerList");
                Click("ServerListWnd/Grid/server0");
                Click("ColiderBg");
                NGUIHost.Type(Find("Down/UserNameInput"), "tester");
                NGUIHost.Type(Find("Down/PasswordInput"), "secret");
                Click("Down/LoginGameBtn");
                f_server.Accept(Program.Frame);
                Expect("LoginGame");
                Pump(() => Application.loadedLevelName == "mainlineScene" && SCR_MainLineRoot.f_instance != null && GameObject.Find("loadingScene(Clone)") == null);
                Wait(0.5f);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        // The game's objects go. SCR_GameMain.OnDestroy is the game's end, though: it shuts the network down
        // for the process (SCR_AsyncConnClient.ShutDownNetwork), so it must not run, or no later test connects.
        public static void EndGame()
        {
            foreach (Object main in Object.FindObjectsOfType(typeof(SCR_GameMain)))
            {
                typeof(MonoBehaviour).GetField("m_bAwoken", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, false);
            }
            UnityHost.Reset();
        }

        // a copy of account.txt (a temporary file) whose answers to sRpc are arrAnswers instead of its own
        public static string AccountAnswering(string sRpc, params string[] arrAnswers)
        {
            string sFile = Path.GetTempFileName();
            File.WriteAllLines(sFile, File.ReadAllLines(ms_sAccount).Where(l => !l.StartsWith("on " + sRpc + ":"))
                .Concat(arrAnswers.Select(a => "on " + sRpc + ": " + a)));
            return sFile;
        }

        // an empty persistentDataPath: a first run (unless bKeepData); the game starts once a process, so its
        // scene set-up (CSPrefabMgr.Init) and guide table (SCR_GuideMgr.Init) are let run again for this
        // start, its saved data is read again and the finished steps come from this login alone
        public static void FreshData(bool bKeepData = false)
        {
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.Common.CSPrefabMgr").GetField("ms_bInitialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            ((System.Collections.IDictionary)typeof(GameEngine.SaveData.CSSaveData).GetField("ms_dicFiles", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            // the guide's event table, which SCR_GuideMgr.Start fills as a new process finds it: empty
            ((System.Collections.IDictionary)typeof(SCR_GuideMgr).GetField("m_dictTriggerGuide", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            ((System.Collections.IList)typeof(SCR_GuideMgr).GetField("battleGuideNameList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            // the finished guide steps and windows: the server gives them at each login (ReturnFirstFinish)
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.Common.CSGuide").GetMethod("Clear").Invoke(null, null);
            // no elite count told yet (a static the server's RetEliteCount sets)
            GameLogic.Map.CSMapInfo.f_uEliteCount = -1;
            // no hero card shown yet (a card left open by an earlier start keeps the next from showing)
            GameLogic.Item.Hero.CSShowHero.ms_bControlShowHero = false;
            GameLogic.Item.Hero.CSShowHero.f_instance.m_lstShowCardName.Clear();
            // no counsellor fought yet (its window opens by itself at each main city after a fight)
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.Item.Counsellor.CSCounsellor").GetField("_sFigthNikename").SetValue(null, null);
            // no owned items (开启自动战斗 ...) and auto fight off, as the game clears them for the next account
            GameLogic.Scene.SCR_AccountDataMgr.ClearData();
            typeof(SCR_GameMain).Assembly.GetType("GameLogic.InitData.CSAutoFightData").GetMethod("ClearCurAutoFightSetData").Invoke(null, null);
            // no heroes, hero skills or unlocked hero names (each login adds to them), as the game clears them for the next account
            foreach (string sType in new[] { "CSHeroData", "CSHeroSkillData", "CSInitHeroData" })
            {
                typeof(SCR_GameMain).Assembly.GetType("GameLogic.InitData." + sType).GetMethod("ClearData").Invoke(null, null);
            }
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", ms_data.FullName);
            foreach (FileInfo file in ms_data.GetFiles("*", SearchOption.AllDirectories))
            {
                if (!bKeepData)
                {
                    file.Delete();
                }
            }
        }

        // one frame of the client, then the server's answers
        public void Step()
        {
            Program.Frame();
            f_server.Serve();
        }

        public void Pump(Func<bool> done)
        {
            FakeServer.Pump(Step, done);
        }

        // lets the game time pass (frames of 1/30 s)
        public void Wait(float fSeconds)
        {
            for (int i = 0; i < fSeconds * 30; i++)
            {
                Step();
            }
        }

        // the next RPC of that name the client sends (earlier ones are dropped), answered by the script
        public KeyValuePair<string, object[]> Expect(string sName)
        {
            KeyValuePair<string, object[]> found = default;
            Pump(() =>
            {
                int i = f_server.f_lstRecv.FindIndex(rpc => rpc.Key == sName);
                if (i < 0)
                {
                    return false;
                }
                found = f_server.f_lstRecv[i];
                f_server.f_lstRecv.RemoveRange(0, i + 1);
                return true;
            });
            return found;
        }

        public static GameObject Find(string sPath)
        {
            GameObject go = GameObject.Find(sPath);
            Assert.True(go != null, "no active " + sPath);
            return go;
        }

        public static string Label(string sPath)
        {
            return Find(sPath).GetComponent<UILabel>().text;
        }

        public void Click(string sPath)
        {
            Assert.True(NGUIHost.Click(Find(sPath)), "click not taken by " + sPath);
            Step();
        }

        public void Dispose()
        {
            f_server.Dispose();
            EndGame();
            // an activity panel left open would be reopened by the next start's main city (as after a battle)
            SCR_ActivityMgr.ms_sActivityType = "";
        }
    }
}
