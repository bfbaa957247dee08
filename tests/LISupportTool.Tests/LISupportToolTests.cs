/*
 * Runs LISupportTool against fake install trees and checks the zip it writes. MakeInstall lays out
 * a temporary tree with a copy of the tool, OpenMenu loads that copy and runs its Main on an STA
 * thread, and Run clicks the chosen radio buttons and START and returns the single zip found.
 * Entries reduces a zip to its sorted file names, so the tests compare only which files were
 * packed for each mode and log filter.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LogistikInterface.Tests
{
    public class LISupportToolTests
    {
        /// <summary>
        /// Makes &lt;tmp&gt;/&lt;id&gt;/jalralia/logistikinterface, all lower case (the tool lower-cases paths before it
        /// opens them), with a copy of the tool in it, and an LI install (exe, INIs, logs) when li is set.
        /// </summary>
        static string MakeInstall(bool li)
        {
            // Each call gets its own unique root, so parallel or repeated runs never share an
            // install; the folders are not deleted afterwards.
            var dir = Path.Combine(Path.GetTempPath(), "lisup_" + Guid.NewGuid().ToString("N"), "jalralia", "logistikinterface");
            Directory.CreateDirectory(Path.Combine(dir, "components"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LISupportTool.exe"), Path.Combine(dir, "LISupportTool.exe"));
            if (li)
            {
                // An empty exe is enough, since only its existence is checked.
                File.WriteAllText(Path.Combine(dir, "logistikinterface.exe"), "");
                File.WriteAllText(Path.Combine(dir, "logistikinterface.ini"), "[General]");
                File.WriteAllText(Path.Combine(dir, "components", "logging.ini"), "[General]");
                Directory.CreateDirectory(Path.Combine(dir, "logs"));
                foreach (var day in new[] { 0, 1, 2 })
                {
                    // This gives day0.sqlog (today), day1.log (yesterday) and day2.sqlog (two days
                    // ago), so the day filters each keep exactly one file.
                    var log = Path.Combine(dir, "logs", "day" + day + (day == 1 ? ".log" : ".sqlog"));
                    File.WriteAllText(log, "log");
                    // Mono's creation time is the earlier of the last write and the status change.
                    File.SetLastWriteTime(log, DateTime.Now.AddDays(-day));
                }
            }
            return dir;
        }

        /// <summary>Runs Program.Main of the tool copied to dir (the tool finds the install from its own
        /// location) and returns its menu.</summary>
        static Form OpenMenu(string dir)
        {
            var tool = Assembly.LoadFile(Path.Combine(dir, "LISupportTool.exe"));
            // Main is static and non-public, and is invoked with no arguments on a new STA thread;
            // the thread is not awaited.
            Gui.StartSta(() => tool.GetType("LISupportTool.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null));
            // The menu is recognised by the text START.
            return Gui.WaitForText("START");
        }

        /// <summary>Clicks the radio buttons given, then START, and returns the zip the tool wrote.</summary>
        static string Run(string dir, params string[] radios)
        {
            var menu = OpenMenu(dir);
            foreach (var radio in radios)
            {
                Gui.On(menu, () => Gui.Find<RadioButton>(menu, radio).PerformClick());
            }
            // The click runs synchronously on the menu's thread, so the zip is already written
            // when this returns.
            Gui.On(menu, () => Gui.Find<Button>(menu, "RunButton").PerformClick());
            var zips = Directory.GetFiles(dir, "*_SupportFile.zip");
            Gui.Close(menu);
            // Single fails the test if the tool wrote no zip or more than one.
            return zips.Single();
        }

        static string[] Entries(string zip)
        {
            using (var archive = ZipFile.OpenRead(zip))
            {
                // Only file names are kept and they are sorted, so folder paths inside the zip and
                // entry order do not matter.
                return archive.Entries.Select(e => Path.GetFileName(e.FullName)).OrderBy(n => n).ToArray();
            }
        }

        [Theory]
        [InlineData("radioButtonModeAll", "day0.sqlog day1.log day2.sqlog directoryoverview.txt fileinformation.txt logging.ini logistikinterface.ini")]
        [InlineData("radioButtonModeConfiguration", "directoryoverview.txt fileinformation.txt logging.ini logistikinterface.ini")]
        [InlineData("radioButtonModeLogs", "day0.sqlog day1.log day2.sqlog directoryoverview.txt fileinformation.txt")]
        public void ZipsTheFilesOfTheModeWithBothReports(string mode, string expected)
        {
            var dir = MakeInstall(true);
            var zip = Run(dir, mode);
            // The name must be a yyyyMMddHHmmss stamp followed by _SupportFile.zip; ParseExact
            // throws otherwise.
            var stamp = DateTime.ParseExact(Path.GetFileName(zip).Replace("_SupportFile.zip", ""), "yyyyMMddHHmmss", null);
            Assert.InRange((DateTime.Now - stamp).TotalMinutes, 0, 1);
            Assert.Equal(expected.Split(' '), Entries(zip));
            // No SupportData working folder may be left beside the install.
            Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(dir), "SupportData")));
        }

        [Theory]
        [InlineData("radioButtonTodayLogs", "day0.sqlog")]
        [InlineData("radioButtonYesterdayLogs", "day1.log")]
        public void LogFilterKeepsTheLogsOfThatDay(string logMode, string log)
        {
            var zip = Run(MakeInstall(true), "radioButtonModeLogs", logMode);
            // Only the log of the chosen day remains next to the two reports: day0.sqlog for
            // today, day1.log for yesterday.
            Assert.Equal(new[] { log, "directoryoverview.txt", "fileinformation.txt" }, Entries(zip));
        }

        [Fact]
        public void FindsTheInstallBesideTheToolsFolder()
        {
            var li = MakeInstall(true);
            // A Tools folder beside the install folder, from which the tool must find the install
            // next to it.
            var tools = Path.Combine(Path.GetDirectoryName(li), "Tools");
            Directory.CreateDirectory(tools);
            File.Move(Path.Combine(li, "LISupportTool.exe"), Path.Combine(tools, "LISupportTool.exe"));
            Assert.Contains("logistikinterface.ini", Entries(Run(tools, "radioButtonModeConfiguration")));
        }

        [Fact]
        public void WithoutAnInstallSaysThatTheFolderWasNotFound()
        {
            var dir = MakeInstall(false);
            var menu = OpenMenu(dir);
            // Queued with BeginInvoke, because the click opens a modal box that would otherwise
            // block this call.
            menu.BeginInvoke((Action)(() => Gui.Find<Button>(menu, "RunButton").PerformClick()));
            Gui.Close(Gui.WaitForText("Logistics Interface directory was not found!"));
            Gui.Close(menu);
            // A missing install is reported in the box only, with no exception log and no zip.
            Assert.False(File.Exists(Path.Combine(dir, "SupportException.log")));
            Assert.Empty(Directory.GetFiles(dir, "*.zip"));
        }
    }
}
