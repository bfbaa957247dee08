/*
 * Tests InstantFileWriter by running its Main in the test process and working its form through the
 * Gui helpers. Texts are set and clicks raised on the form's thread, then the status labels and
 * the files on disk are checked. Each test opens its own form, which Open switches to English so
 * the status texts compare in English, and closes it in finally so no form outlives the test. A
 * button that opens a modal dialog or box is clicked through BeginInvoke, because a waiting Invoke
 * would hang in the modal loop; the test thread then answers or closes that dialog itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LogistikInterface.Tests
{
    public class InstantFileWriterTests
    {
        /// <summary>
        /// Scratch folder for the test's files, unique per instance; xUnit makes a new instance for
        /// each test, so no two tests share it. It is not created here: a test creates it, or the
        /// program does on its first save.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ifw_" + Guid.NewGuid().ToString("N"));

        /// <summary>Starts the program through its Main and switches it to English.</summary>
        static Form Open()
        {
            // Main runs on a background STA thread of its own, so the test thread stays free to
            // look for the form it opens.
            Gui.StartSta(() => Gui.RunMain("InstantFileWriter", "InstantFileWriter.Program"));
            var form = Gui.WaitForText("Jalralia InstantFileWriter");
            // The English flag switches the texts to English, and every status assertion in these
            // tests compares English text.
            Click(form, "pictureBoxEnglish");
            return form;
        }

        /// <summary>Clicks a button or picture box on the form's thread.</summary>
        static void Click(Form form, string name)
        {
            // OnClick is protected and a PictureBox has no PerformClick, so it is called by
            // reflection, which raises Click for buttons and picture boxes alike. Gui.On waits for
            // the handler to return, so the next line already sees its status text and files.
            Gui.On(form, () => typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Gui.Find<Control>(form, name), new object[] { EventArgs.Empty }));
        }

        static void Set(Form form, string name, string text)
        {
            // Text is set through Invoke because the control belongs to the form's thread, not the
            // test thread.
            Gui.On(form, () => Gui.Find<Control>(form, name).Text = text);
        }

        [Fact]
        public void SavesTheTypedTelegramAsAsciiAndCreatesAMissingFolder()
        {
            // Neither dir nor dir/new exists yet, so the first save has to create both folders.
            var file = Path.Combine(dir, "new", "transfer.txt");
            var form = Open();
            try
            {
                Set(form, "tbSendPath", file);
                Set(form, "tbTelegramm", "WMS;4711;Grüße");
                Click(form, "btnSend");
                // The text is saved as ASCII, where each character outside that range becomes one
                // '?': "Grüße" turns into "Gr??e".
                Assert.Equal("WMS;4711;Gr??e", File.ReadAllText(file));
                // This status names the folder creation because the first save had to make
                // dir/new.
                Assert.Equal("Directory created and file saved.", Gui.Text(form, "labStatusDirekt"));

                Set(form, "tbTelegramm", "NEXT");
                Click(form, "btnSend");
                // The second save replaces the file rather than appending, so only NEXT is left;
                // the folder now exists, so the plain status shows.
                Assert.Equal("NEXT", File.ReadAllText(file));
                Assert.Equal("File saved successfully.", Gui.Text(form, "labStatusDirekt"));
            }
            finally { Gui.Close(form); }
        }

        [Fact]
        public void GeneratedFileNamesTakeTheNextFreeNumber()
        {
            Directory.CreateDirectory(dir);
            // transfer0002.txt is taken before the program starts, so the generated numbers must
            // skip it.
            File.WriteAllText(Path.Combine(dir, "transfer0002.txt"), "old");
            var form = Open();
            try
            {
                Set(form, "tbSendPath", Path.Combine(dir, "transfer.txt"));
                // With the box checked, a number is added to the name given in tbSendPath, here
                // transfer.txt.
                Gui.On(form, () => Gui.Find<CheckBox>(form, "checkRandomFileName").Checked = true);
                foreach (var telegram in new[] { "one", "two", "three" })
                {
                    Set(form, "tbTelegramm", telegram);
                    Click(form, "btnSend");
                }
            }
            finally { Gui.Close(form); }

            // Traced: "one" takes 0001, "two" finds 0002 taken and takes 0003, "three" takes 0004,
            // and the old file keeps its content.
            Assert.Equal(new[] { "transfer0001.txt", "transfer0002.txt", "transfer0003.txt", "transfer0004.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("one", File.ReadAllText(Path.Combine(dir, "transfer0001.txt")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "transfer0002.txt")));
            Assert.Equal("three", File.ReadAllText(Path.Combine(dir, "transfer0004.txt")));
        }

        [Fact]
        public void EmptyTelegramBadPathAndUnwritableFileGiveTheirStatus()
        {
            // A folder named like a text file, so saving to that path cannot open it as a file.
            Directory.CreateDirectory(Path.Combine(dir, "folder.txt"));
            var form = Open();
            try
            {
                Set(form, "tbSendPath", Path.Combine(dir, "transfer.txt"));
                Set(form, "tbTelegramm", "");
                Click(form, "btnSend");
                // An empty telegram writes nothing and only sets this status.
                Assert.Equal("No content.", Gui.Text(form, "labStatusDirekt"));

                Set(form, "tbTelegramm", "T");
                // A path whose name has no extension counts as invalid.
                Set(form, "tbSendPath", Path.Combine(dir, "transfer"));
                Click(form, "btnSend");
                Assert.Equal("Invalid path.", Gui.Text(form, "labStatusDirekt"));

                Set(form, "tbSendPath", Path.Combine(dir, "folder.txt"));
                Click(form, "btnSend");
                Assert.Equal("File could not be written.", Gui.Text(form, "labStatusDirekt"));
            }
            finally { Gui.Close(form); }
            // None of the three attempts left transfer.txt behind, not even the first, whose path
            // was valid.
            Assert.False(File.Exists(Path.Combine(dir, "transfer.txt")));
        }

        [Fact]
        public void FileTabListsLoadsSavesAndReplacesExamples()
        {
            var examples = Path.Combine(dir, "examples");
            Directory.CreateDirectory(examples);
            File.WriteAllText(Path.Combine(examples, "a.txt"), "EXAMPLE A");
            File.WriteAllText(Path.Combine(examples, "b.txt"), "EXAMPLE B");
            var output = Path.Combine(dir, "out.txt");
            var form = Open();
            try
            {
                // Index 1 is the file tab, which holds the example controls used below.
                Gui.On(form, () => Gui.Find<TabControl>(form, "tabControlFileWriter").SelectedIndex = 1);

                // "...": choose the example folder in the dialog that the button opens.
                Gui.On(form, () => form.BeginInvoke((Action)(() => Click(form, "btnBrowseExamplePath"))));
                Gui.ChooseFolderInDialog(examples);
                var combo = Gui.Find<ComboBox>(form, "cbExamples");
                // The list fills only after the dialog returns and the click handler goes on, on
                // the form's thread, so the test polls.
                Gui.WaitUntil(() => Gui.On(form, () => combo.Items.Count) == 2, 5000, "examples listed");
                Assert.Equal(new[] { "a.txt", "b.txt" }, Gui.On(form, () => combo.Items.Cast<string>().OrderBy(n => n).ToArray()));
                Assert.Equal("Examples loaded successfully.", Gui.Text(form, "labStatusFile"));

                Set(form, "tbCurrentExample", "T");
                Click(form, "btOverwritingExampleFile");
                // Replacing while no example is selected in the combo box is refused with this
                // status.
                Assert.Equal("No valid example chosen.", Gui.Text(form, "labStatusFile"));

                Gui.On(form, () => combo.SelectedItem = "a.txt");
                // Selecting an item loads that file's content into tbCurrentExample.
                Assert.Equal("EXAMPLE A", Gui.Text(form, "tbCurrentExample"));

                Set(form, "tbExampleSendFilePath", output);
                Click(form, "btnSendFile");
                // Save writes the current example text to the output path.
                Assert.Equal("EXAMPLE A", File.ReadAllText(output));

                Set(form, "tbCurrentExample", "CHANGED");
                Click(form, "btOverwritingExampleFile");
                // Replace writes the text box back into the selected example file, a.txt.
                Assert.Equal("CHANGED", File.ReadAllText(Path.Combine(examples, "a.txt")));
                Assert.Equal("File saved successfully.", Gui.Text(form, "labStatusFile"));

                // a folder given with its separator at the end, as the dialog gives a drive's root
                var more = Directory.CreateDirectory(Path.Combine(dir, "more")).FullName;
                File.WriteAllText(Path.Combine(more, "c.txt"), "EXAMPLE C");
                Gui.On(form, () => form.BeginInvoke((Action)(() => Click(form, "btnBrowseExamplePath"))));
                Gui.ChooseFolderInDialog(more + Path.DirectorySeparatorChar);
                // The new folder's file must be listed by its bare name, c.txt, even though the
                // chosen path ends in a separator.
                Gui.WaitUntil(() => Gui.On(form, () => combo.Items.Contains("c.txt")), 5000, "the example listed by its name");
            }
            finally { Gui.Close(form); }
        }

        [Fact]
        public void FlagsSwitchEveryTextBetweenGermanAndEnglish()
        {
            // The three arrays pair by index: each control name with its German and its English
            // text.
            var names = new[] { "tabPage1", "tabPage2", "cbExamples", "btnSend", "btnSendFile", "btnSaveFile", "btnSaveFileFileDialog", "lbOutputFile", "lbOutputFileFileMode", "btOverwritingExampleFile", "checkRandomFileName", "lblExampletext", "labContent", "labStatusDirekt" };
            var german = new[] { "Direkt", "Datei", "- Beispiele -", "Speichern", "Speichern", "Speichern unter...", "Speichern unter...", "Ausgabedatei:", "Ausgabedatei:", "Ersetzen", "Generiere Dateinamen automatisch", "Beispieldateien:", "Inhalt:", "Kein Inhalt vorhanden." };
            var english = new[] { "Direct", "File", "- Examples -", "Save", "Save", "Save as...", "Save as...", "Output file:", "Output file:", "Replace", "Generate file name automatically", "Example files:", "Content:", "No content." };
            var form = Open();
            try
            {
                Set(form, "tbTelegramm", "");
                // An empty send first gives labStatusDirekt the no-content status, so that label
                // also has a text that the language switch must change.
                Click(form, "btnSend");
                Click(form, "pictureBoxGerman");
                Assert.Equal(german, names.Select(n => Gui.Text(form, n)));
                // The other English flag, pictureBoxEnglish2, must bring back the same English
                // texts.
                Click(form, "pictureBoxEnglish2");
                Assert.Equal(english, names.Select(n => Gui.Text(form, n)));
            }
            finally { Gui.Close(form); }
        }

        [Fact]
        public void InfoIconShowsItsHelpText()
        {
            var form = Open();
            try
            {
                // The icon opens a modal help box, so the click goes through BeginInvoke and the
                // test thread waits for the box by its help text.
                Gui.On(form, () => form.BeginInvoke((Action)(() => Click(form, "pictureBoxDirectGenerateFileName"))));
                var box = Gui.WaitForText("Appends the first free number to the file name, e.g. transfer0001.txt.");
                // The box's title is read on its own thread.
                Assert.Equal("Help", Gui.On(box, () => box.Text));
                Gui.Close(box);
            }
            finally { Gui.Close(form); }
        }

        /// <summary>The default Windows path under the README's MONO_IOMAP=all: its folders are made
        /// under the working folder (c:/jalralia/transfer) and the file saved, once.</summary>
        [Fact]
        public void DefaultPathSavesUnderTheWorkingFolder()
        {
            // Under MONO_IOMAP the drive part becomes a folder named "c:" in the working folder;
            // finally deletes it whatever the outcome.
            var made = Path.Combine(Environment.CurrentDirectory, "c:");
            var form = Open();
            try
            {
                // tbSendPath is left unset, so the program's own default path is used.
                Set(form, "tbTelegramm", "DEFAULT");
                Click(form, "btnSend");
                Assert.Equal("Directory created and file saved.", Gui.Text(form, "labStatusDirekt"));
                Assert.Equal("DEFAULT", File.ReadAllText(Path.Combine(made, "jalralia", "transfer", "transfer.txt")));
            }
            finally { Gui.Close(form); Directory.Delete(made, true); }
        }
    }
}
