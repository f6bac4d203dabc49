/*
 * Checks CSTickMgr by calling OnTick by hand with Time.fixedDeltaTime at 20 ms, so each loop step
 * is one 20 ms tick. Each callback logs the step number plus a letter, and Steps turns that log
 * back into the list of steps at which a given letter fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine.Tick;
using UnityEngine;
using Xunit;

namespace Tests.Engine
{
    public class TickTests
    {
        private static List<int> Steps(List<string> log, string sName)
        {
            // Entry "12a" gives step 12 for name "a".
            return log.Where(e => e.EndsWith(sName)).Select(e => int.Parse(e.Substring(0, e.Length - sName.Length))).ToList();
        }

        [Fact]
        public void TicksFireAtTheirIntervalsInOrderAndStopWhenRemovedEvenInsideACallback()
        {
            MainThread.Run(() =>
            {
                Time.fixedDeltaTime = 0.02f;    // one OnTick = 20 ms
                CSTickMgr mgr = new CSTickMgr();
                List<string> log = new List<string>();
                int step = 0;
                CSTick x = null, self = null;
                // a and x are both due at step 2. a was registered first, so its removal of x
                // takes effect before x's turn, and x never fires.
                mgr.RegisterTick(() => { log.Add(step + "a"); if (step == 2) mgr.UnRegisterTick(x); }, 40);
                mgr.RegisterTick(() => log.Add(step + "b"), 40);
                x = mgr.RegisterTick(() => log.Add(step + "x"), 40);     // removed by a, due in the same step
                mgr.RegisterTick(() => log.Add(step + "c"), 50);
                self = mgr.RegisterTick(() => { log.Add(step + "s"); if (step == 3) mgr.UnRegisterTick(self); }, 20);
                // 6000 / 20 = 300 steps. The log shows it at 300 and 600, so a delay longer than
                // one turn of the wheel still keeps its period.
                mgr.RegisterTick(() => log.Add(step + "w"), 6000);      // 300 steps: past one turn of the wheel
                for (step = 1; step <= 600; ++step)
                {
                    mgr.OnTick();
                }

                Assert.Equal(Enumerable.Range(1, 300).Select(k => 2 * k), Steps(log, "a"));
                Assert.Equal(Steps(log, "a"), Steps(log, "b"));
                Assert.All(Steps(log, "a"), k => Assert.True(log.IndexOf(k + "a") < log.IndexOf(k + "b")));
                Assert.Empty(Steps(log, "x"));
                // 50 ms on a 20 ms step: 3, 5, 8, 10 ... the average period stays 50 ms
                Assert.Equal(Enumerable.Range(1, 240).Select(k => (int)Math.Ceiling(k * 2.5)), Steps(log, "c"));
                // s removes itself inside its own callback at step 3 and fires no more.
                Assert.Equal(new[] { 1, 2, 3 }, Steps(log, "s"));
                Assert.Equal(new[] { 300, 600 }, Steps(log, "w"));
            });
        }

        [Fact]
        public void ResetInsideACallbackDropsEveryTickAndTheWheelStartsAgain()
        {
            MainThread.Run(() =>
            {
                Time.fixedDeltaTime = 0.02f;
                CSTickMgr mgr = new CSTickMgr();
                List<string> log = new List<string>();
                int step = 0;
                // p resets at step 3. q is due in the same step after p, and it and the 6000 ms
                // tick r never fire again.
                mgr.RegisterTick(() => { log.Add(step + "p"); if (step == 3) mgr.Reset(); }, 20);
                mgr.RegisterTick(() => log.Add(step + "q"), 20);
                mgr.RegisterTick(() => log.Add(step + "r"), 6000);
                for (step = 1; step <= 400; ++step)
                {
                    mgr.OnTick();
                }
                Assert.Equal("1p 1q 2p 2q 3p", string.Join(" ", log));

                log.Clear();
                // A new 40 ms tick after Reset fires at steps 2 and 4 of the restarted loop,
                // counted from zero again.
                mgr.RegisterTick(() => log.Add(step + "n"), 40);
                for (step = 1; step <= 4; ++step)
                {
                    mgr.OnTick();
                }
                Assert.Equal("2n 4n", string.Join(" ", log));
            });
        }
    }
}
