/*
 * End-to-end tests of RalnenorProzess. Each test starts the LI host as a separate process with the
 * file transfer, RalnenorProzess, PartnerStandIn and the probe. It drops WMS telegrams as files
 * into wms/in, then checks the reply lines in wms/out/replies.txt, the texts in osd.txt and the
 * messages the probe logs. Create writes the test's settings into RalnenorProzess.ini before the
 * start, so start rules and bad values can be exercised. The truck is either the probe, whose job
 * answers the tests submit over TCP, or a truck simulator form connected to EvvaDor and Rs232
 * through a PtyPair line. Every wait has a timeout, so a missing step fails rather than hangs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TruckSimulatorAnalyzer;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// The LI run as its own process with MainGui, WmsConnectionFileTransfer (its shipped INI: files
    /// in wms/in go to RalnenorProzess), RalnenorProzess (its shipped INI, with the settings a test
    /// names), PartnerStandIn (replies to wms/out/replies.txt, OSD texts to osd.txt) and the probe
    /// LIUnitTest, which logs a copy of every message. The truck is EvvaDor with the Rs232 stand-in
    /// and the simulator, or the probe (TruckComponentName=LIUnitTest) answering as the truck.
    /// </summary>
    public class RalnenorProzessTests
    {
        /// <summary>
        /// Both paths are relative to the host's folder and are read with WaitForFileText or
        /// ReadFile.
        /// </summary>
        private const string Replies = "wms/out/replies.txt";
        private const string Osd = "osd.txt";

        /// <summary>settings: "Section/Key=Value" for RalnenorProzess.ini.</summary>
        private static LiHost Create(int port, string[] components, params string[] settings)
        {
            // The five fixed components are always installed, followed by any the test adds, such
            // as EvvaDor and Rs232.
            var li = new LiHost(LiHost.MainIni(port, "LIUnitTest"),
                new[] { "MainGui", LiHost.ProbeDll, "WmsConnectionFileTransfer", "RalnenorProzess", "PartnerStandIn" }.Concat(components).ToArray());
            foreach (var setting in settings)
            {
                // Each setting is split at its first slash and its first equals sign. For example,
                // "General/RegexDataIn=(" gives section General, key RegexDataIn and value "(".
                // The value may contain further equals signs.
                int slash = setting.IndexOf('/'), equals = setting.IndexOf('=');
                LIStaticHelpers.writeIniStringItem(Path.Combine(li.Folder, "components", "RalnenorProzess.ini"),
                    setting.Substring(0, slash), setting.Substring(slash + 1, equals - slash - 1), setting.Substring(equals + 1));
            }
            return li;
        }

        /// <summary>
        /// Makes the probe both the truck component and the RS232 send component, so both kinds of
        /// requests appear in its log and the test can answer them.
        /// </summary>
        private static readonly string[] ProbeTruck = { "General/TruckComponentName=LIUnitTest", "Rs232Send/Rs232SendComponentName=LIUnitTest" };

        /// <summary>Started, with the probe as the truck and the RS232 component.</summary>
        private static LiHost StartWithProbeTruck(int port, params string[] settings)
        {
            // ProbeTruck is written first, so a test setting for the same key overwrites it.
            var li = Create(port, new string[0], ProbeTruck.Concat(settings).ToArray());
            li.Start();
            Assert.Contains("msg;running;", li.WaitForFileText(LiHost.ProbeLog, "msg;running;"));
            return li;
        }

        private static void Telegram(LiHost li, string name, string text)
        {
            // Each telegram is a separate file named after the given name. The directory is
            // created first in case it does not exist yet.
            Directory.CreateDirectory(Path.Combine(li.Folder, "wms", "in"));
            File.WriteAllText(Path.Combine(li.Folder, "wms", "in", name + ".txt"), text);
        }

        private static string WaitFor(LiHost li, string file, string text, int timeoutMs = 20000)
        {
            // The text is checked again after the wait, so a timeout fails here with the file
            // content shown.
            var content = li.WaitForFileText(file, text, timeoutMs);
            Assert.Contains(text, content);
            return content;
        }

        /// <summary>The id of the last sendCommandToLSTruck request RalnenorProzess sent.</summary>
        private static int TruckJobId(LiHost li)
        {
            // Only requests from RalnenorProzess logged with kind 0 are matched. The id of the
            // last one is the job id that truck answers must carry.
            var jobs = Regex.Matches(li.ReadFile(LiHost.ProbeLog), "msg;sendCommandToLSTruck;RalnenorProzess;0;(\\d+);");
            Assert.NotEmpty(jobs);
            return int.Parse(jobs[jobs.Count - 1].Groups[1].Value);
        }

        /// <summary>Started with EvvaDor and Rs232 on end B of the line, the simulated truck on end
        /// A, once the truck's answer to EvvaDor's start delete is on its way to EvvaDor.</summary>
        private static LiHost StartWithSimulatedTruck(int port, PtyPair line, FrmTruckSimulator truck)
        {
            var li = Create(port, new[] { "EvvaDor", "Rs232" });
            // Rs232 opens end B and delivers the bytes it receives to EvvaDor.
            li.WriteComponentIni("Rs232", "[General]\nPortName=" + line.B + "\nRecipients=EvvaDor\n");
            li.Start();
            // Waits until the simulator's byte view shows the answer to EvvaDor's start delete,
            // then until the probe logs Rs232's delivery, so the link works before any telegram
            // arrives.
            Gui.WaitUntil(() => Gui.Text(truck, "byteTxt").Contains("O: 2.33.13"), 20000, "EvvaDor's start delete answered");
            WaitFor(li, LiHost.ProbeLog, "msg;rs232DataReceived;Rs232;");
            return li;
        }

        /// <summary>A message from the probe to RalnenorProzess, submitted by the probe in the LI.</summary>
        private static void Submit(int port, string command, LIMessageCommandVersion version, object data)
        {
            // The message for RalnenorProzess travels as the data of an unitTestSubmit request to
            // the probe. The probe submits it inside the host, so it arrives with LIUnitTest as
            // sender.
            var msg = new LIMessage("LIUnitTest", new[] { "RalnenorProzess" }, command, version, LIMessageKind.Information, data);
            Assert.Equal(0, LiHost.SendTelegram(port, new LIMessage("LIUnitTest", new[] { "LIUnitTest" }, "unitTestSubmit",
                new LIMessageCommandVersion(1, 0), LIMessageKind.Request, msg).getXmlVersionOfNode()));
        }

        /// <summary>The truck's information for the job: code, destination, action, requester, its id, truck location.</summary>
        private static void TruckAnswer(int port, int code, string destination, int action, int jobId, string truckLocation = "")
        {
            // Version 1.1 with eight fields: code, destination, an empty field, action, requester,
            // job id, -1 and the truck location.
            Submit(port, "sendCommandToLSTruck", new LIMessageCommandVersion(1, 1),
                new object[] { code, destination, "", action, "RalnenorProzess", jobId, -1, truckLocation });
        }

        [Fact]
        public void PutawayTelegram_IsConvertedAndDrivenThroughTheSimulatedTruck_AnswersGiveRepliesAndOsdTexts_AnUnmatchedTelegramTheInvalidReply()
        {
            int port = LiHost.FreePort();
            using (var line = new PtyPair(false))
            {
                var truck = line.StartExtendedTruck();
                try
                {
                    using (var li = StartWithSimulatedTruck(port, line, truck))
                    {
                        var log = li.ReadFile(LiHost.ProbeLog);
                        // Rs232 must not have delivered anything before the running message.
                        Assert.True(log.IndexOf("msg;running;") < log.IndexOf(";Rs232;"), "Rs232 sent before running");

                        Telegram(li, "t1", "4711;PUT;01.002.03\n"); // as echo writes it
                        // A putaway gives four reply lines in order, RECEIVED, STARTED,
                        // AT_DESTINATION and DONE, and four OSD texts.
                        Assert.Equal("4711;RECEIVED;PUT\n4711;STARTED\n4711;AT_DESTINATION;01.002.03\n4711;DONE\n", WaitFor(li, Replies, "4711;DONE"));
                        Assert.Equal("Put away to 01.002.03\nJob 4711: drive to 01.002.03\nJob 4711: at 01.002.03\nJob 4711: done\n", WaitFor(li, Osd, "done"));
                        // The back-reference \1 requires PartnerStandIn's answer (kind 1) to carry
                        // the id of RalnenorProzess's conversion request (kind 0). The truck
                        // command with the converted place follows after it.
                        Assert.Matches("msg;performStorageLocationTransformation;RalnenorProzess;0;(\\d+);1,01.002.03,,-1[\\s\\S]*" +
                            "msg;performStorageLocationTransformation;PartnerStandIn;1;\\1;1,01.002.03,,-1[\\s\\S]*" +
                            "msg;sendCommandToLSTruck;RalnenorProzess;0;\\d+;1,01.002.03,,-1", li.ReadFile(LiHost.ProbeLog));
                        // the truck got the putaway (21) to row 01, place 002, height 03
                        Assert.Contains("I: 2.21." + string.Join(".", Encoding.ASCII.GetBytes("0100203")), Gui.Text(truck, "byteTxt"));

                        Telegram(li, "t2", "no telegram");
                        // A telegram that matches nothing appends a single INVALID line stamped
                        // with date and time, and it is the last line of the file.
                        Assert.Matches("\nINVALID;\\d{4}-\\d\\d-\\d\\d \\d\\d:\\d\\d:\\d\\d\n$", WaitFor(li, Replies, "INVALID;"));
                        Assert.Contains("Invalid WMS telegram", WaitFor(li, Osd, "Invalid"));
                    }
                }
                finally { Gui.CloseAll(); }
            }
        }

        [Fact]
        public void LocationRequest_GoesToTheTruck_ItsLocationAnswerGivesTheReply()
        {
            int port = LiHost.FreePort();
            using (var li = StartWithProbeTruck(port))
            {
                Telegram(li, "t1", "4712;POS");
                // The location request goes to the truck with action 40.
                WaitFor(li, LiHost.ProbeLog, ";40,,,-1");
                int job = TruckJobId(li);
                // The test answers first with code 1, then with code 80 and the truck location,
                // which gives the LOCATION reply.
                TruckAnswer(port, 1, "", 40, job);
                TruckAnswer(port, 80, "", 40, job, "05.006.07");
                Assert.Equal("4712;RECEIVED;POS\n4712;LOCATION;05.006.07\n", WaitFor(li, Replies, "LOCATION"));
            }
        }

        [Fact]
        public void ConverterWithoutAnswer_AfterTwoAndSevenSeconds_TheTimeoutReply_AndNoTruckJob()
        {
            int port = LiHost.FreePort();
            // The probe is the conversion component and never answers the conversion request.
            using (var li = StartWithProbeTruck(port, "General/ConversionComponentName=LIUnitTest"))
            {
                var watch = Stopwatch.StartNew();
                Telegram(li, "t1", "4720;PUT;01.002.03");
                WaitFor(li, LiHost.ProbeLog, "msg;performStorageLocationTransformation;RalnenorProzess;0;");
                Assert.Equal("4720;RECEIVED;PUT\n4720;CONVERSION_TIMEOUT\n", WaitFor(li, Replies, "CONVERSION_TIMEOUT"));
                // The timeout reply must arrive at least 8500 ms and at most 20000 ms after the
                // telegram was written.
                Assert.InRange(watch.ElapsedMilliseconds, 8500, 20000);
                // A job whose conversion timed out must never reach the truck.
                Assert.DoesNotContain("msg;sendCommandToLSTruck;", li.ReadFile(LiHost.ProbeLog));
            }
        }

        [Fact]
        public void AutoIdTelegram_TriggersTheReader_ItsDataIsMatchedAndReplied()
        {
            int port = LiHost.FreePort();
            using (var li = StartWithProbeTruck(port))
            {
                Telegram(li, "t1", "4713;SCAN");
                // The back-reference requires PartnerStandIn's answer to the SICK1 TRIGGER request
                // to carry that request's id.
                Assert.Matches("msg;sickSendCommand;RalnenorProzess;0;(\\d+);SICK1,TRIGGER[\\s\\S]*msg;sickSendCommand;PartnerStandIn;1;\\1;0",
                    WaitFor(li, LiHost.ProbeLog, "msg;sickSendCommand;PartnerStandIn;"));
                // Reader data that is a number gives AUTOID with that number. Text that is not a
                // number gives AUTOID;INVALID. Neither line carries the job id.
                Submit(port, "sickDataReceived", new LIMessageCommandVersion(1, 0), new object[] { "SICK1", "98765" });
                WaitFor(li, Replies, "AUTOID;98765");
                Submit(port, "sickDataReceived", new LIMessageCommandVersion(1, 0), new object[] { "SICK1", "no number" });
                Assert.Equal("4713;RECEIVED;SCAN\nAUTOID;98765\nAUTOID;INVALID\n", WaitFor(li, Replies, "AUTOID;INVALID"));
            }
        }

        [Fact]
        public void Rs232Telegram_SendsItsContentThroughRs232()
        {
            int port = LiHost.FreePort();
            using (var line = new PtyPair())
            using (var li = Create(port, new[] { "Rs232" }, "General/TruckComponentName=LIUnitTest"))
            {
                // Here Rs232 opens end A and sends what it receives to the probe, the configured
                // truck.
                li.WriteComponentIni("Rs232", "[General]\nPortName=" + line.A + "\nRecipients=LIUnitTest\n");
                li.Start();
                WaitFor(li, LiHost.ProbeLog, "msg;running;");
                Telegram(li, "t1", "4714;LAMP;GREEN");
                // LAMP sends its value framed by the byte 0x02 before it and a carriage return
                // after it: 1 + 5 + 1 = 7 bytes for GREEN.
                Assert.Equal(Encoding.ASCII.GetBytes("\u0002GREEN\r"), line.Read(7));
                Assert.Contains("Lamp GREEN", WaitFor(li, Osd, "Lamp GREEN"));
                // A LAMP telegram gives no truck job.
                Assert.DoesNotContain("msg;sendCommandToLSTruck;", li.ReadFile(LiHost.ProbeLog));
            }
        }

        [Fact]
        public void ReplyTemplate_FillsGroups_DateAndTime_ConstantsAndColours()
        {
            int port = LiHost.FreePort();
            // The template mixes telegram groups, date parts, control characters and a colour.
            using (var li = StartWithProbeTruck(port, "ReplySection_1/ReplyTextToSend=<jobid>|<action>|<x1>|<x2>|<yyyy>-<mm>-<dd>|<TAB>|<green>|<CR><LF>end"))
            {
                var today = DateTime.Now;
                Telegram(li, "t1", "4730;CAB;01.002.03");
                WaitFor(li, Replies, "end");
                // <jobid> becomes 4730, <action> CAB, <x1> 01.002.03 and <x2> empty. The date
                // parts take today's date, <TAB> a tab, <green> [G], and <CR><LF> CR LF. The file
                // adds its own newline after each reply.
                Assert.Equal("4730|CAB|01.002.03||" + today.ToString("yyyy-MM-dd") + "|\t|[G]|\r\nend\n", li.ReadFile(Replies));
            }
        }

        /// <summary>The truck's answers sent from 013's quick-response panel, as a user clicks them.</summary>
        private static void TruckPanel(FrmTruckSimulator truck, string code)
        {
            // Gui.On and BeginInvoke run the click on the simulator's thread. The button is the
            // one in quickResponsePanel whose text equals the code.
            Gui.On(truck, () => truck.BeginInvoke((Action)(() => Gui.Find<Panel>(truck, "quickResponsePanel").Controls.OfType<Button>().First(b => b.Text == code).PerformClick())));
        }

        [Fact]
        public void SecondPickAtTheSamePosition_WhileTheTruckIsAtItsTarget_GivesTheSamePositionReply_TheTrucks48EndsIt()
        {
            int port = LiHost.FreePort();
            using (var line = new PtyPair(false))
            {
                var truck = line.StartExtendedTruck();
                try
                {
                    using (var li = StartWithSimulatedTruck(port, line, truck))
                    {
                        // the user answers the pick: accepted (20), at the target (51)
                        Gui.On(truck, () => Gui.Find<CheckBox>(truck, "autoReplyCB").Checked = false);

                        // Automatic replies are off, so the pick waits for the answers clicked
                        // below.
                        Telegram(li, "t1", "4730;PICK;02.001.01");
                        // Waits until the byte view shows the pick, so the panel clicks answer
                        // this job.
                        Gui.WaitUntil(() => Gui.Text(truck, "byteTxt").Contains("I: 2.27."), 20000, "pick sent to the truck");
                        TruckPanel(truck, "20");
                        WaitFor(li, Replies, "4730;STARTED");
                        TruckPanel(truck, "51");
                        WaitFor(li, Replies, "4730;AT_DESTINATION");

                        Telegram(li, "t2", "4731;PICK;02.001.01");
                        // The second pick at the same place, while job 4730 is at its target,
                        // gives RECEIVED, AT_DESTINATION and SAME_POSITION at once, with no
                        // STARTED. Job 4730 gets no DONE.
                        Assert.Equal("4730;RECEIVED;PICK\n4730;STARTED\n4730;AT_DESTINATION;02.001.01\n4731;RECEIVED;PICK\n4731;AT_DESTINATION;02.001.01\n4731;SAME_POSITION;02.001.01\n",
                            WaitFor(li, Replies, "SAME_POSITION"));
                        Assert.Contains("Pick again at 02.001.01", WaitFor(li, Osd, "Pick again"));

                        // The truck's 48 ends the second job with DONE.
                        TruckPanel(truck, "48");
                        WaitFor(li, Replies, "4731;DONE");
                    }
                }
                finally { Gui.CloseAll(); }
            }
        }

        [Fact]
        public void AJobSentWhileAnotherWaitsForItsConversion_StaysTheCurrentJobWhenThatConversionTimesOut()
        {
            int port = LiHost.FreePort();
            using (var li = StartWithProbeTruck(port, "General/ConversionComponentName=LIUnitTest"))
            {
                Telegram(li, "t1", "4720;PUT;01.002.03");
                WaitFor(li, LiHost.ProbeLog, "msg;performStorageLocationTransformation;RalnenorProzess;0;");
                // DEL is sent to the truck while job 4720 still waits for its conversion, which
                // the probe never answers.
                Telegram(li, "t2", "4721;DEL");
                WaitFor(li, LiHost.ProbeLog, "msg;sendCommandToLSTruck;RalnenorProzess;0;");
                int job = TruckJobId(li);
                // The conversion timeout of job 4720 must leave 4721 as the current job. The
                // answers carrying 4721's job id must then still give 4721's DONE.
                WaitFor(li, Replies, ";CONVERSION_TIMEOUT");
                TruckAnswer(port, 1, "", -1, job);
                TruckAnswer(port, 70, "", -1, job);
                WaitFor(li, Replies, "4721;DONE");
            }
        }

        [Theory]
        [InlineData("ReplySection_2/EventThatTriggers=WMS_NONSENSE", "RalnenorProzess: In der INI-Datei ist [ReplySection_2] EventThatTriggers ungültig.")]
        [InlineData("General/RegexDataIn=(", "der Wert RegexDataIn=( kein gültiger regulärer Ausdruck")]
        [InlineData("General/TruckComponentName=Nobody", "der Wert TruckComponentName=Nobody kein gültiger Komponentenname")]
        [InlineData("ReplySection_12/ReplyRecipientComponentName=WmsConnectionFileTransfer", "erwartet, dass WmsConnectionFileTransfer den Befehl wmsSendReply")]
        [InlineData("Replies/NumberOfReplySections=13", "fehlt im Abschnitt [ReplySection_13] der Wert für EventThatTriggers")]
        public void BadIniValue_StopsTheStartWithItsMessage(string bad, string message)
        {
            // The bad setting is written after ProbeTruck. Each case must stop the start with its
            // message in stderr, before any running message reaches the probe.
            using (var li = Create(0, new string[0], ProbeTruck.Concat(new[] { bad }).ToArray()))
            {
                li.Start();
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains(message, li.Stderr);
                Assert.DoesNotContain("msg;running", li.ReadFile(LiHost.ProbeLog));
            }
        }
    }
}
