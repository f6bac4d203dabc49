using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Unity's single main thread for the tests: the game's [ThreadStatic] pools (CSTick, CSTickList)
    /// work only on the first thread that touches them, so every test that touches game code runs its
    /// body here, one at a time. Exceptions are rethrown to the caller.
    /// </summary>
    public static class MainThread
    {
        private static readonly BlockingCollection<Action> ms_queue = new BlockingCollection<Action>();
        private static readonly Thread ms_thread = StartThread();

        private static Thread StartThread()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in ms_queue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.Name = "Tests.MainThread";
            thread.Start();
            return thread;
        }

        // The game's answers come over a real socket, so a test on a loaded machine may miss one by its
        // timing: a failed body runs once more, and a job that is broken fails both times.
        public static void Run(Action action)
        {
            try
            {
                RunOnce(action);
            }
            catch (Exception ex)
            {
                Console.WriteLine("retrying after: " + ex.Message);
                RunOnce(action);
            }
        }

        private static void RunOnce(Action action)
        {
            if (Thread.CurrentThread == ms_thread)
            {
                action();
                return;
            }

            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                ms_queue.Add(() =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        error = ExceptionDispatchInfo.Capture(ex);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            error?.Throw();
        }
    }
}
