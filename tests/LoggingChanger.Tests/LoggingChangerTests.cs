/*
 * Tests the Logging-Changer tool in LI installs laid out by LiHost. The command-line mode runs as
 * a separate mono process with arguments and is judged by its single reply line and by State. The
 * window mode runs through Main in this process, with the working directory set to the install.
 * Restart and logging tests start real LIs and stop them by having the probe click buttonExit.
 * State packs the three INI values the tool switches into one string, so each change can be
 * checked in one assertion.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// 008 in an LI install laid out by LiHost: the tool sits in the LI's folder and runs there (it
    /// edits LogistikInterface.ini and components/Logging.ini of its working directory). The command
    /// line runs as its own process, the window in this process. One class: the window's restart
    /// would end any process named LogistikInterface, so nothing runs beside it.
    /// </summary>
    public class LoggingChangerTests
    {
        /// <summary>
        /// The probe writes this prefix on each LI start, so counting it tells the starts apart.
        /// </summary>
        private const string Running = "msg;running;main_F0E54FF3;2;";
        /// <summary>
        /// The key as it is spelled in LogistikInterface.ini.
        /// </summary>
        private const string CopyList = "CommaSeperatedListOfComponentsToGetAllMessagesInCopy";

        /// <summary>An install with MainGui, the probe, and Logging with its shipped INI (FolderPath=log, the folder made).</summary>
        private static LiHost Install(string copyList, string loggingActivate, int port = 0)
        {
            // Installs MainGui, the probe and Logging, with the main INI's copy list as given.
            var li = new LiHost(LiHost.MainIni(port, copyList), "MainGui", LiHost.ProbeDll, "Logging");
            // Sets LoggingActivate in the shipped Logging.ini.
            LIStaticHelpers.writeIniStringItem(Path.Combine(li.Folder, "components", "Logging.ini"), "General", "LoggingActivate", loggingActivate);
            // FolderPath=log points at this folder, so it must exist.
            Directory.CreateDirectory(Path.Combine(li.Folder, "log"));
            // The tool is copied into the LI folder, as it edits the INIs of its working
            // directory.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logging-Changer.exe"), Path.Combine(li.Folder, "Logging-Changer.exe"));
            return li;
        }

        /// <summary>Runs the tool in the LI's folder, with the LI's environment (a restarted LI inherits it), and returns its reply line.</summary>
        private static string Run(LiHost li, params string[] args)
        {
            // The arguments are joined with spaces, so an argument containing a space would be
            // split; paths are therefore passed in Base64, which contains no spaces.
            var info = new ProcessStartInfo("mono", "Logging-Changer.exe " + string.Join(" ", args))
            {
                WorkingDirectory = li.Folder, UseShellExecute = false, RedirectStandardOutput = true
            };
            info.EnvironmentVariables["LI_UNATTENDED"] = "1";
            info.EnvironmentVariables["HOME"] = Path.Combine(li.Folder, "Home");
            // Lets mono resolve file names regardless of case.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var tool = Process.Start(info))
            {
                // one line: a restarted LI inherits the output and holds it open
                var reply = tool.StandardOutput.ReadLine();
                // The tool must end within 60 seconds; its reply has already been read.
                Assert.True(tool.WaitForExit(60000));
                return reply;
            }
        }

        private static string Ini(LiHost li, string file, string key)
        {
            // "(missing)" stands out in State when a key is absent.
            return LIStaticHelpers.getIniStringItem(Path.Combine(li.Folder, file), "General", key, "(missing)");
        }

        /// <summary>The copy list, detailed logging and LoggingActivate, joined by '|'.</summary>
        private static string State(LiHost li)
        {
            // For example "MainGui,probe,Logging|True|True" after enabling.
            return Ini(li, "LogistikInterface.ini", CopyList) + "|" + Ini(li, "LogistikInterface.ini", "EnabledDetailedLoggingTrueOrFalse") + "|" +
                Ini(li, Path.Combine("components", "Logging.ini"), "LoggingActivate");
        }

        private static string Base64(string text)
        {
            // UTF-8 keeps characters such as ä intact through the round trip.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        [Fact]
        public void Query_PrintsValidityStateAndTheFolderInBase64()
        {
            using (var li = Install("MainGui Logging", "True"))
            {
                // The reply is "-query", then whether the INIs are valid, then whether logging is
                // on, then the folder in Base64 ("log" here).
                Assert.Equal("-query True True " + Base64("log"), Run(li, "-query"));
                // Without FolderPath the folder part of the reply is empty.
                li.WriteComponentIni("Logging", "[General]\nLoggingActivate=True\n");
                Assert.Equal("-query True True ", Run(li, "-query"));
                File.Delete(Path.Combine(li.Folder, "components", "Logging.ini"));
                // Without Logging.ini both values are False.
                Assert.Equal("-query False False ", Run(li, "-query"));
            }
        }

        [Fact]
        public void EnableDisableAndSetLogPath_RewriteTheInisAndPrintWhatWasDone()
        {
            using (var li = Install("MainGui probe", "False"))
            {
                // The reply lists what was done in its own order, -enable before -setLogPath,
                // whatever the order of the arguments.
                Assert.Equal("-enable -setLogPath", Run(li, "-setLogPath", Base64("/tmp/Log Ordner ä"), "-enable"));
                // Enabling turns the space-separated copy list into a comma-separated one with
                // Logging appended.
                Assert.Equal("MainGui,probe,Logging|True|True", State(li));
                Assert.Equal("/tmp/Log Ordner ä", Ini(li, Path.Combine("components", "Logging.ini"), "FolderPath"));

                // enable wins over disable; a half-enabled state is completed
                li.WriteComponentIni("Logging", "[General]\nLoggingActivate=False\nFolderPath=/x\n");
                // Only -enable is reported when both flags are given.
                Assert.Equal("-enable", Run(li, "-disable", "-enable"));
                Assert.Equal("MainGui,probe,Logging|True|True", State(li));

                Assert.Equal("-disable", Run(li, "-disable"));
                // Disabling removes Logging from the list again.
                Assert.Equal("MainGui,probe|False|False", State(li));
            }
        }

        [Fact]
        public void InvalidIniOrPath_PrintsFalseAndChangesNothing()
        {
            using (var li = Install("MainGui", "False"))
            {
                // A path that is not Base64 is refused as a whole, so -enable does not run either.
                Assert.Equal("False", Run(li, "-enable", "-setLogPath", "not*base64"));
                // -setLogPath with no path after it is refused as well.
                Assert.Equal("False", Run(li, "-enable", "-setLogPath"));
                li.WriteComponentIni("Logging", "[General]\nFolderPath=/x\n");
                // Logging.ini without LoggingActivate is refused.
                Assert.Equal("False", Run(li, "-enable"));
                // None of the refused calls changed anything: the list is untouched and
                // LoggingActivate is still absent.
                Assert.Equal("MainGui|false|(missing)", State(li));
            }
        }

        [Fact]
        public void Restart_EndsTheLiOfItsOwnFolderAndStartsItAgain()
        {
            // Two ports, so both LIs can run at once.
            int port = LiHost.FreePort(), otherPort = LiHost.FreePort();
            using (var li = Install("LIUnitTest", "False", port))
            using (var other = Install("LIUnitTest", "False", otherPort))
            {
                // A second LI in another folder must survive the restart.
                other.Start(true);
                li.Start(true);
                li.WaitForFileText(LiHost.ProbeLog, Running);
                other.WaitForFileText(LiHost.ProbeLog, Running);
                try
                {
                    Assert.Equal("-restart", Run(li, "-restart"));
                    // The LI's error output is shown if it does not exit.
                    Assert.True(li.WaitForExit(), li.Stderr);
                    // Three pieces mean the marker occurred twice, once for each start.
                    Gui.WaitUntil(() => li.ReadFile(LiHost.ProbeLog).Split(new[] { Running }, StringSplitOptions.None).Length == 3, 60000, "second start");
                    Assert.False(other.Process.HasExited);
                }
                finally
                {
                    // Errors while ending the restarted LI are ignored, so they cannot hide the
                    // test's own result.
                    try { EndLi(port); } catch { }
                }
            }
        }

        [Fact]
        public void Enable_ThenAnLiStart_MakesLoggingWriteItsLog()
        {
            int port = LiHost.FreePort();
            using (var li = Install("LIUnitTest", "False", port))
            {
                // Enabled before the start, so the LI loads Logging with logging on.
                Assert.Equal("-enable", Run(li, "-enable"));
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, Running);
                try
                {
                    // a message between two others reaches the log only as the copy the list gives Logging
                    Probe(port, "unitTestSubmit", new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, "toLog", new LIMessageCommandVersion(1, 0), LIMessageKind.Information, 1));
                    // Polls the .sqlog files in the log folder until one holds a message with
                    // command toLog.
                    Gui.WaitUntil(() => Directory.GetFiles(Path.Combine(li.Folder, "log"), "*_LogistikInterface.sqlog").Any(f => Logged(f, "toLog") > 0), 30000, "message logged");
                }
                finally { EndLi(port); }
            }
        }

        /// <summary>The rows of the log's view_message with the command; 0 while the file is no database yet.</summary>
        private static long Logged(string file, string commandName)
        {
            try
            {
                // Any file matching the pattern is opened, even before the LI has made it a
                // database.
                using (var connection = new SqliteConnection("Data Source=" + file))
                {
                    connection.Open();
                    using (var command = new SqliteCommand("SELECT COUNT(*) FROM view_message WHERE command_name = @name", connection))
                    {
                        command.Parameters.AddWithValue("@name", commandName);
                        // COUNT(*) comes back from SQLite as a long.
                        return (long)command.ExecuteScalar();
                    }
                }
            }
            catch (SqliteException) { return 0; }
        }

        /// <summary>Has the probe of the LI on the port submit a message or click a control.</summary>
        private static void Probe(int port, string command, object data)
        {
            // The message is sent to the LI listening on the port and addressed to LIUnitTest;
            // SendTelegram has to return 0.
            Assert.Equal(0, LiHost.SendTelegram(port, new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, command,
                new LIMessageCommandVersion(1, 0), LIMessageKind.Request, data).getXmlVersionOfNode()));
        }

        private static void EndLi(int port)
        {
            // The probe clicks the LI's buttonExit, which ends the LI.
            Probe(port, "unitTestClick", "buttonExit");
        }

        /// <summary>Starts the window through Main in the LI's folder and returns it.</summary>
        private static Form Open(LiHost li)
        {
            // Changes the directory for the whole process; the caller has to restore it.
            Directory.SetCurrentDirectory(li.Folder);
            Gui.StartSta(() => Gui.RunMain("Logging-Changer", "Logging_Changer.Program"));
            // The window is recognised by its text "Logging-Changer".
            return Gui.WaitForText("Logging-Changer");
        }

        private static void ClickAndWaitForExit(Form form, string button)
        {
            // The button must be enabled before it is clicked.
            Assert.True(Gui.On(form, () => Gui.Find<Button>(form, button).Enabled));
            // Queued, because the click closes the window.
            Gui.On(form, () => form.BeginInvoke((Action)(() => Gui.Find<Button>(form, button).PerformClick())));
            // The window counts as closed once it is disposed or hidden.
            Gui.WaitUntil(() => form.IsDisposed || !Gui.On(form, () => form.Visible), 15000, "window closed");
        }

        [Fact]
        public void Window_OnAndOffSwitchAllThreeValues_FolderButtonSetsTheFolder_AMissingKeyShowsTheError()
        {
            // Saved so that the finally block can restore it, as Open changes it.
            var cwd = Directory.GetCurrentDirectory();
            using (var li = Install("MainGui", "False"))
            {
                try
                {
                    var form = Open(li);
                    // With logging off, the off button is disabled.
                    Assert.False(Gui.On(form, () => Gui.Find<Button>(form, "offBtn").Enabled));
                    ClickAndWaitForExit(form, "onBtn");
                    // On switches all three values and appends Logging to the copy list.
                    Assert.Equal("MainGui,Logging|True|True", State(li));

                    form = Open(li);
                    ClickAndWaitForExit(form, "offBtn");
                    Assert.Equal("MainGui|False|False", State(li));

                    form = Open(li);
                    // Queued, because the button opens a modal folder dialog.
                    Gui.On(form, () => form.BeginInvoke((Action)(() => Gui.Find<Button>(form, "chooseFolderBtn").PerformClick())));
                    // Picks the LI folder in the dialog.
                    Gui.ChooseFolderInDialog(li.Folder);
                    Gui.WaitUntil(() => Ini(li, Path.Combine("components", "Logging.ini"), "FolderPath") == li.Folder, 15000, "folder written");
                    // Choosing a folder leaves the error label empty.
                    Assert.Equal("", Gui.Text(form, "errorTextLabel").Trim());
                    Gui.Close(form);

                    var loggingIni = Path.Combine(li.Folder, "components", "Logging.ini");
                    // Removes the LoggingActivate key from Logging.ini.
                    File.WriteAllLines(loggingIni, File.ReadAllLines(loggingIni).Where(line => !line.StartsWith("LoggingActivate")));
                    form = Open(li);
                    Assert.Equal("Error occured", Gui.Text(form, "errorTextLabel"));
                    // With the key missing, both switch buttons are disabled.
                    Assert.False(Gui.On(form, () => Gui.Find<Button>(form, "onBtn").Enabled || Gui.Find<Button>(form, "offBtn").Enabled));
                    Gui.Close(form);
                }
                finally { Directory.SetCurrentDirectory(cwd); }
            }
        }
    }
}
