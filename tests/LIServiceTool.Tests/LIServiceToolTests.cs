/*
 * Drives the LIServiceTool program through its windows against LI installs laid out by LiHost.
 * Tool.StartIn copies the built tool into a test folder, creates a Tool inside a new AppDomain
 * based there, and runs the tool's Main on an STA thread. Tests then call that Tool across the
 * domain boundary to answer message boxes, read controls and click buttons, each on the form's own
 * thread. The LI installs carry a probe component whose log shows when the LI started and what it
 * received. Each test calls StartIn first and Close or Ended last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// LIServiceTool as started from a folder: out/LIServiceTool is copied there and its Main runs in
    /// an AppDomain based in that folder (the tool looks for the LI in its own folder). The calls run
    /// there and reach its windows on their thread.
    /// </summary>
    public class Tool : MarshalByRefObject
    {
        /// <summary>
        /// Thread that runs the tool's Main; set by Run, then joined by Ended and Close.
        /// </summary>
        private Thread thread;

        public static Tool StartIn(string folder)
        {
            // Copies every file of the LIServiceTool output beside the built LI into the folder,
            // overwriting what is already there.
            foreach (var file in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(LiHost.Built), "LIServiceTool")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
            // The trailing separator makes the folder the domain's ApplicationBase, so the tool
            // treats it as its own location.
            var domain = AppDomain.CreateDomain("LIServiceTool", null, new AppDomainSetup { ApplicationBase = folder + Path.DirectorySeparatorChar });
            // Since Tool derives from MarshalByRefObject, this returns a proxy, and Run and every
            // later call execute inside the new domain.
            var tool = (Tool)domain.CreateInstanceFromAndUnwrap(typeof(Tool).Assembly.Location, typeof(Tool).FullName);
            tool.Run();
            return tool;
        }

        public void Run()
        {
            // Main is found by assembly name and type name and run on a new STA thread, as
            // WinForms needs.
            thread = Gui.StartSta(() => Gui.RunMain("LIServiceTool", "LIServiceTool.Program"));
        }

        public bool Ended()
        {
            // True only if Main's thread ended within 15 seconds; the thread is left running
            // otherwise.
            return thread.Join(15000);
        }

        /// <summary>Waits for the box holding the text, presses its button (none: closes it) and
        /// returns its texts.</summary>
        public string Answer(string text, string button = null)
        {
            // Blocks until a window containing the text appears.
            var box = Gui.WaitForText(text);
            // The texts are read before the box is dismissed, because they cannot be read once it
            // is gone.
            var all = Gui.AllText(box);
            // With no button named, the box is closed rather than answered.
            if (button == null) Gui.Close(box);
            else Gui.Dismiss(box, b => b.Controls.OfType<Button>().First(c => c.Text == button).PerformClick());
            return all;
        }

        /// <summary>The main window once its Load has run (Mono shows it while Load still runs).</summary>
        private static Form Window
        {
            // Reads the private Form field "shown_raised" by reflection and accepts only the form
            // named Form1 once it is true, so no control is read while Load is still filling it.
            get { return Gui.WaitForForm(f => f.Name == "Form1" && (bool)typeof(Form).GetField("shown_raised", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)); }
        }

        public string Text(string control)
        {
            var form = Window;
            // The control is looked up and read on the form's thread.
            return Gui.On(form, () => Gui.Find<Control>(form, control).Text);
        }

        public string[] Items(string control)
        {
            var form = Window;
            // The ListControl lookup decides whether the name is a ListBox or a ComboBox; either
            // way the items are cast to string, so any item of another type throws.
            return Gui.On(form, () => Gui.Find<ListControl>(form, control) is ListBox
                ? Gui.Find<ListBox>(form, control).Items.Cast<string>().ToArray()
                : Gui.Find<ComboBox>(form, control).Items.Cast<string>().ToArray());
        }

        public void SelectExample(string name)
        {
            var form = Window;
            // Setting SelectedItem raises the combo's selection change just as a user's choice
            // would; the test then reads the example loaded by that handler.
            Gui.On(form, () => Gui.Find<ComboBox>(form, "comboBoxExamples").SelectedItem = name);
        }

        public void Click(params string[] buttons)
        {
            var form = Window;
            // Each button is clicked in its own synchronous call on the form's thread, in the
            // given order, so a key such as Shift affects the keys that follow it.
            foreach (var button in buttons)
                Gui.On(form, () => Gui.Find<Button>(form, button).PerformClick());
        }

        /// <summary>Presses SEND without waiting, as it may open a box.</summary>
        public void Send()
        {
            var form = Window;
            // BeginInvoke only queues the click, so Gui.On returns at once; a synchronous click
            // would block here until any message box it opened was closed.
            Gui.On(form, () => form.BeginInvoke((Action)(() => Gui.Find<Button>(form, "buttonSend").PerformClick())));
        }

        public void Close()
        {
            // Closing every open form ends the message loop; the join result is ignored, unlike in
            // Ended.
            foreach (var form in Gui.OpenForms()) Gui.Close(form);
            thread.Join(15000);
        }
    }

    public class LIServiceToolTests
    {
        private static LiHost Li(int port, bool named = false)
        {
            // Main INI listening on the given port with an empty copy list, plus the MainGui
            // component.
            var li = new LiHost(LiHost.MainIni(port, ""), "MainGui");
            // The probe is installed under a process component's name, which is what the tool
            // lists as a recipient.
            File.Copy(LiHost.ProbeDll, Path.Combine(li.Folder, "components", "RalnenorProzess.dll"));
            li.Start(named);
            // The probe writes "msg;running" once the LI has loaded it, so the LI is up when Li
            // returns.
            li.WaitForFileText(LiHost.ProbeLog, "msg;running");
            return li;
        }

        [Fact]
        public void WithoutLIInItsFolder_ShowsItsMessageAndEnds()
        {
            // A fresh empty folder holds only the tool's files, with no LI beside them.
            var folder = Path.Combine(Path.GetTempPath(), "lst-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var tool = Tool.StartIn(folder);
                var box = tool.Answer("Logistics Interface path not found.");
                // The box names the folder it searched, after "Current path:" and a line break.
                Assert.Contains("Current path:\n" + folder, box);
                Assert.True(tool.Ended());
            }
            finally { Directory.Delete(folder, true); }
        }

        [Fact]
        public void IniNotListening_IsBackedUpSetToListenOnTheToolsPort_AndTheLIRestartedOnRequest()
        {
            // Port 0 and a named start give an INI that does not listen, which the tool has to
            // correct.
            using (var li = Li(0, true))
            {
                // The INI is read before the tool runs, to compare it with the backup and the
                // rewritten file.
                var ini = li.ReadFile("LogistikInterface.ini");
                // the restarted LI inherits this process's environment
                Environment.SetEnvironmentVariable("LI_UNATTENDED", "1");
                // HOME is saved here and restored in finally, because the restarted LI gets this
                // process's environment.
                var home = Environment.GetEnvironmentVariable("HOME");
                Environment.SetEnvironmentVariable("HOME", Path.Combine(li.Folder, "Home"));
                try
                {
                    var tool = Tool.StartIn(li.Folder);
                    tool.Answer("Do you want to restart the Logistics Interface now?", "Yes");
                    // The label shows the install folder with '/' appended.
                    Assert.Equal(li.Folder + "/", tool.Text("labelPathToInstallation"));
                    tool.Close();

                    // The untouched original is kept under components/bu.
                    Assert.Equal(ini, li.ReadFile("components/bu/LogistikInterface.ini"));
                    // Only two values change: ListenForMessagesFromOtherInstances from false to
                    // true, and ListenPort from 0 to 9665.
                    Assert.Equal(ini.Replace("ListenForMessagesFromOtherInstances=false", "ListenForMessagesFromOtherInstances=true").Replace("ListenPort=0", "ListenPort=9665"),
                        li.ReadFile("LogistikInterface.ini"));
                    // The first LI must exit before the restarted one is counted.
                    Assert.True(li.Process.WaitForExit(15000));
                    // Splitting on "msg;running" gives 3 pieces only when the marker occurs twice:
                    // once for the first start and once for the restart.
                    Gui.WaitUntil(() => li.ReadFile(LiHost.ProbeLog).Split(new[] { "msg;running" }, StringSplitOptions.None).Length == 3, 20000, "the restarted LI running");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("HOME", home);
                    Environment.SetEnvironmentVariable("LI_UNATTENDED", null);
                    // Kills every process whose /proc command line contains the LI folder, which
                    // includes the restarted LI; errors from processes that end meanwhile or
                    // cannot be read are ignored.
                    foreach (var process in Process.GetProcesses())
                        try { if (File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains(li.Folder)) process.Kill(); } catch { }
                }
            }
        }

        [Fact]
        public void DatFileChoosesTheServiceIni_WhichGetsItsMissingSection_AndWithoutLIRunningTheChangeIsOnlyReported()
        {
            // This LI is never started, so the tool finds none running.
            using (var li = new LiHost(LiHost.MainIni(LiHost.FreePort(), "")))
            {
                var ini = li.ReadFile("LogistikInterface.ini");
                File.WriteAllText(Path.Combine(li.Folder, "LogistikInterfaceService.ini"), "[General]\nLanguageKey=DE\n");
                // The .dat file names the base name of the INI the tool edits instead of
                // LogistikInterface.ini.
                File.WriteAllText(Path.Combine(li.Folder, "LIServiceTool.dat"), "LogistikInterfaceService");
                var tool = Tool.StartIn(li.Folder);
                // With no LI running, the box reports the change without offering a restart.
                Assert.DoesNotContain("restart", tool.Answer("The Logistics Interface configuration was updated."));
                tool.Close();

                Assert.Equal("[General]\nLanguageKey=DE\n", li.ReadFile("components/bu/LogistikInterfaceService.ini"));
                // The missing [External] section is appended after the existing content, with
                // listening on port 9665.
                Assert.Equal("[General]\nLanguageKey=DE\n[External]\nListenForMessagesFromOtherInstances=true\nListenPort=9665\n", li.ReadFile("LogistikInterfaceService.ini"));
                // The main INI is left as it was.
                Assert.Equal(ini, li.ReadFile("LogistikInterface.ini"));
            }
        }

        [Fact]
        public void ListsTheInstalledProcessComponents_AndLoadsTheExamples()
        {
            using (var li = Li(LiHost.FreePort()))
            {
                // Two copies whose names differ only in case; the list expected below holds
                // UpcProzess once.
                File.Copy(LiHost.ProbeDll, Path.Combine(li.Folder, "components", "UpcProzess.dll"));
                File.Copy(LiHost.ProbeDll, Path.Combine(li.Folder, "components", "upcprozess.dll"));
                // The Examples folder lies beside the install folder, in its parent directory.
                var examples = Path.Combine(Path.GetDirectoryName(li.Folder), "Examples");
                Directory.CreateDirectory(examples);
                File.WriteAllText(Path.Combine(examples, "order.txt"), "WMS;4711;Order");
                // A file without an extension is listed too; names appear without their
                // extensions.
                File.WriteAllText(Path.Combine(examples, "stock"), "WMS;0815;Stock");

                var tool = Tool.StartIn(li.Folder);
                // Sorted first, because only the set of names is checked, not their order.
                Assert.Equal(new[] { "RalnenorProzess", "UpcProzess" }, tool.Items("listBoxRecipients").OrderBy(n => n));
                Assert.Equal(new[] { "order", "stock" }, tool.Items("comboBoxExamples").OrderBy(n => n));
                tool.SelectExample("order");
                Assert.Equal("WMS;4711;Order", tool.Text("textBoxTelegram"));
                tool.Close();
            }
        }

        [Fact]
        public void SendsTheTypedTelegramToTheChosenComponent_AndShowsTheErrorWithTheLIStopped()
        {
            using (var li = Li(LiHost.FreePort()))
            {
                var tool = Tool.StartIn(li.Folder);
                // After buttonShift, the following keys type their other characters: A as "a", 1
                // as "!", 7 as "&" and "," as "<", as the next assertion shows.
                tool.Click("buttonKeyW", "buttonKeyM", "buttonKeyS", "buttonKey;", "buttonKey4", "buttonKey7", "buttonShift", "buttonKeyA", "buttonKey1", "buttonKey7", "buttonKey,");
                Assert.Equal("WMS;47a!&<", tool.Text("textBoxTelegram"));
                tool.Send();
                // The probe logs the telegram as received from LiTesttool, so this checks both the
                // recipient and the text.
                Assert.Contains("msg;externalLinkRawDataReceived;LiTesttool;2;1000000;0,WMS;47a!&<", li.WaitForFileText(LiHost.ProbeLog, "WMS;47a!"));

                // With the LI gone, the second send must fail and show an error.
                li.Process.Kill();
                li.Process.WaitForExit();
                tool.Send();
                // The error box contains the code JHLI100; it is closed without pressing a button.
                tool.Answer("JHLI100");
                tool.Close();
            }
        }
    }
}
