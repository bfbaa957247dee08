/*
 * Checks the Logging plug-in end to end. Each test builds an LI install with a Logging INI made of
 * the defaults below plus overrides, starts it, has the probe submit messages through the LI's TCP
 * listener, ends the LI through the probe and then reads what Logging wrote. The message log is
 * read as SQLite rows of view_message and the customer log as plain text. Submitting waits for
 * "msg;running;" in the probe's file, and reading waits for Exit, so the files are complete when
 * checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// The LI run as its own process (LiHost) with MainGui, the probe plug-in LIUnitTest (it logs what
    /// it receives to LIUnitTest.txt and submits messages on request over TCP) and Logging, which gets
    /// a copy of every message; its folders are relative, so they lie in the LI's folder.
    /// </summary>
    public class LoggingTests
    {
        /// <summary>
        /// Defaults: the message log on in the folder log, no lists, no cleanup, a new file after
        /// 100000 rows, a stopped start instead of a notice for a missing folder, notices sent to
        /// the probe; the customer log off, in the folder customer. Both sections use the same key
        /// names.
        /// </summary>
        private static readonly string[] Ini = {
            "[General]", "LoggingActivate=True", "FolderPath=log", "BlacklistActivate=False", "WhitelistActivate=False",
            "DeleteOldLogsAfterDays=0", "NumberOfFilesToKeep=0", "StartNewFileAfterNumberOfMessages=100000",
            "ShowOsdForNonExistingLogPathInsteadNotRunning=False", "OSDComponent=LIUnitTest",
            "[Customer]", "LoggingActivate=False", "FolderPath=customer" };

        /// <summary>An LI listening on port with the Logging INI above, each "Key=Value" override replacing
        /// its key's line; the folders log and customer exist.</summary>
        private static LiHost Start(int port, params string[] overrides)
        {
            // Logging is in the copy list, so it gets a copy of every message; MainGui comes from
            // the build and the probe from its path.
            var li = new LiHost(LiHost.MainIni(port, "Logging"), "MainGui", LiHost.ProbeDll, "Logging");
            // An override replaces every line that starts with its key, in both sections:
            // "LoggingActivate=True" also turns the [Customer] log on, and "FolderPath=missing"
            // points both logs at missing. Section headers hold no '=' and are kept.
            li.WriteComponentIni("Logging", string.Join("\n", Ini.Select(l =>
                overrides.FirstOrDefault(o => l.Contains("=") && o.StartsWith(l.Substring(0, l.IndexOf('=') + 1))) ?? l)) + "\n");
            // Both folders exist before the start; tests about a missing folder delete one or
            // point FolderPath elsewhere.
            Directory.CreateDirectory(Path.Combine(li.Folder, "log"));
            Directory.CreateDirectory(Path.Combine(li.Folder, "customer"));
            return li;
        }

        /// <summary>Has the probe submit msg inside the LI (so both messages are routed there).</summary>
        private static void Submit(int port, string command, object data, LIMessageKind kind = LIMessageKind.Information)
        {
            // msg is the inner message the probe is to submit. It travels as the data of an
            // unitTestSubmit request, and the LI routes both, so each call adds two messages to
            // the log, the outer and then the inner.
            var msg = new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, command, new LIMessageCommandVersion(1, 0), kind, data);
            // The test expects the reply byte 0 for the telegram.
            Assert.Equal(0, LiHost.SendTelegram(port, new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, "unitTestSubmit",
                new LIMessageCommandVersion(1, 0), LIMessageKind.Request, msg).getXmlVersionOfNode()));
        }

        private static void Exit(int port, LiHost li)
        {
            // The probe clicks buttonExit on request; the LI's stderr is the failure text if the
            // process does not exit in time.
            Submit(port, "unitTestClick", "buttonExit");
            Assert.True(li.WaitForExit(), li.Stderr);
        }

        private static string[] Files(LiHost li, string folder)
        {
            return Directory.GetFiles(Path.Combine(li.Folder, folder)).Select(Path.GetFileName).OrderBy(n => n).ToArray();
        }

        /// <summary>The rows of view_message, each column as text joined by "|"; none while the file is no
        /// database yet.</summary>
        private static List<string> Rows(LiHost li, string file)
        {
            var rows = new List<string>();
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + Path.Combine(li.Folder, "log", file)))
                {
                    connection.Open();
                    using (var command = new SqliteCommand("SELECT * FROM view_message ORDER BY id", connection))
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
                }
            }
            catch (SqliteException)
            {
            }
            return rows;
        }

        [Fact]
        public void EveryRoutedMessage_IsARowOfTheLog_NewFileAfterTheMaximum_OldFilesRemovedByAgeAndCount()
        {
            // A port the OS just handed out, for the LI to listen on.
            int port = LiHost.FreePort();
            // Cleanup by age after one day and by count down to two files, and a new file after
            // 1000 rows.
            using (var li = Start(port, "DeleteOldLogsAfterDays=1", "NumberOfFilesToKeep=2", "StartNewFileAfterNumberOfMessages=1000"))
            {
                // A log file stamped an hour ago is younger than a day, so the age cleanup must
                // keep it, while the year-2000 file must go.
                var recent = DateTime.Now.AddHours(-1).ToString("yyyyMMddHHmmss") + "_LogistikInterface.sqlog";
                File.WriteAllText(Path.Combine(li.Folder, "log", "20000101000000_LogistikInterface.sqlog"), "");
                File.WriteAllText(Path.Combine(li.Folder, "log", recent), "");
                li.Start();
                // Submitting waits until the probe has logged the running message.
                li.WaitForFileText(LiHost.ProbeLog, "msg;running;");
                Submit(port, "unitTestNoise", new object[] { 1, "abc" });
                // A file of the diagnostic get-files reply is logged without its content.
                Submit(port, "diagnosticGetFiles", new object[] { 0, new object[] { new object[] {
                    new object[] { 5, "/tmp/a.txt", 3L, 0L, 0L, 0L }, "QUJD" } } }, LIMessageKind.Reply);
                string first = null;
                // This run's first file is the one that is neither pre-made file; the wait ends at
                // 5 rows: running, then two pairs of an outer submit followed by its inner
                // message.
                Gui.WaitUntil(() => (first = Files(li, "log").FirstOrDefault(f => f != recent && !f.StartsWith("2000"))) != null && Rows(li, first).Count == 5, 15000, "rows written");
                var rows = Rows(li, first);
                // Columns: id, time, sender, receivers, command, version, kind, a number and the
                // data as XML; the running message's sender is main_F0E54FF3 and its data is null.
                Assert.Matches(@"^1\|\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}\|main_F0E54FF3\|[\w,]*LIUnitTest[\w,]*\|running\|1\.0\|Information\|\d+\|<null />$", rows[0]);
                // The outer submit's data is the inner message's XML, so only its start is
                // matched.
                Assert.Matches(@"^2\|.*\|LIUnitTest\|LIUnitTest\|unitTestSubmit\|1\.0\|Request\|\d+\|<LogistikInterface_Message command_name=""unitTestNoise"" ", rows[1]);
                Assert.Matches(@"^3\|.*\|LIUnitTest\|LIUnitTest\|unitTestNoise\|1\.0\|Information\|\d+\|<object_array><int>1</int><string>abc</string></object_array>$", rows[2]);
                // Index 4 is the reply: the file's 4-character content string is replaced by a
                // note of its length, while the file's other fields are logged unchanged.
                Assert.Matches(@"\|diagnosticGetFiles\|1\.0\|Reply\|\d+\|<object_array><int>0</int><object_array><object_array><object_array><int>5</int><string>/tmp/a.txt</string>" +
                    "<long>3</long><long>0</long><long>0</long><long>0</long></object_array><string>Content stripped; original content was 4 characters long.</string></object_array></object_array></object_array>$", rows[4]);

                // Each call routes two messages, so this loop passes the 1000-row maximum twice.
                for (int i = 0; i < 1000; i++) Submit(port, "unitTestNoise", new object[] { i });
                Exit(port, li);
                var files = Files(li, "log");
                // The year-2000 file is gone by age and this run's first file is gone as well,
                // while the hour-old file stays.
                Assert.DoesNotContain("20000101000000_LogistikInterface.sqlog", files);
                Assert.DoesNotContain(first, files);
                Assert.Contains(recent, files);
                // Files started after the first carry _cont in their names; in name order the full
                // one comes first.
                var ofThisRun = files.Where(f => f.Contains("_cont")).ToArray();
                Assert.Equal(2, ofThisRun.Length);
                Assert.Equal(1000, Rows(li, ofThisRun[0]).Count);
                // 5 rows above, 2000 here and 2 of the exit: 1000 in each file
                Assert.Equal(7, Rows(li, ofThisRun[1]).Count);
            }
        }

        [Fact]
        public void LogCustomerMessages_AreTheLinesOfTheCustomerLog()
        {
            int port = LiHost.FreePort();
            // This override also sets the [Customer] LoggingActivate, which turns the customer log
            // on.
            using (var li = Start(port, "LoggingActivate=True"))
            {
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, "msg;running;");
                // The log_customer text, umlaut included, goes to the customer log; the plain log
                // command's text "intern" must not appear there.
                Submit(port, "log_customer", "Kunde 1 ä");
                Submit(port, "log", "intern");
                Exit(port, li);
                var file = Files(li, "customer").Single();
                Assert.Matches(@"^\d{14}_LogistikInterface\.txt$", file);
                const string time = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}";
                // \r?\n accepts either line end; the file holds the start line, the one customer
                // line and the end line.
                Assert.Matches("^Started log file on " + time + "\r?\n\\[" + time + "\\] Kunde 1 ä\r?\nEnded log file on " + time + "\r?\n$",
                    File.ReadAllText(Path.Combine(li.Folder, "customer", file)));
            }
        }

        /// <summary>One list entry: from LIUnitTest, command unitTestNoise, data starting with a string
        /// that starts with "drop", then anything.</summary>
        private const string List = @"<Blacklist><BlacklistEntrys><BlacklistItem SenderIgnore=""false"" ReceiptIgnore=""true"" DataIgnore=""false"">
            <Name>noise</Name><Sender>LIUnitTest</Sender><Receipt /><CommandList><Command>unitTestNoise</Command></CommandList><AddCmds />
            <Data><object_array><string>^drop</string><wildcard /></object_array></Data></BlacklistItem></BlacklistEntrys></Blacklist>";

        /// <summary>
        /// The list has one entry that matches "drop 1". As a blacklist it keeps "drop 1" out and
        /// lets "keep" in; as a whitelist it lets in only "drop 1".
        /// </summary>
        [Theory]
        [InlineData("BlacklistActivate=True", "Logging.blf", "keep")]
        [InlineData("WhitelistActivate=True", "Logging.wlf", "drop 1")]
        public void MessagesMatchingTheBlacklistStayOut_OnlyThoseMatchingTheWhitelistGetIn(string active, string listFile, string logged)
        {
            int port = LiHost.FreePort();
            using (var li = Start(port, active))
            {
                // The list file is named after the component, .blf for the blacklist and .wlf for
                // the whitelist, and lies in components.
                File.WriteAllText(Path.Combine(li.Folder, "components", listFile), List);
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, "msg;running;");
                Submit(port, "unitTestNoise", new object[] { "drop 1", 5 });
                Submit(port, "unitTestNoise", new object[] { "keep", 5 });
                Exit(port, li);
                // Only the unitTestNoise rows are compared, by their data field, the ninth.
                var noise = Rows(li, Files(li, "log").Single()).Where(r => r.Contains("|unitTestNoise|")).ToArray();
                Assert.Equal(new[] { "<object_array><string>" + logged + "</string><int>5</int></object_array>" }, noise.Select(r => r.Split('|')[8]));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MissingLogFolder_SendsTheOsdNoticeAndTheLiRunsOn_OrStopsTheStartWithItsMessage(bool osd)
        {
            int port = LiHost.FreePort();
            // The override points both logs at missing, a folder that does not exist.
            using (var li = Start(port, "FolderPath=missing", "ShowOsdForNonExistingLogPathInsteadNotRunning=" + osd))
            {
                li.Start();
                if (osd)
                {
                    // The notice reaches the probe, the OSDComponent, as an osdDisplayMsg from
                    // Logging.
                    Assert.Matches(@"msg;osdDisplayMsg;Logging;2;\d+;text,0,2147483647,0,False,False,False,no logging path -> deactivated",
                        li.WaitForFileText(LiHost.ProbeLog, "msg;osdDisplayMsg;"));
                    Assert.Contains("msg;running;", li.ReadFile(LiHost.ProbeLog));
                    Exit(port, li);
                }
                else
                {
                    // Without the notice the start stops: the LI exits by itself, its box text
                    // lands on stderr because LI_UNATTENDED is set, and the probe never gets
                    // running.
                    Assert.True(li.WaitForExit(), li.Stderr);
                    Assert.Contains("Logging: Der Ordner für die Protokolldateien ([General] FolderPath) existiert nicht.", li.Stderr);
                    Assert.DoesNotContain("msg;running", li.ReadFile(LiHost.ProbeLog));
                }
                // In both cases nothing is written to the existing log folder.
                Assert.Empty(Files(li, "log"));
            }
        }

        /// <summary>With both logs on, the other log still gets its messages: the message log its rows (the
        /// display notice aside), the customer log its line.</summary>
        private static void AssertTheOtherLogWrote(LiHost li, string brokenFolder)
        {
            // The fifth field is the command: running, the log_customer submit's outer and inner
            // message, then the exit's outer and inner message.
            if (brokenFolder == "customer")
                Assert.Equal(new[] { "running", "unitTestSubmit", "log_customer", "unitTestSubmit", "unitTestClick" },
                    Rows(li, Files(li, "log").Single()).Select(r => r.Split('|')[4]).Where(c => c != "osdDisplayMsg"));
            else
                Assert.Contains("] Kunde 1", File.ReadAllText(Path.Combine(li.Folder, "customer", Files(li, "customer").Single())));
        }

        [Theory]
        [InlineData("customer")]
        [InlineData("log")]
        public void MissingFolder_WithOsd_TurnsOnlyThatLogOff_AndTheOtherKeepsItsSettings(string missing)
        {
            int port = LiHost.FreePort();
            // Both logs are on; with the notice on, a missing folder turns only its own log off
            // instead of stopping the start.
            using (var li = Start(port, "LoggingActivate=True", "ShowOsdForNonExistingLogPathInsteadNotRunning=True"))
            {
                // The folder is removed before the start, so Logging finds it missing when it
                // starts.
                Directory.Delete(Path.Combine(li.Folder, missing));
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, "msg;running;");
                Submit(port, "log_customer", "Kunde 1");
                Exit(port, li);
                AssertTheOtherLogWrote(li, missing);
                // The notice is sent for the missing log.
                Assert.Contains("msg;osdDisplayMsg;", li.ReadFile(LiHost.ProbeLog));
            }
        }

        /// <summary>A file of another name but the log's base name and extension stops the age cleanup, and
        /// with it the start of that log's file.</summary>
        [Theory]
        [InlineData("customer", "notes_LogistikInterface.txt")]
        [InlineData("log", "notes_LogistikInterface.sqlog")]
        public void AFileThatCannotBeStartedForOneLog_LeavesTheOtherLogWriting(string folder, string strayFile)
        {
            int port = LiHost.FreePort();
            // DeleteOldLogsAfterDays=7 makes the age cleanup run at start, where it meets the
            // stray file.
            using (var li = Start(port, "LoggingActivate=True", "DeleteOldLogsAfterDays=7"))
            {
                // The stray file has the base name and extension of that folder's log, .txt for
                // the customer log and .sqlog for the message log, but starts with "notes" where a
                // time stamp would stand.
                File.WriteAllText(Path.Combine(li.Folder, folder, strayFile), "");
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, "msg;running;");
                Submit(port, "log_customer", "Kunde 1");
                Exit(port, li);
                AssertTheOtherLogWrote(li, folder);
            }
        }
    }
}
