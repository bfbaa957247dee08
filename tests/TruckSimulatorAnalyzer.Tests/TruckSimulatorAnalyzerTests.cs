/*
 * Drives the TruckSimulatorAnalyzer window end to end over a pseudo-terminal pair: the program
 * writes to end A and the test reads and writes end B through the line object. Start runs the
 * program's main entry on an STA thread and waits for its form, and Open also opens the port.
 * Every control access goes through Gui.On so that it runs on the form's thread. Clicks go through
 * Act so that a dialog cannot block the test. Each test ends with Gui.CloseAll in a finally block,
 * so no window outlives it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TruckSimulatorAnalyzer;
using Xunit;

namespace LogistikInterface.Tests
{
    public class TruckSimulatorAnalyzerTests
    {
        static FrmTruckSimulator Start(string language)
        {
            // Runs the program's main entry on its own STA thread, passing the language as the
            // argument.
            Gui.StartSta(() => Gui.RunMain("TruckSimulatorAnalyzer", "TruckSimulatorAnalyzer.FrmTruckSimulator", language));
            // Blocks until a window of the form's type exists and returns that instance.
            return (FrmTruckSimulator)Gui.WaitForForm(f => f is FrmTruckSimulator);
        }

        /// <summary>Starts the program and opens end A of the line from the settings panel.</summary>
        static FrmTruckSimulator Open(PtyPair line)
        {
            var form = Start("EN");
            Gui.On(form, () => Gui.Find<ComboBox>(form, "comboComPort").Text = line.A);
            Act(form, () => Gui.Find<Button>(form, "cmdOpenComPort").PerformClick());
            try
            {
                // An enabled role box is the only sign used that the port opened. On timeout,
                // every window is closed before the exception is rethrown, because the caller's
                // try block has not started yet.
                Gui.WaitUntil(() => Gui.On(form, () => Gui.Find<ComboBox>(form, "cmbRolle").Enabled), 5000, "port open");
            }
            catch { Gui.CloseAll(); throw; }
            return form;
        }

        /// <summary>Clicks etc. run without waiting, so that a message box they open fails the
        /// test instead of blocking it; Gui.CloseAll closes it.</summary>
        static void Act(Form form, Action action)
        {
            // BeginInvoke only queues the action on the form's thread and returns at once.
            form.BeginInvoke(action);
        }

        [Fact]
        public void SendsShortAndLongTelegramsAsSet()
        {
            using (var line = new PtyPair())
            {
                var form = Open(line);
                try
                {
                    Gui.On(form, () =>
                    {
                        Gui.Find<ComboBox>(form, "cmbRolle").SelectedIndex = 1;
                        Gui.Find<ComboBox>(form, "cmbTelegramm1").SelectedIndex = 0; // "20 - Job accepted"
                    });
                    Act(form, () => Gui.Find<Button>(form, "cmdSendCmdFromCombo1").PerformClick());
                    // A short telegram is the start byte 2, the command number and the end byte
                    // 13, with no payload and no checksum.
                    Assert.Equal(new byte[] { 2, 20, 13 }, line.Read(3));

                    Gui.On(form, () =>
                    {
                        // The start and end characters come from these boxes, which is why the
                        // next telegram is framed by 1 and 4 instead of 2 and 13.
                        Gui.Find<TextBox>(form, "startCharTB").Text = "1";
                        Gui.Find<TextBox>(form, "endCharTB").Text = "4";
                        Gui.Find<CheckBox>(form, "chkXor").Checked = true;
                        Gui.Find<TextBox>(form, "txtCmdNumberRealTelegramm1").Text = "27";
                        Gui.Find<TextBox>(form, "txtPlace1").Text = "012.\"a.b\"";
                    });
                    Act(form, () => Gui.Find<Button>(form, "cmdSendPlaceTel1").PerformClick());
                    // checksum: XOR of (position * byte) % 256 over start, command and payload
                    Assert.Equal(new byte[] { 1, 27, 48, 49, 50, 97, 46, 98, 141, 4 }, line.Read(10));
                    // The log keeps the first telegram as outgoing "O:" with dot-separated decimal
                    // bytes.
                    Assert.Contains("] O: 2.20.13", Gui.Text(form, "txt"));
                }
                finally { Gui.CloseAll(); }
            }
        }

        [Fact]
        public void ShowsReceivedTelegramsInTheThreeViewsAndMarksTheChecksum()
        {
            using (var line = new PtyPair())
            {
                var form = Open(line);
                try
                {
                    Gui.On(form, () =>
                    {
                        Gui.Find<ComboBox>(form, "cmbRolle").SelectedIndex = 1;
                        Gui.Find<CheckBox>(form, "chkXor").Checked = true;
                    });
                    // This telegram carries payload "12" and checksum byte 113, which the form
                    // accepts.
                    line.Write(2, 20, 49, 50, 113, 13);
                    Gui.WaitUntil(() => Gui.Text(form, "txt").Contains("[OK]"), 5000, "telegram shown");
                    // In the main view, printable payload bytes are followed by their character in
                    // parentheses, and the checksum byte gets its verdict.
                    Assert.Contains("] I: 2.20.49(1).50(2).113[OK].13", Gui.Text(form, "txt"));
                    // The ASCII view prints printable bytes as text and wraps the other bytes in
                    // braces.
                    Assert.Contains("] I: {2}{20}12{113}[OK]{13}", Gui.Text(form, "asciiTxt"));
                    Assert.Contains("] I: 2.20.49.50.113[OK].13", Gui.Text(form, "byteTxt"));

                    Gui.On(form, () => Gui.Find<CheckBox>(form, "transTruckCodesCB").Checked = true);
                    // This is the same telegram as before except for the checksum byte, so the
                    // [ERR] mark comes from that one change.
                    line.Write(2, 20, 49, 50, 114, 13);
                    Gui.WaitUntil(() => Gui.Text(form, "txt").Contains("[ERR]"), 5000, "bad telegram shown");
                    // With code translation on, the command byte also shows its name inside the
                    // braces.
                    Assert.Contains("] I: {2}{20-Retrieval}12{114}[ERR]{13}", Gui.Text(form, "asciiTxt"));
                }
                finally { Gui.CloseAll(); }
            }
        }

        [Fact]
        public void ExtendedRoleAnswersByTheAutoReplyRules()
        {
            using (var line = new PtyPair())
            {
                var form = Open(line);
                try
                {
                    Gui.On(form, () =>
                    {
                        Gui.Find<ComboBox>(form, "cmbRolle").SelectedIndex = 2;
                        Gui.Find<CheckBox>(form, "autoReplyCB").Checked = true;
                    });
                    // In role 2 with auto reply on, command 22 is answered by a single telegram
                    // with command 33.
                    line.Write(2, 22, 13);
                    Assert.Equal(new byte[] { 2, 33, 13 }, line.Read(3));
                    line.Write(2, 20, 49, 50, 13);
                    // One received telegram can trigger several replies, here commands 20, 51 and
                    // 21, in that order.
                    Assert.Equal(new byte[] { 2, 20, 13, 2, 51, 13, 2, 21, 13 }, line.Read(9));
                    line.Write(2, 25, 13);
                    // No bytes within 600 ms means command 25 has no rule.
                    Assert.True(line.Quiet(600));

                    // the quick buttons offer the replies Cmd2TR lists for the last received command
                    var panel = Gui.Find<Panel>(form, "quickResponsePanel");
                    // Looks a quick button up by its caption and reads Enabled on the form's
                    // thread.
                    Func<string, bool> enabled = text => Gui.On(form, () => panel.Controls.OfType<Button>().First(b => b.Text == text).Enabled);
                    Assert.True(enabled("57"));
                    // The last command received was 25, so 57 is offered and 20 is not.
                    Assert.False(enabled("20"));

                    // the terminal's role hides the box, and the rules answer nothing there
                    Gui.On(form, () => Gui.Find<ComboBox>(form, "cmbRolle").SelectedIndex = 0);
                    // A command that role 2 answered gets no reply in role 0.
                    line.Write(2, 20, 13);
                    Assert.True(line.Quiet(600));
                }
                finally { Gui.CloseAll(); }
            }
        }

        [Fact]
        public void SavedSettingsAreLoadedAtTheNextStartAndOpenThePort()
        {
            using (var line = new PtyPair())
            {
                var app = Path.Combine(line.Dir, "app");
                Directory.CreateDirectory(app);
                // Points three levels above the test assembly's folder, into the built program's
                // output.
                var built = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TruckSimulatorAnalyzerTests).Assembly.CodeBase).LocalPath), "../../../out/TruckSimulatorAnalyzer");
                // Leaves out .bin files, so the copied program starts only with the settings saved
                // below.
                foreach (var file in Directory.GetFiles(built, "*.*").Where(f => !f.EndsWith(".bin")))
                    File.Copy(file, Path.Combine(app, Path.GetFileName(file)));

                var form = Open(line);
                Gui.On(form, () =>
                {
                    Gui.Find<ComboBox>(form, "cmbRolle").SelectedIndex = 2;
                    Gui.Find<CheckBox>(form, "autoReplyCB").Checked = true;
                    // Sends the save to TruckSimulatorAnalyzer.bin beside the copied executable.
                    form.saveFile = Path.Combine(app, "TruckSimulatorAnalyzer.bin");
                });
                // save_Click is non-public, so reflection invokes it with a null sender. Act keeps
                // it from blocking.
                Act(form, () => typeof(FrmTruckSimulator).GetMethod("save_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty }));
                try { Gui.WaitUntil(() => File.Exists(form.saveFile), 5000, "settings saved"); }
                finally { Gui.CloseAll(); }

                // Starts the copied executable under mono as a separate process, with MONO_IOMAP
                // set to all.
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "TruckSimulatorAnalyzer.exe") + "\"") { UseShellExecute = false };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                var program = Process.Start(start);
                try
                {
                    // until the program has opened the port, what is written is dropped
                    for (int i = 0; i < 30; i++)
                    {
                        // Resends command 22 up to 30 times. The loop stops at the first reply
                        // within 700 ms, which the next assert reads.
                        line.Write(2, 22, 13);
                        if (!line.Quiet(700)) break;
                    }
                    Assert.Equal(new byte[] { 2, 33, 13 }, line.Read(3));
                }
                finally { program.Kill(); program.WaitForExit(5000); }
            }
        }

        [Fact]
        public void LanguageArgumentSwitchesTheTexts()
        {
            // Lowercase "fr" is passed as it stands. The wait lets the form apply the texts.
            var form = Start("fr");
            try
            {
                Gui.WaitUntil(() => Gui.Text(form, "lblRolle") == "Fonction:", 5000, "French texts");
                Assert.StartsWith("Simulateur de chariot", Gui.On(form, () => form.Text));
                // Choosing DE in the language box changes the texts at once, with no restart.
                Gui.On(form, () => Gui.Find<ComboBox>(form, "comboLanguage").SelectedItem = "DE");
                Assert.Equal("Rolle:", Gui.Text(form, "lblRolle"));
                Assert.Equal("Port öffnen", Gui.Text(form, "cmdOpenComPort"));
            }
            finally { Gui.CloseAll(); }
        }
    }
}
