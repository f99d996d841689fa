/*
 * Runs this assembly's tests in-process and one at a time, prints one line per result and a
 * summary, and returns 0 only when at least one test passed and none failed. A background watchdog
 * shares the current test name and its start tick with the runner callbacks. If any single test
 * exceeds the timeout, the watchdog prints the summary and ends the process, counting the hung
 * test as failed.
 */
using System;
using System.Threading;
using Xunit;
using Xunit.Runners;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORVABEX.Tests
{
    // Runs the tests in-process, so that this assembly is the entry assembly that Form1() reads its
    // language resources from. A test that runs longer than TestTimeout ends the run.
    static class Program
    {
        /// <summary>
        /// The limit is in milliseconds and applies to each test separately, measured from when
        /// that test starts.
        /// </summary>
        const int TestTimeout = 60000;

        static int Main()
        {
            int passed = 0, failed = 0;
            string current = null;
            int started = Environment.TickCount;
            var done = new ManualResetEvent(false);
            var watchdog = new Thread(() =>
            {
                while (!done.WaitOne(1000))
                {
                    // Checked once a second. Subtracting tick counts gives the elapsed time even
                    // across the sign wrap of Environment.TickCount.
                    if (current != null && Environment.TickCount - started > TestTimeout)
                    {
                        Console.WriteLine("TIMEOUT " + current);
                        Console.WriteLine("{0} passed, {1} failed", passed, failed + 1);
                        // The hung test cannot be stopped from here, so the whole process exits
                        // with code 1.
                        Environment.Exit(1);
                    }
                }
            }) { IsBackground = true };
            watchdog.Start();

            // WithoutAppDomain keeps the tests in this process, so this assembly is the one Form1
            // loads its resources from.
            using (var runner = AssemblyRunner.WithoutAppDomain(typeof(Program).Assembly.Location))
            {
                // Resetting the start tick for each test makes the timeout apply per test, not to
                // the whole run.
                runner.OnTestStarting = info => { current = info.TestDisplayName; started = Environment.TickCount; };
                runner.OnTestPassed = info => { passed++; Console.WriteLine("ok   {0} ({1:0.0} s)", info.TestDisplayName, info.ExecutionTime); };
                runner.OnTestFailed = info =>
                {
                    failed++;
                    Console.WriteLine("FAIL {0}: {1}{2}{3}", info.TestDisplayName, info.ExceptionMessage, Environment.NewLine, info.ExceptionStackTrace);
                };
                runner.OnExecutionComplete = info => done.Set();
                runner.Start(parallel: false);
                done.WaitOne();
                // The completion event can fire before the runner is idle, so Status is polled
                // until it is before the using block disposes the runner.
                while (runner.Status != AssemblyRunnerStatus.Idle)
                    Thread.Sleep(100);
            }
            Console.WriteLine("{0} passed, {1} failed", passed, failed);
            // A run with no passed tests also returns 1, so an empty or undiscovered test set is
            // not reported as success.
            return (failed == 0 && passed > 0) ? 0 : 1;
        }
    }
}
