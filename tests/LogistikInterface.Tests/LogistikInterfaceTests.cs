/*
 * Integration tests that start the LI host as a separate process through LiHost, with MainGui and
 * the probe plug-in, and check it from outside. They look at the probe's log, the startup info
 * file, stderr, the process exit and the values.xml files under Home. Tests that need a running
 * host first wait for the probe to log the running message. They then drive the host by sending
 * request telegrams over TCP to the probe, which submits messages or clicks buttons inside it. The
 * last two tests need no host: one round-trips message XML in process, the other reads and writes
 * INI items.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// The LI host run as its own process (LiHost) with MainGui and the probe plug-in LIUnitTest,
    /// which logs what it receives to LIUnitTest.txt and submits/clicks on request over TCP.
    /// </summary>
    public class LogistikInterfaceTests
    {
        /// <summary>
        /// Prefix of the running message from main_F0E54FF3, whose kind is logged as the number 2.
        /// Tests wait for this line before they drive the host.
        /// </summary>
        private const string Running = "msg;running;main_F0E54FF3;2;";

        /// <summary>
        /// Builds the main INI for the port, installs MainGui and the probe, and starts the
        /// process. Overrides such as "Autostart=maybe" go into the main INI.
        /// </summary>
        private static LiHost Start(int port, params string[] overrides)
        {
            return new LiHost(LiHost.MainIni(port, "LIUnitTest", overrides), "MainGui", LiHost.ProbeDll).Start();
        }

        /// <summary>
        /// An Information message from LIUnitTest with version 1.0, used as the payload the probe
        /// submits inside the host.
        /// </summary>
        private static LIMessage Msg(string[] recipients, string command, object data = null)
        {
            return new LIMessage("LIUnitTest", recipients, command, new LIMessageCommandVersion(1, 0), LIMessageKind.Information, data);
        }

        /// <summary>Has the probe of the instance on port submit the message or click a control.</summary>
        private static void ToProbe(int port, string command, object data)
        {
            // The request goes to LIUnitTest itself. The answer byte must be 0, so a rejected
            // telegram fails the test at once.
            Assert.Equal(0, LiHost.SendTelegram(port, new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, command,
                new LIMessageCommandVersion(1, 0), LIMessageKind.Request, data).getXmlVersionOfNode()));
        }

        private static int Count(string text, string part)
        {
            // Counts occurrences by splitting: n occurrences give n+1 pieces. For example,
            // "a;x;b;x" split on "x" gives "a;", ";b;" and "", which is 3 pieces and so 2
            // occurrences.
            return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
        }

        [Fact]
        public void Start_ShowsSplash_LoadsComponents_SendsRunning_AndExitButtonEndsProcess()
        {
            // A free port per test lets instances run side by side without sharing a listener.
            int port = LiHost.FreePort();
            using (var li = Start(port))
            {
                // The returned text already holds the splash line, which was written while the
                // components were loading, long before the running message.
                var log = li.WaitForFileText(LiHost.ProbeLog, Running);
                Assert.Contains("splash;True", log);
                Assert.Contains(Running, log);
                // Each loaded component must appear in the startup info, with its name, versions,
                // type (GuiForm or Single) and two True flags.
                var info = li.ReadFile("LogistikInterfaceStartupInfo.txt");
                Assert.Contains("MainGui;MainGui;1.0.0.0;1.0.0.0;GuiForm;True;True;", info);
                Assert.Contains("LIUnitTest;LIUnitTest;1.0;1.0.0.0;Single;True;True;", info);

                // Clicking buttonExit in MainGui must end the process. If it does not, stderr is
                // shown as the failure message.
                ToProbe(port, "unitTestClick", "buttonExit");
                Assert.True(li.WaitForExit(), li.Stderr);
                // The probe's cleanup line must be the last line of its log.
                Assert.EndsWith("exit" + Environment.NewLine, li.ReadFile(LiHost.ProbeLog));
            }
        }

        [Fact]
        public void BadIniValue_StopsStartWithItsMessage()
        {
            // An invalid Autostart value must end the process with the German message naming the
            // key and the value, before any running message reaches the probe.
            using (var li = Start(0, "Autostart=maybe"))
            {
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains("Ungültiger Wert in LogistikInterface.ini für Autostart: maybe", li.Stderr);
                Assert.DoesNotContain("msg;running", li.ReadFile(LiHost.ProbeLog));
            }
        }

        [Fact]
        public void StartRules_AssertionsAndTheSingleGuiRule()
        {
            // a local target must service the asserted command
            using (var li = new LiHost(LiHost.MainIni(0, ""), "MainGui", LiHost.ProbeDll))
            {
                // The probe's INI asserts that MainGui services printLabel v1.0, which it does
                // not. The start must fail with that assertion in stderr, and the startup info
                // must still name printLabel.
                li.WriteComponentIni("LIUnitTest", "[Test]\nAssertComponent=MainGui\nAssertCommand=printLabel\n");
                li.Start();
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains("Die Komponente LIUnitTest erwartet, dass MainGui den Befehl printLabel v1.0 bedient", li.Stderr);
                Assert.Contains("printLabel", li.ReadFile("LogistikInterfaceStartupInfo.txt"));
            }
            // exactly one GUI plug-in
            using (var li = new LiHost(LiHost.MainIni(0, ""), "MainGui", LiHost.ProbeDll))
            {
                // A second copy of MainGui.dll under another file name gives two GUI components,
                // which must stop the start.
                File.Copy(Path.Combine(LiHost.Built, "components", "MainGui.dll"), Path.Combine(li.Folder, "components", "MainGui2.dll"));
                li.Start();
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains("Es wurden mehrere GUI-Komponenten gefunden", li.Stderr);
            }
            // Only the probe is installed, so there is no GUI component and the start must fail.
            using (var li = new LiHost(LiHost.MainIni(0, ""), LiHost.ProbeDll).Start())
            {
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains("Es wurde keine GUI-Komponente gefunden", li.Stderr);
            }
        }

        [Fact]
        public void LocalRouting_RecipientsCopiesDetailedLogAndUnknownRecipient()
        {
            int port = LiHost.FreePort();
            using (var li = Start(port))
            {
                li.WaitForFileText(LiHost.ProbeLog, Running);
                // Four messages are submitted through the probe: one to the probe itself, one to
                // MainGui, one log_detailed with no recipients, and one to the unregistered
                // Nobody.
                ToProbe(port, "unitTestSubmit", Msg(new[] { "LIUnitTest" }, "direct"));
                ToProbe(port, "unitTestSubmit", Msg(new[] { "MainGui" }, "toGui"));
                ToProbe(port, "unitTestSubmit", Msg(new string[0], "log_detailed", "dropped"));
                ToProbe(port, "unitTestSubmit", Msg(new[] { "Nobody" }, "lost"));
                // The log_error sent by main for the unknown recipient Nobody is the line the test
                // waits for.
                var log = li.WaitForFileText(LiHost.ProbeLog, "msg;log_error;");

                // The message addressed to the probe must be logged exactly once.
                Assert.Equal(1, Count(log, "msg;direct;LIUnitTest;"));
                Assert.Contains("msg;toGui;LIUnitTest;", log);
                Assert.Contains("msg;log_error;main_F0E54FF3;2;", log);
                Assert.Contains("Error in Main: Message distribution to unregistered component: Nobody", log);
                // A log_detailed message without recipients must never reach the probe.
                Assert.DoesNotContain("msg;log_detailed", log);
            }
        }

        [Fact]
        public void ReceivesTelegramOverTcp_AndAnswersBrokenOnesWithTheirErrorByte()
        {
            int port = LiHost.FreePort();
            using (var li = Start(port))
            {
                li.WaitForFileText(LiHost.ProbeLog, Running);
                // as 006 sends it
                Assert.Equal(0, LiHost.SendTelegram(port, "<LogistikInterface_Message command_name=\"externalLinkRawDataReceived\" command_mainversion=\"1\" command_subversion=\"0\" kind=\"Information\" sender=\"LIServiceTool\" message_id=\"1000000\"><recipient name=\"LIUnitTest\"/><data><object_array><int>0</int><string>raw data</string></object_array></data></LogistikInterface_Message>"));
                // A message element with only command_name must be answered with byte 5. The text
                // "<x/>", sent with the extra argument 3, must be answered with byte 1.
                Assert.Equal(5, LiHost.SendTelegram(port, "<LogistikInterface_Message command_name=\"x\"></LogistikInterface_Message>"));
                Assert.Equal(1, LiHost.SendTelegram(port, "<x/>", 3));
                // The probe logs the sender from the XML, kind 2 for Information, message_id
                // 1000000 and the array joined by commas.
                Assert.Contains("msg;externalLinkRawDataReceived;LIServiceTool;2;1000000;0,raw data", li.WaitForFileText(LiHost.ProbeLog, "raw data"));
            }
        }

        [Fact]
        public void SendsToRemoteInstance()
        {
            int portA = LiHost.FreePort(), portB = LiHost.FreePort();
            using (var a = Start(portA))
            using (var b = Start(portB))
            {
                a.WaitForFileText(LiHost.ProbeLog, Running);
                b.WaitForFileText(LiHost.ProbeLog, Running);
                ToProbe(portA, "unitTestSubmit", Msg(new[] { "LIUnitTest@127.0.0.1:" + portB }, "remoteHello", new object[] { 1, "x" }));
                Assert.Contains("msg;remoteHello;LIUnitTest@127.0.0.1:" + portA + ";2;", b.WaitForFileText(LiHost.ProbeLog, "remoteHello"));
            }
        }

        [Fact]
        public void AutostartRegistryValueFollowsIni()
        {
            int port = LiHost.FreePort();
            using (var li = Start(port, "Autostart=true"))
            {
                // Joins the contents of every values.xml under Home whose path contains
                // "currentversion" in any case. It is read again on each call, so it shows the
                // state after each exit.
                Func<string> registry = () => string.Join("", Directory.GetFiles(Path.Combine(li.Folder, "Home"), "values.xml", SearchOption.AllDirectories)
                    .Where(f => f.ToLower().Contains("currentversion")).Select(File.ReadAllText));
                li.WaitForFileText(LiHost.ProbeLog, Running);
                ToProbe(port, "unitTestClick", "buttonExit");
                Assert.True(li.WaitForExit(), li.Stderr);
                // After an exit with Autostart=true, both MELVAZA and the full path of
                // LogistikInterface.exe must be present.
                Assert.Contains("MELVAZA", registry());
                Assert.Contains(Path.Combine(li.Folder, "LogistikInterface.exe"), registry());

                // The main INI is rewritten without the override and the probe log is deleted, so
                // the wait for Running sees only the second run.
                File.WriteAllText(Path.Combine(li.Folder, "LogistikInterface.ini"), LiHost.MainIni(port, "LIUnitTest"));
                File.Delete(Path.Combine(li.Folder, LiHost.ProbeLog));
                li.Start();
                li.WaitForFileText(LiHost.ProbeLog, Running);
                ToProbe(port, "unitTestClick", "buttonExit");
                Assert.True(li.WaitForExit(), li.Stderr);
                // Once Autostart is no longer set, MELVAZA must be gone after the exit.
                Assert.DoesNotContain("MELVAZA", registry());
            }
        }

        [Fact]
        public void LanguageSwitchReloadsEveryText()
        {
            int port = LiHost.FreePort();
            using (var li = Start(port))
            {
                // The texts line from loading holds one set of texts. After buttonLanguage is
                // clicked, a new line with the other set must follow.
                Assert.Contains("texts;Sonde;Starte...", li.WaitForFileText(LiHost.ProbeLog, Running));
                ToProbe(port, "unitTestClick", "buttonLanguage");
                Assert.Contains("texts;Probe;Starting...", li.WaitForFileText(LiHost.ProbeLog, "texts;Probe"));
            }
        }

        [Fact]
        public void MessageXml_BothWays_KeepsIdKindAndData()
        {
            var inner = new LIMessage("A", new[] { "B" }, "inner", new LIMessageCommandVersion(1, 1), LIMessageKind.REPLY, null);
            // The data mixes int, string, double, bool, byte array, string array, long, null and a
            // nested message to cover every value type in the XML.
            var msg = new LIMessage("A", new[] { "B@host:1" }, new LIMessageCommand("cmd", new LIMessageCommandVersion(2, 3)), LIMessageKind.COMMAND,
                new object[] { 1, "s<&>", 2.5, true, new byte[] { 1, 2 }, new[] { "a" }, 5L, null, inner });
            msg.ccRecipients = new[] { "C" };

            var back = LIMessage.getLIMessageFromXml(msg.getXmlVersionOfNode());

            // COMMAND is written as kind "Request", with the command name and both version parts
            // as attributes.
            Assert.StartsWith("<LogistikInterface_Message command_name=\"cmd\" command_mainversion=\"2\" command_subversion=\"3\" kind=\"Request\"", msg.getXmlVersionOfNode());
            Assert.Equal(msg.msgId, back.msgId);
            Assert.Equal(LIMessageKind.Request, back.kind);
            Assert.Equal(msg.command, back.command);
            Assert.Equal(new[] { "B@host:1" }, back.recipients);
            var data = (object[])back.data;
            // The first four values come back with their types, and the string's XML special
            // characters survive.
            Assert.Equal(new object[] { 1, "s<&>", 2.5, true }, data.Take(4));
            Assert.Equal(new byte[] { 1, 2 }, data[4]);
            Assert.Equal(new[] { "a" }, data[5]);
            Assert.Equal(5L, data[6]);
            Assert.Null(data[7]);
            // The nested message keeps its id, and REPLY reads back as Reply.
            Assert.Equal(inner.msgId, ((LIMessage)data[8]).msgId);
            Assert.Equal(LIMessageKind.Reply, ((LIMessage)data[8]).kind);
            // A message element without the other attributes and children gives null rather than
            // an exception.
            Assert.Null(LIMessage.getLIMessageFromXml("<LogistikInterface_Message command_name=\"x\"/>"));

            // The clone gets its own recipients array, shares the same data object and keeps the
            // id. A new LIMessage gets a different id.
            var clone = msg.cloneExceptDataPointer();
            clone.recipients[0] = "changed";
            Assert.Equal("B@host:1", msg.recipients[0]);
            Assert.Same(msg.data, clone.data);
            Assert.Equal(msg.msgId, clone.msgId);
            Assert.NotEqual(msg.msgId, new LIMessage().msgId);
        }

        [Fact]
        public void IniItems_ReadLikeTheWindowsApi_AndWriteKeepsTheRest()
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "[General]\nA=1\n\n[Other]\n; comment\n Key  =  some value \nShort=abcdef\n");
                // Section and key match regardless of case, and spaces around the key and value
                // are trimmed.
                Assert.Equal("some value", LIStaticHelpers.getIniStringItem(file, "other", "KEY", "def"));
                // A key that does not exist in the section, or a file that does not exist, returns
                // the default.
                Assert.Equal("def", LIStaticHelpers.getIniStringItem(file, "General", "Key", "def"));
                Assert.Equal("def", LIStaticHelpers.getIniStringItem(file + ".none", "General", "A", "def"));
                // A size of 4 returns three characters, as the Windows API does when one place is
                // kept for the terminator.
                Assert.Equal("abc", LIStaticHelpers.getIniStringItem(file, "Other", "Short", "", 4));

                // Each write must succeed. The file contents below show where each write placed
                // its line.
                Assert.True(LIStaticHelpers.writeIniStringItem(file, "General", "B", "2"));
                Assert.True(LIStaticHelpers.writeIniStringItem(file, "Other", "key", "new"));
                Assert.True(LIStaticHelpers.writeIniStringItem(file, "Third", "C", "3"));
                // A new key goes at the end of its section, before the blank line. An existing key
                // is replaced in place and takes the case of the written name. A new section is
                // appended at the end of the file.
                Assert.Equal(new[] { "[General]", "A=1", "B=2", "", "[Other]", "; comment", "key=new", "Short=abcdef", "[Third]", "C=3" }, File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
