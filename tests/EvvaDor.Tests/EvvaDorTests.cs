/*
 * Drives EvvaDor in a full LI process, with requests sent over TCP and results read from the
 * probe's log. Install lays out the LI with MainGui, EvvaDor, Rs232 and the probe and patches
 * EvvaDor.ini; Start also waits until the probe reports running. The truck end is either the
 * simulator form or the test itself reading and writing raw bytes on the pty. Requests carry the
 * probe as sender, so EvvaDor's information messages reach it, and Info builds the regex they must
 * match.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TruckSimulatorAnalyzer;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// An LI with EvvaDor, the Rs232 stand-in on one end of a pty pair and the probe LIUnitTest as
    /// the requester: the requests come in over the LI's TCP listener, the probe logs the answers.
    /// </summary>
    public class EvvaDorTests
    {
        private static LiHost Start(int port, string rs232Port, params string[] evvaDorIni)
        {
            // Any test that needs EvvaDor to take requests must wait for "msg;running;", since
            // telegrams sent earlier could reach an LI that is not ready.
            var li = Install(port, rs232Port, evvaDorIni).Start();
            Assert.Contains("msg;running;", li.WaitForFileText(LiHost.ProbeLog, "msg;running;"));
            return li;
        }

        /// <summary>The shipped EvvaDor.ini with the overrides "Key=Value".</summary>
        private static LiHost Install(int port, string rs232Port, params string[] evvaDorIni)
        {
            // The copy list sends every message to the probe as well, which is how WaitForLog can
            // see Rs232 traffic addressed only to EvvaDor.
            var li = new LiHost(LiHost.MainIni(port, "MainGui,LIUnitTest"), "MainGui", "EvvaDor", "Rs232", LiHost.ProbeDll);
            li.WriteComponentIni("Rs232", "[General]\nPortName=" + rs232Port + "\nRecipients=EvvaDor\n");
            var ini = File.ReadAllLines(Path.Combine(LiHost.Built, "components", "EvvaDor.ini"));
            foreach (var over in evvaDorIni)
                ini = ini.Select(l => l.StartsWith(over.Substring(0, over.IndexOf('=') + 1)) ? over : l).ToArray();
            li.WriteComponentIni("EvvaDor", string.Join("\n", ini));
            return li;
        }

        /// <summary>Sends a request (or information) from the probe to EvvaDor; returns its id.</summary>
        private static int Send(int port, string command, LIMessageKind kind, object data)
        {
            var msg = new LIMessage("LIUnitTest", new[] { "EvvaDor" }, command, new LIMessageCommandVersion(1, 1), kind, data);
            // The listener answers each telegram with one byte, and 0 is the only reply accepted
            // here.
            Assert.Equal(0, LiHost.SendTelegram(port, msg.getXmlVersionOfNode()));
            return msg.msgId;
        }

        /// <summary>The information code sent to the probe for its request id (";code,...,LIUnitTest,id,").</summary>
        private static string Info(int code, string dest, int action, int id)
        {
            // The regex fields are: "\d+" for the information's own id, then code, destination, an
            // empty field, the requested action, requester, request id and -1; Info(70,
            // "01.002.03", -1, 5) ends in "70,01.002.03,,-1,LIUnitTest,5,-1,".
            return "msg;sendCommandToLSTruck;EvvaDor;2;" + "\\d+;" + code + "," + dest + ",," + action + ",LIUnitTest," + id + ",-1,";
        }

        private static void WaitForLog(LiHost li, string regex)
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!System.Text.RegularExpressions.Regex.IsMatch(li.ReadFile(LiHost.ProbeLog), regex) && DateTime.Now < end) System.Threading.Thread.Sleep(100);
            Assert.Matches(regex, li.ReadFile(LiHost.ProbeLog));
        }

        /// <summary>The start sends a delete (22) first: the test answers it as the truck, and waits
        /// until the answer is on its way to EvvaDor (the probe gets a copy of every message).</summary>
        private static void AnswerStartDelete(PtyPair line, LiHost li)
        {
            // The first telegram EvvaDor sends is 2, 22, 13; replying 2, 33, 13 completes the
            // start before any request is sent.
            Assert.Equal(new byte[] { 2, 22, 13 }, line.Read(3));
            line.Write(2, 33, 13);
            WaitForLog(li, "msg;rs232DataReceived;Rs232;");
        }

        [Fact]
        public void TruckJobs_AnsweredAtOnce_DrivenThroughTheSimulator_CodesBackToTheRequester()
        {
            int port = LiHost.FreePort();
            using (var line = new PtyPair(false))
            {
                var truck = line.StartExtendedTruck();
                try
                {
                    using (var li = Start(port, line.B))
                    {
                        Gui.WaitUntil(() => Gui.Text(truck, "byteTxt").Contains("O: 2.33.13"), 15000, "start delete answered");

                        int putaway = Send(port, "sendCommandToLSTruck", LIMessageKind.Request, new object[] { 1, "01.002.03", "", -1 });
                        // The request is answered with code 0, then infos 1, 30, 40 and 70 must
                        // follow in that order, each carrying the putaway's id.
                        WaitForLog(li, "msg;sendCommandToLSTruck;EvvaDor;1;" + putaway + ";0[\\s\\S]*" + Info(1, "01.002.03", 1, putaway) +
                            "[\\s\\S]*" + Info(30, "01.002.03", 1, putaway) + "[\\s\\S]*" + Info(40, "01.002.03", 1, putaway) + "[\\s\\S]*" + Info(70, "01.002.03", 1, putaway));
                        // the long telegram putaway (21): row, place, height, display text, height offset
                        Assert.Contains("I: 2.21." + string.Join(".", Encoding.ASCII.GetBytes("0100203          +000")) + ".13", Gui.Text(truck, "byteTxt"));

                        int delete = Send(port, "sendCommandToLSTruck", LIMessageKind.Request, new object[] { -1, "01.002.03", "", -1 });
                        WaitForLog(li, Info(70, "01.002.03", -1, delete));

                        // Action 40 asks the truck for its location; the simulator logs the
                        // incoming 2.34.13 before the test answers.
                        int location = Send(port, "sendCommandToLSTruck", LIMessageKind.Request, new object[] { 40, "", "", -1 });
                        Gui.WaitUntil(() => Gui.Text(truck, "byteTxt").Contains("I: 2.34.13"), 15000, "location request");
                        Gui.On(truck, () =>
                        {
                            Gui.Find<TextBox>(truck, "txtCmdNumberRealTelegramm1").Text = "60";
                            Gui.Find<TextBox>(truck, "txtPlace1").Text = "0400512";
                        });
                        // BeginInvoke queues the click on the form's thread without waiting for
                        // it.
                        truck.BeginInvoke((Action)(() => Gui.Find<Button>(truck, "cmdSendPlaceTel1").PerformClick()));
                        // The simulator's reply with command 60 and place "0400512" must arrive as
                        // code 80 with the place written as "04.005.12".
                        WaitForLog(li, "msg;sendCommandToLSTruck;EvvaDor;2;\\d+;80,,,40,LIUnitTest," + location + ",-1,04.005.12");

                        // Data that is a string rather than an object array is refused with reply
                        // code 98.
                        int malformed = Send(port, "sendCommandToLSTruck", LIMessageKind.Request, "01.002.03");
                        WaitForLog(li, "msg;sendCommandToLSTruck;EvvaDor;1;" + malformed + ";98");
                    }
                }
                finally { Gui.CloseAll(); }
            }
        }

        [Fact]
        public void IniOffsetWidthOfOne_StopsTheStartWithItsMessage()
        {
            // Port 0 disables the listener and "/dev/null" as the serial port is enough here,
            // because the INI check stops the start first.
            using (var li = Install(0, "/dev/null", "Telegram_DigitsShiftOffsetInMm=1").Start())
            {
                // The process has to end by itself; on timeout stderr is shown as the failure
                // message.
                Assert.True(li.WaitForExit(), li.Stderr);
                Assert.Contains("EvvaDor: Telegram_DigitsPosOffsetInMm, Telegram_DigitsHeightOffsetInMm und Telegram_DigitsShiftOffsetInMm dürfen nicht 1 sein", li.Stderr);
                Assert.DoesNotContain("msg;running", li.ReadFile(LiHost.ProbeLog));
            }
        }

        [Fact]
        public void NavigationDisplayIcon_SendsTheDisplayTelegram()
        {
            int port = LiHost.FreePort();
            using (var line = new PtyPair())
            using (var li = Start(port, line.A))
            {
                AnswerStartDelete(line, li);
                // Sent as Information, so no reply code is logged; only the telegram on the line
                // is checked.
                Send(port, "navigationDisplayIcon", LIMessageKind.Information, new object[] { "Gate", "B", 7, 3.456, true });
                // command 40, row 07, place and height zero, "%1 %2 %3" cut to 10 characters, height offset
                var telegram = "\u0002\u0028" + "0700000" + "Gate B 3.4" + "+000" + "\r";
                Assert.Equal(Encoding.ASCII.GetBytes(telegram), line.Read(telegram.Length));
            }
        }

        [Fact]
        public void TruckWithoutAnswer_TelegramSentAgain_ThenCode253AfterTheConnectionTimeout()
        {
            int port = LiHost.FreePort();
            using (var line = new PtyPair())
            using (var li = Start(port, line.A, "OptionalConnectionTimeoutInSec=5"))
            {
                AnswerStartDelete(line, li);
                int retrieval = Send(port, "sendCommandToLSTruck", LIMessageKind.Request, new object[] { 2, "02.003.04", "", -1 });
                var telegram = Encoding.ASCII.GetBytes("\u0002\u00140200304          +000\r");
                Assert.Equal(telegram, line.Read(telegram.Length));
                Assert.Equal(telegram, line.Read(telegram.Length)); // after 2 s without a reply
                WaitForLog(li, Info(253, "02.003.04", 2, retrieval));
            }
        }
    }
}
