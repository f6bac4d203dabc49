/*
 * Checks config classes by looking them up by name and driving them through reflection. Cfg finds
 * a class and calls one of its static methods, and Feed registers a small tab-separated table and
 * loads it through that class's own Load. Literals reads the string literals out of a static
 * constructor, so the first test can tell which shipped tables each class opens. Every test runs
 * inside MainThread.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using GameEngine.Loader;
using UnityEngine;
using Xunit;

namespace Tests.Config
{
    /// <summary>
    /// The config classes are internal to GameLogic, so they are called by name. Each rule is fed a
    /// small table through the class's own Load, after its static constructor has read the shipped one;
    /// the keys (9001, T1 ...) are not in the shipped tables.
    /// </summary>
    public class ConfigTests
    {
        /// <summary>
        /// The overload is chosen from the runtime types of the arguments, so passing 9001 picks an
        /// int parameter; a null argument cannot be passed because GetType is called on each one.
        /// </summary>
        private static object Cfg(string sClass, string sMethod, params object[] args)
        {
            Type type = typeof(CSCfgLoad).Assembly.GetType("GameLogic.Config." + sClass, true);
            try
            {
                return type.GetMethod(sMethod, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the config method's own exception with its stack intact, so a failing
                // rule reports its real error rather than the reflection wrapper.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private static object Get(object row, string sProperty)
        {
            return row.GetType().GetProperty(sProperty).GetValue(row);
        }

        /// <summary>
        /// The text must be registered with SetCfgRes before Load is called, because Load reads it
        /// back under the same "Tests/" path.
        /// </summary>
        private static void Feed(string sClass, string sText)
        {
            CSCfgLoad.SetCfgRes("Tests/" + sClass, sText);
            Cfg(sClass, "Load", "Tests/" + sClass);
        }

        // the string literals of a method (ldstr operands)
        private static IEnumerable<string> Literals(MethodBase method)
        {
            // 0x72 is the ldstr opcode, and 0x70 is the top byte of its little-endian four-byte
            // user-string token. Scanning every byte offset can also match inside other operands,
            // so a token that fails to resolve is skipped.
            byte[] il = method.GetMethodBody().GetILAsByteArray();
            for (int i = 0; i + 4 < il.Length; ++i)
            {
                if (il[i] == 0x72 && il[i + 4] == 0x70)
                {
                    string s = null;
                    try { s = method.Module.ResolveString(BitConverter.ToInt32(il, i + 1)); } catch (ArgumentException) { }
                    if (s != null) yield return s;
                }
            }
        }

        [Fact]
        public void EveryConfigClassReadsAShippedTableWithADataRow()
        {
            MainThread.Run(() =>
            {
                List<string> lstFault = new List<string>();
                // Only classes with a static constructor are checked, because that is where the
                // shipped table is read.
                foreach (Type type in typeof(CSCfgLoad).Assembly.GetTypes().Where(t => t.Namespace == "GameLogic.Config" && t.Name.EndsWith("Cfg") && t.TypeInitializer != null))
                {
                    try
                    {
                        // Forces the static constructor to run now. A failing load is recorded as
                        // a fault rather than ending the loop, so one run lists every broken
                        // class.
                        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    }
                    catch (TypeInitializationException ex)
                    {
                        lstFault.Add(type.Name + ": " + ex.InnerException?.GetType().Name + " " + ex.InnerException?.Message);
                    }
                    // the table is the literal the static constructor passes to Load / LoadTxtData
                    List<string> lstName = Literals(type.TypeInitializer).ToList();
                    // Record 0 of LoadTxtData is the type line, so a count of 2 means at least one
                    // data row. A constructor with no string literals is not checked here.
                    if (lstName.Count > 0 && !lstName.Any(s => Resources.Load(s, typeof(TextAsset)) != null && CSCfgLoad.LoadTxtData(s).Count >= 2))
                    {
                        lstFault.Add(type.Name + ": no shipped table with a data row among " + string.Join(", ", lstName));
                    }
                }
                Assert.Empty(lstFault);
            });
        }

        [Fact]
        public void ATwoLevelLookupFindsEachPairAndGivesNullForAMissingLevelOrIndex()
        {
            MainThread.Run(() =>
            {
                // The table has a header line, then a type line, then data rows keyed by level and
                // index. The value 20.5 checks that the third column is read as a float.
                Feed("CSWoodPropertyCfg", "木头等级\t木头下标\t木头血量\nint\tint\tfloat\n9001\t1\t10\n9001\t2\t20.5\n9002\t1\t30\n");
                Func<int, int, object> data = (l, i) => Cfg("CSWoodPropertyCfg", "GetData", l, i);

                Assert.Equal(new object[] { 10f, 20.5f, 30f }, new[] { Get(data(9001, 1), "f_fHp"), Get(data(9001, 2), "f_fHp"), Get(data(9002, 1), "f_fHp") });
                // A missing index on a known level, and a level that is not there at all, both
                // give null rather than throwing.
                Assert.Null(data(9001, 3));
                Assert.Null(data(9003, 1));
            });
        }

        [Fact]
        public void AListColumnIsReadInBracketsOrAsOneBareValueAndAnEmptyCellGivesNoList()
        {
            MainThread.Run(() =>
            {
                // The weight column is declared string in the table but is read into an int array.
                // T1 uses brackets, T2 uses one bare value, and T3 leaves the soldier cell empty.
                Feed("CSBattlefieldSoliderCfg", "关卡ID\t权重比例\t带兵\t基地提升等级\t资源总比例\nstring\tstring\tstring\tfloat\tfloat\n"
                    + "T1\t[3,5]\t[甲,乙]\t1\t100\nT2\t7\t丙\t1\t100\nT3\t1\t\t1\t100\n");
                Func<string, string, object> get = (sId, sProperty) => Get(Cfg("CSBattlefieldSoliderCfg", "GetData", sId), sProperty);

                Assert.Equal(new[] { 3, 5 }, (int[])get("T1", "f_arrWeight"));
                Assert.Equal(new[] { "甲", "乙" }, (string[])get("T1", "f_arrSolider"));
                Assert.Equal(new[] { 7 }, (int[])get("T2", "f_arrWeight"));
                Assert.Equal(new[] { "丙" }, (string[])get("T2", "f_arrSolider"));
                Assert.Null(get("T3", "f_arrSolider"));
            });
        }

        [Fact]
        public void RowsGroupedByAKeyComeBackTogetherWhereverTheyStand()
        {
            MainThread.Run(() =>
            {
                // The two T1 rows are separated by a T2 row, so the grouping cannot depend on rows
                // being next to each other.
                Feed("CSChapterAwardCfg", "关卡ID\t掉落物品\t掉落类型\t掉落数量\nstring\tstring\tint\tint\nT1\t金币\t1\t100\nT2\t金币\t1\t7\nT1\t钻石\t2\t5\n");

                Assert.Equal(new Dictionary<string, int> { { "金币", 100 }, { "钻石", 5 } }, (Dictionary<string, int>)Cfg("CSChapterAwardCfg", "RetChapterAward", "T1"));
                Assert.Equal(new Dictionary<string, int> { { "金币", 7 } }, (Dictionary<string, int>)Cfg("CSChapterAwardCfg", "RetChapterAward", "T2"));
                Assert.False((bool)Cfg("CSChapterAwardCfg", "HasChapterAward", "T9"));
                // An unknown key gives an empty dictionary, not null.
                Assert.Empty((Dictionary<string, int>)Cfg("CSChapterAwardCfg", "RetChapterAward", "T9"));
            });
        }
    }
}
