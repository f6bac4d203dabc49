/*
 * Tests the game's battle rules on its internal classes through reflection: T resolves a type by
 * full name, Call invokes a method and fills in trailing defaults, and Get and Set reach a
 * property or field by name, either on a Type for statics or on an instance. Every test runs on
 * MainThread and first calls StartBattle, which fills the static ms_mgr that Team, Soldier and
 * Wall rely on. Each test then places soldiers or walls at chosen x positions and checks deaths,
 * population, target choice and the game-over flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using GameLogic.Framework;
using UnityEngine;
using Xunit;

namespace Tests.Battle
{
    /// <summary>
    /// A battle on field 普通1_1 as the game builds it: the two teams of CSBattleMgr, the forts of the
    /// field's BattlefieldCfg rows (CSBattleMgr.InitBuilding), a team wall from CSPrefabMgr.CreateWall
    /// and soldiers from CSBattleMgr.RecruitSoldiers, on prefabs registered as the scene loader does.
    /// The battle classes are internal to GameLogic, so they are reached by name.
    /// </summary>
    public class BattleTests
    {
        /// <summary>
        /// Any public type of GameLogic gives the assembly, and internal types are then looked up
        /// in it by full name.
        /// </summary>
        private static readonly Assembly ms_game = typeof(CSDll2Unity).Assembly;

        private static Type T(string sName)
        {
            return ms_game.GetType(sName, true);
        }

        // a method by name whose leading parameters take args; the rest take their defaults
        private static object Call(object target, string sMethod, params object[] args)
        {
            // A Type target reaches static members with a null instance; the method used is the
            // first one GetMethods returns whose name matches and whose parameters Fits accepts,
            // and First throws when none does.
            Type type = target as Type ?? target.GetType();
            MethodInfo mi = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .First(m => m.Name == sMethod && Fits(m.GetParameters(), args));
            ParameterInfo[] pars = mi.GetParameters();
            // Every missing trailing argument takes its declared default: with two arguments given
            // to a method of four parameters, slots 2 and 3 take their defaults.
            object[] all = pars.Select((p, i) => i < args.Length ? args[i] : p.DefaultValue).ToArray();
            try
            {
                return mi.Invoke(target is Type ? null : target, all);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the game's own exception with its stack trace, so a test fails on that
                // exception and not on TargetInvocationException; the throw after it is never
                // reached.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static bool Fits(ParameterInfo[] pars, object[] args)
        {
            // A null argument matches any parameter, and a by-ref parameter takes any argument;
            // otherwise the runtime type must fit, so a boxed int does not fit a float parameter,
            // which is why the tests pass 0f and 100000f.
            return pars.Length >= args.Length && pars.Skip(args.Length).All(p => p.HasDefaultValue)
                && args.Select((a, i) => a == null || pars[i].ParameterType.IsInstanceOfType(a) || pars[i].ParameterType.IsByRef).All(b => b);
        }

        private static object Get(object target, string sName)
        {
            Type type = target as Type ?? target.GetType();
            object self = target is Type ? null : target;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            // Using DeclaredOnly at each step up the base chain finds private members declared on
            // a base class; at each level a property is tried before a field.
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(sName, all | BindingFlags.DeclaredOnly);
                if (pi != null) return pi.GetValue(self);
                FieldInfo fi = t.GetField(sName, all | BindingFlags.DeclaredOnly);
                if (fi != null) return fi.GetValue(self);
            }
            throw new MissingMemberException(type.Name, sName);
        }

        private static void Set(object target, string sName, object value)
        {
            Type type = target as Type ?? target.GetType();
            object self = target is Type ? null : target;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(sName, all | BindingFlags.DeclaredOnly);
                if (pi != null && pi.CanWrite) { pi.SetValue(self, value); return; }
                FieldInfo fi = t.GetField(sName, all | BindingFlags.DeclaredOnly);
                if (fi != null) { fi.SetValue(self, value); return; }
            }
            throw new MissingMemberException(type.Name, sName);
        }

        private static GameObject Prefab(string sName, bool bAnimation = false)
        {
            // Every prefab gets a child named Title; only names ending in Wall get an Animation,
            // so Wall and EnemyWall get one while Fort and PlayerWallCollide do not.
            GameObject go = new GameObject(sName);
            new GameObject("Title").transform.parent = go.transform;
            if (bAnimation) go.AddComponent<Animation>();
            return go;
        }

        private static object ms_mgr;

        // both teams with their forts (player at x -30, enemy at x 30), on the shared battle manager
        private static void StartBattle()
        {
            UnityHost.Reset();
            new GameObject("Dll2Unity").AddComponent<SCR_Dll2Unity>();
            new GameObject("AccountData").AddComponent<GameLogic.Scene.SCR_AccountDataMgr>();
            new GameObject("APathFinding").AddComponent<AstarPath>();
            new GameObject("TickMgr").AddComponent<SCR_TickMgr>();
            GameObject goCamera = new GameObject("Main Camera");
            // Camera.main looks for the MainCamera tag; placed at (0, 20, -20) and turned toward
            // the origin, the camera looks down on the battle line along x.
            goCamera.tag = "MainCamera";
            goCamera.AddComponent<Camera>();
            goCamera.transform.position = new Vector3(0, 20, -20);
            goCamera.transform.LookAt(Vector3.zero);
            new GameObject("MiniMap").AddComponent<GameLogic.UI.RoadSignAndMiniMap.SCR_MiniMapController>();
            UnityHost.Step(0.02f);
            Activator.CreateInstance(T("GameLogic.Engine.ActionLimit.CSActionLimits"));    // as SCR_GameMain.Start
            Set(T("GameLogic.Scene.CSSceneMgr"), "f_sCurFieldId", "普通1_1");
            // This is set again in every StartBattle because it is static and the targeting test
            // leaves it false.
            Set(T("GameLogic.AI.CheckTarget.CSCheckTarget"), "ms_bCheckFort", true);

            object prefabs = Get(T("GameLogic.Common.CSPrefabMgr"), "f_instance");
            // The prefab manager is reached through the static f_instance, so registrations from
            // an earlier test are cleared first.
            Call(prefabs, "ClearDicPrefabs");
            UnityHost.CreatingAssets = true;
            Call(prefabs, "AddCharacterPrefab", Prefab("Soldier"), "Soldier", 0);
            foreach (string sName in new[] { "Fort", "Wall", "EnemyWall", "PlayerWallCollide", "EnemyWallCollide" })
            {
                Call(prefabs, "AddPrefab", Prefab(sName, sName.EndsWith("Wall")), sName, 0, -1);
            }
            UnityHost.CreatingAssets = false;

            Type teamType = T("GameLogic.Scene.BattleScene.CSTeam");
            ms_mgr = Get(T("GameLogic.Scene.BattleScene.CSBattleMgr"), "f_instance");
            // Both teams exist before either Init runs, since each Init is given the other team.
            object player = Activator.CreateInstance(teamType, new object[] { true }), enemy = Activator.CreateInstance(teamType, new object[] { false });
            Call(player, "Init", enemy);
            Call(enemy, "Init", player);
            Set(ms_mgr, "m_playerTeam", player);
            Set(ms_mgr, "m_enemyTeam", enemy);
            // The list type is built at run time because its element type, CSBaseSufferer, is
            // internal.
            Set(ms_mgr, "m_lstNeutrality", Activator.CreateInstance(typeof(List<>).MakeGenericType(T("GameLogic.Fight.Sufferer.CSBaseSufferer"))));
            Set(ms_mgr, "f_bGameOver", false);
            Call(ms_mgr, "InitBuilding", false);
        }

        private static object Team(bool bPlayer)
        {
            return Get(ms_mgr, bPlayer ? "f_playerTeam" : "f_enemyTeam");
        }

        /// <summary>
        /// Returns the first entry of the list that RecruitSoldiers gives back for "原型兵".
        /// </summary>
        private static object Soldier(bool bPlayer, float fX)
        {
            // at fX itself, not relative to the fort
            return ((System.Collections.IList)Call(ms_mgr, "RecruitSoldiers", "原型兵", 1, new Vector3(fX, 0, 0), bPlayer, false))[0];
        }

        // the team's own wall (not a house wall), standing at fX, as its creator activates it
        private static object Wall(bool bPlayer, float fX)
        {
            // Invoke is used instead of Call so the args array stays in hand: reflection writes
            // the by-ref first parameter back into args[0], the wall's GameObject, which is then
            // activated.
            object[] args = { null, new Vector3(fX, 0, 0), new GameObject("WallRoot").transform, Team(bPlayer), 0f, 0f, 0 };
            object wall = T("GameLogic.Common.CSPrefabMgr").GetMethod("CreateWall").Invoke(null, args);
            ((GameObject)args[0]).SetActive(true);
            return wall;
        }

        private static void Kill(object sufferer)
        {
            // 100000 is used as a blow large enough to kill the soldiers, walls and forts these
            // tests build.
            Call(sufferer, "Hurt", null, Vector3.zero, Vector3.zero, 0f, true, 100000f);
        }

        private static object Target(object attacker)
        {
            object found = null;
            Type delegateType = T("GameLogic.AI.CheckTarget.CSCheckTarget+OnChecktargetDelegate");
            // CheckAttackTarget answers through a callback of the internal OnChecktargetDelegate
            // type, built here over the closure's Invoke; if it never calls back, found stays
            // null.
            Action<object> take = o => found = o;
            Call(T("GameLogic.AI.CheckTarget.CSCheckTarget"), "CheckAttackTarget", attacker, Delegate.CreateDelegate(delegateType, take, take.GetType().GetMethod("Invoke")));
            return found;
        }

        [Fact]
        public void ASoldierHurtBelowZeroHpDiesAndLeavesItsTeamsPopulation()
        {
            MainThread.Run(() =>
            {
                StartBattle();
                object soldier = Soldier(true, 0f);
                Soldier(true, 1f);
                Assert.Equal(2, Get(Team(true), "f_uCurPopulation"));

                object property = Get(soldier, "f_Property");
                float fHp = (float)Get(property, "m_fCurHP"), fBlock = (float)Get(property, "m_fAvdio");
                // The hits assume m_fAvdio is taken off each blow: with 100 HP and 5 blocked, a
                // hit of 104 leaves 1 HP, and then a hit of 7 takes it to -1.
                Call(soldier, "Hurt", null, Vector3.zero, Vector3.zero, 0f, true, fHp - 1f + fBlock);
                Assert.False((bool)Get(soldier, "f_bIsDie"));
                Call(soldier, "Hurt", null, Vector3.zero, Vector3.zero, 0f, true, 2f + fBlock);

                Assert.True((bool)Get(soldier, "f_bIsDie"));
                Assert.Equal(1, Get(Team(true), "f_uCurPopulation"));
                Assert.DoesNotContain(soldier, ((System.Collections.IEnumerable)Get(Team(true), "f_lstFloorMembers")).Cast<object>());
            });
        }

        [Fact]
        public void TargetIsTheNearestLiveEnemyInViewThenTheWallThenTheFort()
        {
            MainThread.Run(() =>
            {
                StartBattle();
                object wall = Wall(true, -20f);
                // Seen from the attacker at x 10, near is 10 away, far 20, the wall at -20 is 30
                // and the player fort at -30 is 40, so each kill moves the target one step back.
                object far = Soldier(true, -10f), near = Soldier(true, 0f);
                object attacker = Soldier(false, 10f);
                UnityHost.Step(0.02f);

                Assert.Same(near, Target(attacker));
                Kill(near);
                Assert.Same(far, Target(attacker));
                Kill(far);
                Assert.Same(wall, Target(attacker));
                Kill(wall);
                Assert.Same(Get(Team(true), "f_fort"), Target(attacker));
                // With forts no longer counted, no target remains once the soldiers and the wall
                // are dead.
                Set(T("GameLogic.AI.CheckTarget.CSCheckTarget"), "ms_bCheckFort", false);
                Assert.Null(Target(attacker));
            });
        }

        [Fact]
        public void AFortsDeathEndsTheBattle()
        {
            MainThread.Run(() =>
            {
                StartBattle();
                int uDie = 0;
                SCR_Dll2Unity.OnDieDelegate onDie = () => uDie++;
                SCR_Dll2Unity.OnDieEvent += onDie;
                try
                {
                    Set(ms_mgr, "f_bGameStart", true);
                    Kill(Get(Team(false), "f_fort"));

                    Assert.True((bool)Get(Get(Team(false), "f_fort"), "f_bIsDie"));
                    Assert.Equal(1, uDie);
                    Assert.True((bool)Get(ms_mgr, "f_bGameOver"));
                    Assert.False((bool)Get(ms_mgr, "f_bGameStart"));
                }
                finally
                {
                    // OnDieEvent is static, so the handler is removed even when an assertion
                    // fails, which keeps it out of later tests.
                    SCR_Dll2Unity.OnDieEvent -= onDie;
                }
            });
        }
    }
}
