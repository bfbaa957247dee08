/*
 * Tests the LanneTia INI editor: its password prompt through Main, and its MainForm opened
 * directly in a per-test folder of components copied from the test data. Helpers read private
 * fields by reflection to wait until the editor and its rows have finished loading, then read and
 * change rows on the form's thread. Actions that open modal boxes are queued with Later and
 * answered with Answer. Tests then check the saved INI and the change log LanneTiaLog.txt. Each
 * test must install its files before calling OpenEditor, because the editor reads the folder while
 * it loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanneTia;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// The password prompt through Main; the editor as Main opens it after a passed check (no
    /// password passes the shipped one), in a folder of components made for each test.
    /// </summary>
    public class LanneTiaTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "lt_" + Guid.NewGuid().ToString("N"));

        /// <summary>Puts the named files of the test data into the components folder, with an empty
        /// binary beside each component.</summary>
        string Install(params string[] files)
        {
            var components = Path.Combine(dir, "components");
            Directory.CreateDirectory(components);
            foreach (var file in files)
            {
                // Test data comes from the data folder beside the test assembly.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", file), Path.Combine(components, file));
                // Each file gets an empty .dll of the same base name, for example Sample.lic and
                // Sample.ini both get Sample.dll.
                File.WriteAllText(Path.Combine(components, Path.GetFileNameWithoutExtension(file) + ".dll"), "");
            }
            return components;
        }

        /// <summary>Opens the editor in the test's folder, as Main does once the password passed;
        /// whileLoading answers what its Load asks.</summary>
        MainForm OpenEditor(Action whileLoading = null)
        {
            // The editor works on the process's current directory, so the test folder is set
            // before the form is created.
            Environment.CurrentDirectory = dir;
            var before = Gui.OpenForms();
            // The editor runs its own message loop on a new STA thread.
            Gui.StartSta(() => Application.Run(new MainForm()));
            // Runs before the form is looked for, because a question asked during Load blocks the
            // form until it is answered.
            if (whileLoading != null) whileLoading();
            // Forms open before this call are excluded, so an editor left over from another test
            // is never picked.
            var form = (MainForm)Gui.WaitForForm(f => f is MainForm && !before.Contains(f));
            WaitForTabs(form);
            return form;
        }

        /// <summary>Waits until the selected component is loaded (its index is the last one loaded).
        /// The editor's Load lets messages through, so calls on its thread can come in midway.</summary>
        static void WaitForTabs(Form form)
        {
            // Reads the private field lastIndex, which is -1 until a component is loaded.
            var lastIndex = typeof(MainForm).GetField("lastIndex", BindingFlags.Instance | BindingFlags.NonPublic);
            // Loaded means lastIndex is not negative and equals the index selected in
            // LBComponents; each check runs on the form's thread.
            Gui.WaitUntil(() => Gui.On(form, () => (int)lastIndex.GetValue(form) >= 0 && (int)lastIndex.GetValue(form) == Gui.Find<ListBox>(form, "LBComponents").SelectedIndex), 15000, "component loaded");
        }

        /// <summary>Answers the message box that holds the text, until it is gone.</summary>
        static void Answer(string text, DialogResult result)
        {
            // Setting DialogResult closes a modal box; Dismiss waits until it has gone.
            Gui.Dismiss(Gui.WaitForText(text), box => box.DialogResult = result);
        }

        /// <summary>Runs the action on the form's thread without waiting, for one that opens a modal box.</summary>
        static void Later(Form form, Action action)
        {
            // BeginInvoke only queues the action, so this returns before any modal box opens.
            Gui.On(form, () => form.BeginInvoke(action));
        }

        static void Leave(Control control)
        {
            // OnLeave is protected, so it is invoked by reflection; this raises Leave, where the
            // row checks and takes its value, without moving focus.
            typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Shows the section's tab and returns its rows once they have filled themselves in.</summary>
        static ValueControl[] Rows(Form form, string section)
        {
            var tabs = Gui.Find<TabControl>(form, "TCMainTab");
            var rows = Gui.On(form, () =>
            {
                var page = tabs.TabPages.Cast<TabPage>().First(p => p.Text == section);
                tabs.SelectedTab = page;
                // The rows are the children of the first control on the tab page, and all of them
                // must be ValueControls or the cast throws.
                return page.Controls[0].Controls.Cast<ValueControl>().ToArray();
            });
            // Each row sets its private loaded flag once it has filled itself in after its tab was
            // shown.
            var loaded = typeof(ValueControl).GetField("loaded", BindingFlags.Instance | BindingFlags.NonPublic);
            Gui.WaitUntil(() => Gui.On(form, () => rows.All(r => (bool)loaded.GetValue(r))), 15000, "rows shown");
            return rows;
        }

        /// <summary>What the row shows: the text, the check, the choice or the checked list.</summary>
        static string Shown(ValueControl row)
        {
            return Gui.On(row, () =>
            {
                // Takes the first child with one of the four value names; the row type decides
                // which one it has.
                var control = row.Controls.Cast<Control>().First(c => c.Name == "TBValue" || c.Name == "CBValue" || c.Name == "CBComponent" || c.Name == "LBComponents");
                if (control is CheckBox) return ((CheckBox)control).Checked.ToString();
                // Checked items are joined with commas, for example "Other,Sample".
                if (control is CheckedListBox) return string.Join(",", ((CheckedListBox)control).CheckedItems.Cast<object>());
                // Concatenating with "" turns a null selection into an empty string.
                return control is ComboBox ? "" + ((ComboBox)control).SelectedItem : control.Text;
            });
        }

        static string Label(ValueControl row)
        {
            // The private field text holds the row's label.
            return (string)typeof(ValueControl).GetField("text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row);
        }

        static ValueControl Row(Form form, string section, string label)
        {
            // Rows also selects the section's tab; First throws if no row has the label.
            return Rows(form, section).First(r => Label(r) == label);
        }

        static string[] Components(Form form)
        {
            return Gui.On(form, () => Gui.Find<ListBox>(form, "LBComponents").Items.Cast<object>().Select(i => i.ToString()).ToArray());
        }

        [Fact]
        public void AWrongPasswordEndsTheProgramWithoutTheEditor()
        {
            // Runs the whole program through Main, so the password prompt comes first.
            var main = Gui.StartSta(() => Gui.RunMain("LanneTia", "LanneTia.Program"));
            var prompt = Gui.WaitForForm(f => f is PasswordForm);
            Gui.On(prompt, () => Gui.Find<TextBox>(prompt, "TBPassword").Text = "secret");
            Gui.On(prompt, () => Gui.Find<Button>(prompt, "BTOK").PerformClick());
            // Main has to end by itself within 15 seconds once the password is wrong.
            Assert.True(main.Join(15000), "the program ended");
            Assert.DoesNotContain(Gui.OpenForms(), f => f is MainForm);
        }

        [Fact]
        public void ListsTheDescribedComponentsAndBuildsARowOfTheRightTypePerEntry()
        {
            var components = Install("Sample.lic", "Sample.ini", "Expert.lic", "Expert.ini");
            // Other has an INI and an exe but no .lic, so it is not listed.
            File.WriteAllText(Path.Combine(components, "Other.ini"), "");
            File.WriteAllText(Path.Combine(components, "Other.exe"), "");
            var form = OpenEditor();
            try
            {
                // Expert is hidden in normal mode, which leaves only Sample.
                Assert.Equal(new[] { "Sample" }, Components(form));
                Assert.Equal("A component with one entry of every type", Gui.On(form, () => Gui.Find<Label>(form, "LBComponentDescription").Text));
                Assert.Equal(new[] { "Main", "Files", "Links" }, Gui.On(form, () => Gui.Find<TabControl>(form, "TCMainTab").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));

                // Each row: its type, what it shows of the INI's value.
                var main = Rows(form, "Main");
                // One row per entry, with its control type chosen by the entry's type.
                Assert.Equal(new[] { "BooleanControl", "IntegerControl", "DoubleControl", "StringControl", "EnumControl" }, main.Select(r => r.GetType().Name));
                Assert.Equal(new[] { "True", "7", "2.5", "XY", "SLOW" }, main.Select(Shown));
                var files = Rows(form, "Files");
                Assert.Equal(new[] { "PathControl", "FileControl" }, files.Select(r => r.GetType().Name));
                Assert.Equal(new[] { "/tmp/in", "/tmp/log.txt" }, files.Select(Shown));
                var links = Rows(form, "Links");
                Assert.Equal(new[] { "LIComponentControl", "LIComponentListControl", "MasterGuiComponentControl" }, links.Select(r => r.GetType().Name));
                // The link rows offer the installed names; MasterGui shows "<auto>".
                Assert.Equal(new[] { "Other", "Other,Sample", "<auto>" }, links.Select(Shown));
            }
            finally { Gui.Close(form); }
        }
    
        [Fact]
        public void AChangedValueIsSavedToTheIniAndLogged()
        {
            var ini = Path.Combine(Install("WmsConnectionFileTransfer.lic", "WmsConnectionFileTransfer.ini"), "WmsConnectionFileTransfer.ini");
            var form = OpenEditor();
            try
            {
                Assert.Equal(new[] { "WmsConnectionFileTransfer" }, Components(form));
                var retries = Row(form, "General_File_Reading", "Reading retries");
                Assert.Equal("2", Shown(retries));
                // The new text and Leave run in one call on the form's thread, so the row takes
                // the value before Save is checked.
                Gui.On(form, () => { var box = Gui.Find<TextBox>(retries, "TBValue"); box.Text = "5"; Leave(box); });
                // Save becomes enabled only after a change.
                Assert.True(Gui.On(form, () => Gui.Find<Button>(form, "BTSave").Enabled));
                // Queued, because Save asks for confirmation in a modal box.
                Later(form, () => Gui.Find<Button>(form, "BTSave").PerformClick());
                Answer("Save changes in 'WmsConnectionFileTransfer.ini' ?", DialogResult.Yes);
                // Values are written as "key = value".
                Gui.WaitUntil(() => File.ReadAllText(ini).Contains("MaxNumberOfReadingRetries = 5"), 5000, "INI saved");
            }
            finally { Gui.Close(form); }

            var lines = File.ReadAllLines(ini);
            // Entries that were not changed stay in the file.
            Assert.Contains("MsToWaitForNextTryAfterError = 300", lines);
            Assert.Contains("[General_File_Reading]", lines);
            var log = File.ReadAllLines(Path.Combine(dir, "LanneTiaLog.txt"));
            // The first log line is the column header.
            Assert.Equal("date_time;file;section;parameter;old_value;new_value", log[0]);
            // (the check boxes shown write back "True" as "true", which is logged too)
            Assert.Contains(log, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\d{8}_\d{6};WmsConnectionFileTransfer.ini;General_File_Reading;MaxNumberOfReadingRetries;2;5$"));
        }
    
        [Fact]
        public void AMissingIniIsCreatedAfterAskingAndFilledWithTheDefaults()
        {
            // Only the .lic is installed, so the INI is missing.
            var ini = Path.Combine(Install("Sample.lic"), "Sample.ini");
            // The editor's Load asks whether to create the missing INI; this answers while Load
            // waits.
            var form = OpenEditor(() => Answer("Component: Sample has no ini-File! Create it?", DialogResult.Yes));
            Assert.True(File.Exists(ini));
            // Closing asks to save what was created.
            Later(form, form.Close);
            Answer("Save changes in 'Sample.ini' ?", DialogResult.Yes);
            Gui.WaitUntil(() => File.ReadAllText(ini) != "", 5000, "INI saved");
            // The INI is written section by section in the order of the description, with defaults
            // and empty values where none is set.
            Assert.Equal(new[] { "[Main]", "Active = false", "Count = 5", "Factor = 1.5", "Code = AB", "Mode = FAST", "[Files]", "Folder = ", "Log = ", "[Links]", "Partner = ", "Copies = ", "MasterGui = " }, File.ReadAllLines(ini));
            // A created value is logged with an empty old value.
            Assert.Contains(File.ReadAllLines(Path.Combine(dir, "LanneTiaLog.txt")), l => l.EndsWith(";Sample.ini;Main;Count;;5"));
        }

        [Fact]
        public void AValueMissingFromAnEmptySectionIsCreatedInThatSection()
        {
            var ini = Path.Combine(Install("Sample.lic", "Sample.ini"), "Sample.ini");
            // Removing Folder and Log leaves the [Files] section empty.
            File.WriteAllLines(ini, File.ReadAllLines(ini).Where(l => !l.StartsWith("Folder") && !l.StartsWith("Log")));
            var form = OpenEditor();
            // In expert mode the missing entries can be shown, which asks to create them.
            Gui.On(form, () => Gui.Find<ComboBox>(form, "CBMode").SelectedIndex = 1);
            // Waits for that reload before the next change.
            WaitForTabs(form);
            // Showing entries that do not exist yet asks once per missing entry whether to create
            // it.
            Later(form, () => Gui.Find<CheckBox>(form, "CBHideNotExistant").Checked = false);
            Answer("value: 'Folder' not found! Create it?", DialogResult.Yes);
            Answer("value: 'Log' not found! Create it?", DialogResult.Yes);
            Later(form, form.Close);
            Answer("Save changes in 'Sample.ini' ?", DialogResult.Yes);
            Gui.WaitUntil(() => File.ReadAllText(ini).Contains("Folder"), 5000, "INI saved");
            // The created entries follow the [Files] header and come before [Links]; Tuning and
            // Legacy come just before them.
            Assert.Equal(new[] { "Tuning = 3", "Legacy = 1", "[Files]", "Folder = ", "Log = ", "[Links]" },
                File.ReadAllLines(ini).SkipWhile(l => l != "Tuning = 3").Take(6));
        }

        [Fact]
        public void ResetRestoresTheDefaultAndValuesOutsideTheRangeOrPatternAreRefused()
        {
            var ini = Path.Combine(Install("Sample.lic", "Sample.ini"), "Sample.ini");
            var form = OpenEditor();
            try
            {
                var count = Row(form, "Main", "Count");
                var countBox = Gui.Find<TextBox>(count, "TBValue");
                // 99 lies outside the allowed range of 1 to 10.
                Gui.On(form, () => countBox.Text = "99");
                Later(form, () => Leave(countBox));
                Answer("Value has to between 1 and 10", DialogResult.OK);
                // After the refusal is confirmed, the row returns to its default, 5.
                Gui.WaitUntil(() => Shown(count) == "5", 5000, "default back");

                // 3 lies within the range, so it is taken without a box and the call can be
                // synchronous.
                Gui.On(form, () => { countBox.Text = "3"; Leave(countBox); });
                Assert.Equal("3", Shown(count));
                // Reset sets the row back to its default.
                Gui.On(form, () => Gui.Find<Button>(count, "BTReset").PerformClick());
                Assert.Equal("5", Shown(count));

                var codeBox = Gui.Find<TextBox>(Row(form, "Main", "Code"), "TBValue");
                // "ab1" does not match ^[A-Z]+$.
                Gui.On(form, () => codeBox.Text = "ab1");
                Later(form, () => Leave(codeBox));
                Answer("Value did not match to the following regular expression:^[A-Z]+$", DialogResult.OK);

                Later(form, () => Gui.Find<Button>(form, "BTSave").PerformClick());
                Answer("Save changes in 'Sample.ini' ?", DialogResult.Yes);
                Gui.WaitUntil(() => File.ReadAllText(ini).Contains("Count = 5"), 5000, "INI saved");
            }
            finally { Gui.Close(form); }
            // The refused code was not saved; Sample.ini's XY stays.
            Assert.Contains("Code = XY", File.ReadAllLines(ini));
        }

        [Fact]
        public void TheOnScreenKeyboardTypesIntoTheChosenRow()
        {
            var ini = Path.Combine(Install("Sample.lic", "Sample.ini"), "Sample.ini");
            var form = OpenEditor();
            try
            {
                var code = Row(form, "Main", "Code");
                // Queued, because the keyboard opens as a modal form.
                Later(form, () => Gui.Find<Button>(code, "BTKeyboard").PerformClick());
                var keyboard = Gui.WaitForForm(f => f is KeyboardForm);
                // The keyboard opens holding the row's current value.
                Gui.WaitUntil(() => Gui.On(keyboard, () => Gui.Find<TextBox>(keyboard, "TBResult").Text) == "XY", 5000, "the row's value in the keyboard");
                // Clears the text, switches the key layout, then types Q and Z, giving "QZ".
                foreach (var key in new[] { "cmdClear", "cmdAbc123", "cmdQ", "cmdZ" })
                    Gui.On(keyboard, () => Gui.Find<Button>(keyboard, key).PerformClick());
                // OK closes the keyboard and hands its text to the row.
                Gui.Dismiss(keyboard, k => Gui.Find<Button>(k, "cmdOK").PerformClick());
                Gui.WaitUntil(() => Shown(code) == "QZ", 5000, "typed into the row");

                Later(form, () => Gui.Find<Button>(form, "BTSave").PerformClick());
                Answer("Save changes in 'Sample.ini' ?", DialogResult.Yes);
                Gui.WaitUntil(() => File.ReadAllText(ini).Contains("Code = QZ"), 5000, "INI saved");
            }
            finally { Gui.Close(form); }
        }

        [Fact]
        public void ExpertModeShowsTheExpertComponentsSectionsAndEntries()
        {
            Install("Sample.lic", "Sample.ini", "Expert.lic", "Expert.ini");
            var form = OpenEditor();
            try
            {
                // In normal mode the expert entry Tuning is not shown.
                Assert.DoesNotContain(Rows(form, "Main"), r => Label(r) == "Tuning");
                Gui.On(form, () => Gui.Find<ComboBox>(form, "CBMode").SelectedIndex = 1);
                // The Service section appears only in expert mode.
                Gui.WaitUntil(() => Gui.On(form, () => Gui.Find<TabControl>(form, "TCMainTab").TabPages.Cast<TabPage>().Any(p => p.Text == "Service")), 15000, "expert section shown");
                Assert.Equal(new[] { "Expert", "Sample" }, Components(form));
                // Sample stays selected after the switch.
                Assert.Equal("Sample", Gui.On(form, () => Gui.Find<ListBox>(form, "LBComponents").SelectedItem));
                Assert.Equal("3", Shown(Row(form, "Main", "Tuning")));

                // Its option lists the INI's entries that the description lacks.
                Later(form, () => Gui.Find<CheckBox>(form, "CBCheckMissingLicEntries").Checked = true);
                // Legacy is in the INI but not in the lic-file, so it is listed in the box.
                Answer("could not be found in the lic-file:\r\nLegacy, ", DialogResult.OK);
            }
            finally { Gui.Close(form); }
        }
    }
}
