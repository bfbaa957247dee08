/*
 * Tests LIAutostartCleaner against the current user's Run key and its LogistikInterface.ini. Two
 * tests open the main form on an STA thread and work its controls on the form's thread through
 * Gui.On: one counts and deletes Run values whose names start with "JHLI", the other rewrites
 * Autostart in the INI under a folder chosen in the browse dialog. The third runs the program
 * without a window from a shell script, with HOME pointing at a temp folder so Mono's registry
 * lives in files the test lays out and reads back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using LIAutostartCleaner;
using Microsoft.Win32;
using Xunit;

namespace LogistikInterface.Tests
{
    public class LIAutostartCleanerTests
    {
        const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        static Form OpenMainWindow()
        {
            Gui.StartSta(() => Application.Run(new LIAutostartCleanerMainGuiForm("LI Autostart Cleaner")));
            return Gui.WaitForText("LI Autostart Cleaner");
        }

        [Fact]
        public void CountsAndDeletesOnlyTheJhliValues()
        {
            using (var run = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The Run key is emptied first so the count shown is exactly the two values set
                // here.
                foreach (var name in run.GetValueNames()) run.DeleteValue(name);
                run.SetValue("JHLI_one", "a.exe");
                run.SetValue("JHLI_two", "b.exe");
                // A value whose name lacks the "JHLI" start must survive the clean.
                run.SetValue("MELVAZA", "LogistikInterface.exe");
            }

            var form = OpenMainWindow();
            try
            {
                var count = Gui.Find<Label>(form, "amountOfInstancesLabel");
                // The label is read on the form's thread; it must show 2 before the clean and 0
                // after.
                Assert.Equal("2", Gui.On(form, () => count.Text));
                Gui.On(form, () => Gui.Find<Button>(form, "cleanButton").PerformClick());
                Assert.Equal("0", Gui.On(form, () => count.Text));
            }
            finally { Gui.Close(form); }

            using (var run = Registry.CurrentUser.OpenSubKey(RunKey))
                Assert.Equal(new[] { "MELVAZA" }, run.GetValueNames());
        }

        [Fact]
        public void SwitchingAutostartRewritesTheIniInTheBrowsedFolder()
        {
            // Creating the Run key up front gives the form an existing key to open even when the
            // registry is empty.
            Registry.CurrentUser.CreateSubKey(RunKey).Close();
            var root = Path.Combine(Path.GetTempPath(), "ac_" + Guid.NewGuid().ToString("N"));
            var ini = Path.Combine(root, "LogistikInterface", "LogistikInterface.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            // The spaces around "=" are kept so the exact comparison later shows that only the
            // value changes.
            File.WriteAllText(ini, "[General]\nLanguageKey = EN\nAutostart = false\n");

            var form = OpenMainWindow();
            try
            {
                // Browse: choose the folder in the dialog that the button opens.
                Gui.On(form, () => form.BeginInvoke((Action)(() => Gui.Find<Button>(form, "folderBrowserButton").PerformClick())));
                Gui.ChooseFolderInDialog(root);
                var info = Gui.Find<Label>(form, "additionalInfoLabel");
                // The info label starts with the chosen folder once the choice has been taken.
                Gui.WaitUntil(() => Gui.On(form, () => info.Text).StartsWith(root), 5000, "folder chosen");

                Gui.On(form, () => Gui.Find<RadioButton>(form, "autostartOnButton").Checked = true);
                // Only the Autostart value changes; the other line and the spacing stay as they
                // were.
                Assert.Equal("[General]\nLanguageKey = EN\nAutostart = true\n", File.ReadAllText(ini));
                Gui.On(form, () => Gui.Find<RadioButton>(form, "autostartOffButton").Checked = true);
                Assert.Contains("Autostart = false", File.ReadAllText(ini));
            }
            finally { Gui.Close(form); }
        }

        /// <summary>The command line as the README starts it, without MONO_IOMAP: the fixed INI is the file
        /// named C:\jalralia\LogistikInterface\LogistikInterface.ini in the working folder (laid out and read
        /// back by sh, as this test process runs under MONO_IOMAP).</summary>
        [Theory]
        [InlineData("true")]
        [InlineData("false")]
        public void CommandLineSetsAutostartAndCleansTheJhliValuesWithoutAWindow(string autostart)
        {
            var root = Path.Combine(Path.GetTempPath(), "acl_" + Guid.NewGuid().ToString("N"));
            // The path mirrors Mono's registry layout under HOME, so values.xml holds the Run key
            // for the started process.
            var run = Path.Combine(root, "Home", ".mono", "registry", "CurrentUser", "software", "microsoft", "windows", "currentversion", "run");
            Directory.CreateDirectory(run);
            File.WriteAllText(Path.Combine(run, "values.xml"), "<values>\n<value name=\"JHLI_one\" type=\"string\">a.exe</value>\n<value name=\"MELVAZA\" type=\"string\">b.exe</value>\n</values>\n");
            // The INI starts with the opposite value, so the expected text proves the command line
            // changed it.
            File.WriteAllText(Path.Combine(root, "ini.txt"), "[General]\nAutostart = " + (autostart == "true" ? "false" : "true") + "\nTerminalID=0\n");
            // The script copies the INI in under its fixed name, runs the program with HOME set
            // and MONO_IOMAP removed, stops with exit code 1 on failure, and copies the INI back
            // for checking.
            File.WriteAllText(Path.Combine(root, "run.sh"), "cp ini.txt 'C:\\jalralia\\LogistikInterface\\LogistikInterface.ini'\n"
                + "env -u MONO_IOMAP HOME=\"$PWD/Home\" mono \"$1\" " + autostart + " || exit 1\n"
                + "cp 'C:\\jalralia\\LogistikInterface\\LogistikInterface.ini' ini.txt\n");

            var info = new System.Diagnostics.ProcessStartInfo("sh", "run.sh \"" + typeof(LIAutostartCleanerMainGuiForm).Assembly.Location + "\"") { WorkingDirectory = root, UseShellExecute = false };
            using (var process = System.Diagnostics.Process.Start(info))
                Assert.True(process.WaitForExit(30000) && process.ExitCode == 0, "ends by itself");

            // Carriage returns are removed so the check does not depend on the line endings the
            // program writes.
            Assert.Equal("[General]\nAutostart = " + autostart + "\nTerminalID=0\n", File.ReadAllText(Path.Combine(root, "ini.txt")).Replace("\r", ""));
            var values = File.ReadAllText(Path.Combine(run, "values.xml"));
            Assert.DoesNotContain("JHLI_one", values);
            Assert.Contains("MELVAZA", values);
            Directory.Delete(root, true);
        }
    }
}
