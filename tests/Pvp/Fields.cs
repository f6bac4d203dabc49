using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Tests.Pvp
{
    // The battles of this area. account.txt answers every EnterLevelScene with one PVE level, while the
    // server names the field the client asked for: the tests answer it themselves. The battle classes
    // are internal to GameLogic, so they are reached by name.
    internal static class Fields
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void AnswerEnterLevelScene(Session s, string sField)
        {
            Dictionary<string, List<string>> dic = (Dictionary<string, List<string>>)typeof(FakeServer)
                .GetField("m_dicAnswers", All).GetValue(s.f_server);
            dic["EnterLevelScene"] = new List<string> { "ReturnEnterLevelScene " + sField + " 1" };
        }

        // the activity panel of the building tapped in the city, then its level's entry: the line-up opens
        public static void OpenActivityLevel(Session s, string sBuilding, string sLevel)
        {
            MainCity.MainCityTests.Tap(s, sBuilding);
            s.Pump(() => GameObject.Find("ActiviesPanel(Clone)/Grid/" + sLevel + "/UnLocked") != null);
            s.Step();
            s.Click("ActiviesPanel(Clone)/Grid/" + sLevel + "/UnLocked");
        }

        // the line-up window: one hero chosen, fight for sAsked; the server names the field (sAsked
        // unless given); the battle runs until the enemy has a soldier on the field
        public static void Fight(Session s, string sAsked, string sField = null)
        {
            sField = sField ?? sAsked;
            s.Pump(() => GameObject.Find("SelectHero(Clone)/Unlocked/Grid/U0") != null);
            s.Step();
            s.Click("SelectHero(Clone)/Unlocked/Grid/U0");
            AnswerEnterLevelScene(s, sField);
            s.Click("SelectHero(Clone)/FightBtn");
            Xunit.Assert.Equal(sAsked, (string)s.Expect("EnterLevelScene").Value[0]);
            // the server's answer loads the battle scene
            s.Pump(() => Application.loadedLevelName == "battleScene");
            WaitFor(s, () => Started && Soldiers(false).Count > 0);
        }

        // lets up to fSeconds of game time pass until done (a battle's pace, not the network's)
        public static void WaitFor(Session s, System.Func<bool> done, float fSeconds = 60f)
        {
            for (float f = 0; f < fSeconds && !done(); f += 0.5f)
            {
                s.Wait(0.5f);
            }
            Xunit.Assert.True(done(), "not within " + fSeconds + " s of game time");
        }

        // the next RPC of that name once the battle has sent it (within a battle's 180 s)
        public static object[] Sent(Session s, string sName)
        {
            WaitFor(s, () => s.f_server.f_lstRecv.Exists(r => r.Key == sName), 180f);
            return s.Expect(sName).Value;
        }

        public static object Get(object target, string sName)
        {
            Type type = target as Type ?? target.GetType();
            object self = target is Type ? null : target;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(sName, All | BindingFlags.DeclaredOnly);
                if (pi != null) return pi.GetValue(self);
                FieldInfo fi = t.GetField(sName, All | BindingFlags.DeclaredOnly);
                if (fi != null) return fi.GetValue(self);
            }
            throw new MissingMemberException(type.Name, sName);
        }

        public static object Battle
        {
            get { return Get(typeof(SCR_PVPBtn).Assembly.GetType("GameLogic.Scene.BattleScene.CSBattleMgr", true), "f_instance"); }
        }

        public static object Team(bool bPlayer)
        {
            return Get(Battle, bPlayer ? "f_playerTeam" : "f_enemyTeam");
        }

        public static bool Started
        {
            get { return Application.loadedLevelName == "battleScene" && (bool)Get(Battle, "f_bGameStart"); }
        }

        // the team's soldiers on the field, as the battle counts them
        public static List<object> Soldiers(bool bPlayer)
        {
            Type character = typeof(SCR_PVPBtn).Assembly.GetType("GameLogic.ConcretEntity.Character.CSCharacter", true);
            List<object> lst = new List<object>();
            foreach (object o in (IEnumerable)Get(Team(bPlayer), "f_lstFloorMembers"))
            {
                if (character.IsInstanceOfType(o) && !(bool)Get(o, "f_bIsDie")) lst.Add(o);
            }
            return lst;
        }
    }
}
