/*
 * Runs the file-transfer component inside a separate LI process and checks, through the probe's
 * log file, what it sends, in what order and with which INI settings. Start writes the component
 * INI from a base line list plus key overrides; Put drops numbered files into the relative "in"
 * folder; Trigger sends the read-cycle telegram over the LI port. Contents and Files read back the
 * results: the probe-log payloads and the sorted names left in a folder. Each test must call
 * li.Start itself after Start has written the INI and any files that must be present at startup.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// The LI run as its own process (LiHost) with MainGui, the probe plug-in LIUnitTest (it logs
    /// what it receives to LIUnitTest.txt) and WmsConnectionFileTransfer, whose INI names the probe
    /// as receiver; the folders are relative, so they lie in the LI's folder.
    /// </summary>
    public class WmsConnectionFileTransferTests
    {
        /// <summary>
        /// Contents keeps only probe-log lines with this prefix and takes their last ';' field, so
        /// "…;2;7,c005" yields "7,c005": telegram id 7, then the file content.
        /// </summary>
        private const string Sent = "msg;externalLinkRawDataReceived;WmsConnectionFileTransfer;2;";

        /// <summary>
        /// Base INI, one entry per line. FolderPathMoveTo appears in two sections, so one
        /// "FolderPathMoveTo=" override replaces both lines.
        /// </summary>
        private static readonly string[] Ini = {
            "[General]", "OperationMode=READ_ALL_FILES_NO_ORDER", "FolderPath=in", "CreateReadPath=True",
            "SkipOrDeleteAllFilesOnStart=False", "StartNewCycleAfterFirstCompletedFileReading=False",
            "AlwaysAddTimestampToReadFilesBeforeMoveAndForErrorRename=False", "DeleteFileAfterSuccessfulProcessing=True",
            "TriggerProcessingOnlyByMessage=False", "OSDComponent=",
            "[General_File_Reading]", "RegExRuleFileNameIncoming=^f(?<number>\\d{3})\\.txt$", "PerformRegExFileContentPrecheck=False",
            "RegExRuleValidFileContent=^ok", "AccessFileForReadAndWrite=False", "FileShareWhenOpening=1", "MaxNumberOfReadingRetries=0",
            "TextEncoding=UTF8",
            "[General_Output_Message]", "ReceivingComponentName=LIUnitTest", "ReceivingTelegramIdentifier=7", "AddFilenameAsTelegramDataPrefix=False",
            "[ReadAllFilesNoOrder]", "FolderPathMoveTo=done",
            "[ReadAllNumbersAscending]", "NumberOfDigits=3", "FolderPathMoveTo=" };

        /// <summary>Starts the LI with the 014 INI above, each "Key=Value" override replacing its key's line.</summary>
        private static LiHost Start(int port, string mainIniOverride, params string[] overrides)
        {
            var li = new LiHost(LiHost.MainIni(port, "LIUnitTest", mainIniOverride), "MainGui", LiHost.ProbeDll, "WmsConnectionFileTransfer");
            // A line is swapped for the first override that starts with its key plus '=', e.g.
            // "OperationMode=READ_HIGHEST_NUMBER" replaces
            // "OperationMode=READ_ALL_FILES_NO_ORDER". The Contains("=") check keeps section
            // headers: without it IndexOf gives -1, the key would be "" and any override would
            // match. Overrides whose key is not listed are dropped.
            li.WriteComponentIni("WmsConnectionFileTransfer", string.Join("\n", Ini.Select(l =>
                overrides.FirstOrDefault(o => l.Contains("=") && o.StartsWith(l.Substring(0, l.IndexOf('=') + 1))) ?? l)) + "\n");
            return li;
        }

        private static string[] Contents(LiHost li)
        {
            return li.ReadFile(LiHost.ProbeLog).Split('\n').Where(l => l.StartsWith(Sent)).Select(l => l.Trim().Split(';').Last()).ToArray();
        }

        private static string[] Files(LiHost li, string folder)
        {
            var path = Path.Combine(li.Folder, folder);
            // Sorted so the joined names can be compared as a fixed string; a missing folder
            // counts as empty and joins to "".
            return Directory.Exists(path) ? Directory.GetFiles(path).Select(Path.GetFileName).OrderBy(n => n).ToArray() : new string[0];
        }

        private static void Put(LiHost li, params string[] names)
        {
            // Content is "c" plus name characters 1 to 3: "f007.txt" gives "c007", "x.dat" gives
            // "c.da". Names shorter than four characters throw.
            foreach (var name in names) File.WriteAllText(Path.Combine(li.Folder, "in", name), "c" + name.Substring(1, 3));
        }

        private static void Trigger(int port)
        {
            // The read-cycle message is carried as the payload of an unitTestSubmit request to
            // LIUnitTest, and the send must return 0.
            var trigger = new LIMessage("LIUnitTest", new[] { "WmsConnectionFileTransfer" }, "wmsTriggerOneReadCycle", new LIMessageCommandVersion(1, 0), LIMessageKind.Information, 0);
            Assert.Equal(0, LiHost.SendTelegram(port, new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, "unitTestSubmit",
                new LIMessageCommandVersion(1, 0), LIMessageKind.Request, trigger).getXmlVersionOfNode()));
        }

        // Files f005 (there at start), f007, f006, f009 and x.dat; in trigger mode a cycle runs only
        // per wmsTriggerOneReadCycle: the second one sends f010.
        [Theory]
        [InlineData("READ_ALL_FILES_NO_ORDER", "7,c005 7,c006 7,c007 7,c009", "x.dat", "f005.txt f006.txt f007.txt f009.txt f010.txt")]
        [InlineData("READ_HIGHEST_NUMBER", "7,c009", "f005.txt f006.txt f007.txt f009.txt f010.txt x.dat", "")]
        [InlineData("READ_ALL_HIGHER_NUMBERS_ASCENDING", "7,c006 7,c007 7,c009", "f005.txt f006.txt f007.txt f009.txt f010.txt x.dat", "")]
        [InlineData("READ_ALL_NUMBERS_ASCENDING", "7,c005 7,c006 7,c007 7,c009", "x.dat", "")]
        public void EachMode_SendsItsFilesInItsOrder_OnePassPerTrigger_AndMovesDeletesOrLeavesThem(string mode, string sent, string leftIn, string movedToDone)
        {
            int port = LiHost.FreePort();
            // Trigger mode, so no file may be read until a telegram asks for a cycle.
            using (var li = Start(port, "Debug=false", "OperationMode=" + mode, "TriggerProcessingOnlyByMessage=True"))
            {
                Directory.CreateDirectory(Path.Combine(li.Folder, "in"));
                Put(li, "f005.txt");
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, "msg;running;");
                Thread.Sleep(1000); // the component has taken f005 as it starts
                Put(li, "f007.txt", "f006.txt", "f009.txt", "x.dat");
                Thread.Sleep(500);
                // Five files are waiting, yet nothing may be sent before the first trigger.
                Assert.Empty(Contents(li));

                Trigger(port);
                // Expected message count, e.g. "7,c005 7,c006 7,c007 7,c009" gives 4.
                int count = sent.Split(' ').Length;
                Gui.WaitUntil(() => Contents(li).Length >= count, 15000, "files sent");
                Thread.Sleep(300);
                var contents = Contents(li);
                // Only the no-order mode has its payloads sorted before comparing; the other modes
                // must deliver them in the listed order.
                Assert.Equal(sent, string.Join(" ", mode == "READ_ALL_FILES_NO_ORDER" ? contents.OrderBy(c => c) : contents.AsEnumerable()));

                Put(li, "f010.txt");
                Trigger(port);
                li.WaitForFileText(LiHost.ProbeLog, "7,c010");
                Thread.Sleep(300);
                // Exactly one more message (c010) proves the second cycle did not resend earlier
                // files. x.dat never matches ^f\d{3}\.txt$, so it stays in "in" in every mode.
                Assert.Equal(count + 1, Contents(li).Length);
                Assert.Equal(leftIn, string.Join(" ", Files(li, "in")));
                Assert.Equal(movedToDone, string.Join(" ", Files(li, "done")));
            }
        }

        [Fact]
        public void MissingFolder_IsReportedAndRetried_ThenDroppedFilesAreSent_AndAFailingFileIsRenamedError()
        {
            // The port is unused here (0). CreateReadPath=False leaves "in" missing, the content
            // precheck with ^ok makes "bad" fail, and the empty FolderPathMoveTo clears both move
            // targets.
            using (var li = Start(0, "EnabledDetailedLoggingTrueOrFalse=true", "CreateReadPath=False", "OSDComponent=LIUnitTest",
                "PerformRegExFileContentPrecheck=True", "FolderPathMoveTo="))
            {
                li.Start();
                var log = li.WaitForFileText(LiHost.ProbeLog, "folders in filetransfer ini file not found");
                Assert.Contains("msg;osdDisplayMsg;WmsConnectionFileTransfer;2;", log);
                // The missing-folder text goes to the OSD component named in the overrides,
                // LIUnitTest.
                Assert.Contains(";text,0,2147483647,3,True,False,True,WMS-Verzeichnisse nicht erreichbar", log);
                // "in" is created only after this pause, so it must be found by a later retry, not
                // at startup.
                Thread.Sleep(2500);
                Directory.CreateDirectory(Path.Combine(li.Folder, "in"));
                // Once the folder is found the same OSD text is expected again, with different
                // leading fields.
                Assert.Contains(";text,0,0,3,True,False,True,WMS-Verzeichnisse nicht erreichbar", li.WaitForFileText(LiHost.ProbeLog, "folders in filetransfer ini file found", 5000));

                File.WriteAllText(Path.Combine(li.Folder, "in", "f001.txt"), "ok-1");
                File.WriteAllText(Path.Combine(li.Folder, "in", "f002.txt"), "bad");
                Assert.Contains(Sent, li.WaitForFileText(LiHost.ProbeLog, "7,ok-1"));
                // f001 passes the precheck and is deleted after sending; f002 fails and remains
                // only under a new name.
                Gui.WaitUntil(() => Files(li, "in").Length == 1 && Files(li, "in")[0].StartsWith("Error_"), 5000, "f001 deleted, f002 renamed");
                // The renamed file carries an 8-digit and a 9-digit group between "Error_" and the
                // old name.
                Assert.Matches("^Error_\\d{8}-\\d{9}-f002.txt$", Files(li, "in")[0]);
                // The rejected file's content was never sent.
                Assert.Equal(new[] { "7,ok-1" }, Contents(li));
            }
        }

        [Fact]
        public void InTriggerMode_ATriggerWhileTheFolderIsMissing_LeavesTheRetryRunning()
        {
            int port = LiHost.FreePort();
            using (var li = Start(port, "EnabledDetailedLoggingTrueOrFalse=true", "CreateReadPath=False", "FolderPathMoveTo=", "TriggerProcessingOnlyByMessage=True"))
            {
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, "folders in filetransfer ini file not found");
                // Triggering while "in" is missing must not stop the folder retry; the folder is
                // created only afterwards.
                Trigger(port);
                Directory.CreateDirectory(Path.Combine(li.Folder, "in"));
                Assert.Contains("folders in filetransfer ini file found", li.WaitForFileText(LiHost.ProbeLog, "folders in filetransfer ini file found", 10000));
                Put(li, "f001.txt");
                Trigger(port);
                // A file put in after the folder appears is read by the next trigger.
                Assert.Contains("7,c001", li.WaitForFileText(LiHost.ProbeLog, "7,c001"));
            }
        }

        [Theory]
        [InlineData("OperationMode=SIDEWAYS", "WmsConnectionFileTransfer: OperationMode in der INI-Datei ist ungültig")]
        [InlineData("FileShareWhenOpening=4", "[General_File_Reading] der Wert FileShareWhenOpening=4 ungültig. Erlaubt ist eine ganze Zahl von 1 bis 3.")]
        [InlineData("ReceivingComponentName=Nobody", "der Wert ReceivingComponentName=Nobody kein gültiger Komponentenname")]
        [InlineData("ReceivingTelegramIdentifier=", "fehlt im Abschnitt [General_Output_Message] der Wert für ReceivingTelegramIdentifier")]
        [InlineData("RegExRuleFileNameIncoming=(", "der Wert RegExRuleFileNameIncoming=( kein gültiger regulärer Ausdruck")]
        public void BadIniValue_StopsTheStartWithItsMessage(string bad, string message)
        {
            using (var li = Start(0, "Debug=false", bad))
            {
                li.Start();
                // A bad value must make the LI process exit by itself; its stderr becomes the
                // failure text if it does not.
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains(message, li.Stderr);
                // The start stopped before the probe logged the running state.
                Assert.DoesNotContain("msg;running", li.ReadFile(LiHost.ProbeLog));
            }
        }
    }
}
