/*
 * Runs DelayedLauncher's entry point in this process through Gui.RunMain. A valid delay must hold
 * the call for that many seconds and then start the target. A delay of 0, 61 or a non-number must
 * show the range message, and the call ends once that box is closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace LogistikInterface.Tests
{
    public class DelayedLauncherTests
    {
        static void RunMain(params string[] args)
        {
            Gui.RunMain("DelayedLauncher", "DelayedLauncher.DelayedLauncher", args);
        }

        [Fact]
        public void StartsTheProgramAfterTheGivenSeconds()
        {
            var dir = Path.Combine(Path.GetTempPath(), "dl_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var marker = Path.Combine(dir, "started");
            var script = Path.Combine(dir, "target.sh");
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + marker + "'\n");
            Process.Start("chmod", "+x '" + script + "'").WaitForExit();

            var watch = Stopwatch.StartNew();
            RunMain("2", script);
            var returned = watch.Elapsed.TotalSeconds;
            Gui.WaitUntil(() => File.Exists(marker), 10000, "target started");

            // With "2" seconds the call must return between 1.9 and 3.5 seconds, which leaves room
            // for a slow start.
            Assert.InRange(returned, 1.9, 3.5);
        }

        [Theory]
        [InlineData("0")]
        [InlineData("61")]
        [InlineData("abc")]
        public void RefusesSecondsOutsideOneToSixty(string seconds)
        {
            var self = typeof(DelayedLauncherTests).Assembly.Location;
            // The test assembly is a target that is never meant to run; RunMain goes on a separate
            // STA thread so this thread can find and close the box.
            var thread = Gui.StartSta(() => RunMain(seconds, self));
            var box = Gui.WaitForText("Bad value for seconds. Has to be between 1 and 60 (including).");
            Gui.Close(box);
            Assert.True(thread.Join(5000));
        }
    }
}
