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
                foreach (var name in run.GetValueNames()) run.DeleteValue(name);
                run.SetValue("JHLI_one", "a.exe");
                run.SetValue("JHLI_two", "b.exe");
                run.SetValue("MELVAZA", "LogistikInterface.exe");
            }

            var form = OpenMainWindow();
            try
            {
                var count = Gui.Find<Label>(form, "amountOfInstancesLabel");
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
            Registry.CurrentUser.CreateSubKey(RunKey).Close();
            var root = Path.Combine(Path.GetTempPath(), "ac_" + Guid.NewGuid().ToString("N"));
            var ini = Path.Combine(root, "LogistikInterface", "LogistikInterface.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(ini));
            File.WriteAllText(ini, "[General]\nLanguageKey = EN\nAutostart = false\n");

            var form = OpenMainWindow();
            try
            {
                // Browse: choose the folder in the dialog that the button opens.
                Gui.On(form, () => form.BeginInvoke((Action)(() => Gui.Find<Button>(form, "folderBrowserButton").PerformClick())));
                Gui.ChooseFolderInDialog(root);
                var info = Gui.Find<Label>(form, "additionalInfoLabel");
                Gui.WaitUntil(() => Gui.On(form, () => info.Text).StartsWith(root), 5000, "folder chosen");

                Gui.On(form, () => Gui.Find<RadioButton>(form, "autostartOnButton").Checked = true);
                Assert.Equal("[General]\nLanguageKey = EN\nAutostart = true\n", File.ReadAllText(ini));
                Gui.On(form, () => Gui.Find<RadioButton>(form, "autostartOffButton").Checked = true);
                Assert.Contains("Autostart = false", File.ReadAllText(ini));
            }
            finally { Gui.Close(form); }
        }
    }
}
