/*
 * Tests the log viewer end to end: they write or produce a SQLite log, start the viewer's Main on
 * a separate thread with that file, and then drive its grid, filter tabs, cell menus, search and
 * clipboard on the form's thread. WriteLog builds the table and view that the viewer reads and
 * fills them row by row. The shared Log file holds four messages. The expected ids and cells in
 * each test are derived from those rows. Helpers such as Filter chain Type, Click and Ids, so a
 * test reads the grid only after the submit has run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LoggingViewer.Controls;
using Mono.Data.Sqlite;
using Xunit;

namespace LogistikInterface.Tests
{
    /// <summary>
    /// Several tests open the same Log file. Each test closes its own form, or all forms, in a
    /// finally block, so a failing assertion does not leave a window open for the next test.
    /// </summary>
    public class LoggingViewerTests
    {
        /// <summary>Writes a log in the Logging plug-in's layout: the view view_message over a table;
        /// each row: timestamp, sender, recipients, command_name, command_version, kind, message_id, data.</summary>
        static string WriteLog(params object[][] rows)
        {
            // A fresh GUID in the name keeps tests and runs from sharing or overwriting a log
            // file.
            var file = Path.Combine(Path.GetTempPath(), "lv_" + Guid.NewGuid().ToString("N") + ".sqlog");
            using (var connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                // The viewer queries view_message, so the view must exist alongside the table. The
                // id column is filled by SQLite, so the rows get ids 1, 2, 3 and so on in
                // insertion order.
                new SqliteCommand("CREATE TABLE message (id INTEGER PRIMARY KEY, timestamp TEXT, sender TEXT, recipients TEXT, command_name TEXT, command_version TEXT, kind TEXT, message_id INTEGER, data TEXT);" +
                    "CREATE VIEW view_message AS SELECT id, timestamp, sender, recipients, command_name, command_version, kind, message_id, data FROM message", connection).ExecuteNonQuery();
                foreach (var row in rows)
                {
                    // Parameters are bound by position: row[i] goes to @i. Each row must therefore
                    // list its eight values in the column order of the INSERT.
                    var insert = new SqliteCommand("INSERT INTO message (timestamp, sender, recipients, command_name, command_version, kind, message_id, data) VALUES (@0, @1, @2, @3, @4, @5, @6, @7)", connection);
                    for (int i = 0; i < row.Length; i++)
                        insert.Parameters.AddWithValue("@" + i, row[i] ?? DBNull.Value);
                    insert.ExecuteNonQuery();
                }
            }
            return file;
        }

        /// <summary>
        /// The four rows get ids 1 to 4, with message_id equal to the id. Row 3 has no recipients.
        /// Its data holds a null, an unknown object and an int array, which the search and
        /// array-filter tests target.
        /// </summary>
        static readonly string Log = WriteLog(
            new object[] { "2026-12-13 10:00:00.123", "RalnenorProzess", "MainGui,Logging", "sendTelegram", "1.0", "Request", 1, "<object_array><int>1</int><string>abc</string></object_array>" },
            new object[] { "2026-12-13 10:00:01.456", "RalnenorProzess", "MainGui", "receiveTelegram", "1.1", "Reply", 2, "<string>Grüße &lt;abc&gt;</string>" },
            new object[] { "2026-12-13 10:00:02.789", "EvvaDor", null, "sendStatus", "1.0", "Information", 3, "<object_array><null /><unknown_object>Foo.Bar</unknown_object><int_array><int>5</int><int>6</int></int_array></object_array>" },
            new object[] { "2026-12-13 10:00:03.000", "WmsConnectionFileTransfer", "RalnenorProzess", "externalLinkRawDataReceived", "1.0", "Information", 4, "<null />" });

        /// <summary>Starts the viewer through its Main with the log as its argument.</summary>
        static Form Open(string file)
        {
            Gui.StartSta(() => Gui.RunMain("LoggingViewer", "LoggingViewer.Program", file));
            // The title gets text after "LoggingViewer - " once a log is loaded. A refused file
            // leaves the bare "LoggingViewer" title, as the test at 166 checks.
            return Gui.WaitForText("LoggingViewer - ");
        }

        static DataGridView Grid(Form form)
        {
            return Gui.Find<DataGridView>(form, "dgvMessages");
        }

        /// <summary>The ids of the rows the grid shows.</summary>
        static long[] Ids(Form form)
        {
            var grid = Grid(form);
            // Each cell value is cast to long, the type the grid gives the id column. The order of
            // the result follows the grid's row order.
            return Gui.On(form, () => grid.Rows.Cast<DataGridViewRow>().Select(r => (long)r.Cells["id"].Value).ToArray());
        }

        static void Click(Form form, string button)
        {
            var control = Gui.Find<Button>(form, button);
            Gui.On(form, () => control.PerformClick());
        }

        /// <summary>Types the filter into the selected filter tab's expression box (as a user, who leaves it
        /// modified).</summary>
        static void Type(Form form, string expression)
        {
            var tabs = Gui.Find<TabControl>(form, "expressionTabs");
            // The box is looked up inside the selected tab, so each filter tab keeps its own
            // expression text.
            var box = Gui.On(form, () => Gui.Find<TextBox>(tabs.SelectedTab, "tbExpression"));
            Gui.On(form, () => { box.Focus(); box.Text = expression; box.Modified = true; });
        }

        static long[] Filter(Form form, string expression)
        {
            Type(form, expression);
            Click(form, "btnSubmitSQL");
            return Ids(form);
        }

        /// <summary>Right-clicks the cell at (x, y) inside it and chooses the item of its menu.</summary>
        static void FilterFromCell(Form form, string column, int row, int x, int y, string item)
        {
            var grid = Grid(form);
            Gui.On(form, () =>
            {
                var args = new DataGridViewCellMouseEventArgs(grid.Columns[column].Index, row, x, y, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                // OnCellMouseClick is protected, so reflection raises the right click that the
                // viewer reacts to. The x and y are cell-relative and pick the line inside a
                // tree-drawn data cell.
                typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { args });
                // cellMenu is a private field of the form. It is read only after the click above
                // has prepared the menu.
                var menu = (ContextMenuStrip)form.GetType().GetField("cellMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                // Single throws if no item, or more than one item, has the given text, so a
                // renamed menu entry fails the test here.
                menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
            });
        }

        /// <summary>Runs the action on the form's thread without waiting (it opens a modal box),
        /// waits for the box holding the text, closes it and waits for the action's end.</summary>
        static void ExpectBox(Form form, Action action, string text)
        {
            var done = new System.Threading.ManualResetEventSlim();
            // BeginInvoke is used because the action blocks on the modal box. The event is set
            // only after the box has closed and the action has returned.
            form.BeginInvoke((Action)(() => { action(); done.Set(); }));
            Gui.Close(Gui.WaitForText(text));
            // A false result from Wait within 15 seconds means the action never returned after the
            // box was closed.
            Assert.True(done.Wait(15000), "the box did not close");
        }

        [Fact]
        public void OpensALogWrittenByAnLIRunAndShowsItsMessages()
        {
            int port = LiHost.FreePort();
            using (var li = new LiHost(LiHost.MainIni(port, "Logging"), "MainGui", "Logging"))
            {
                // The log folder is created before Start, so the Logging plug-in has somewhere to
                // write its .sqlog file.
                Directory.CreateDirectory(Path.Combine(li.Folder, "log"));
                li.Start();
                // The data nests a second message between the array elements. The checks at 130 to
                // 132 expect the viewer to keep that nested message as XML.
                Assert.Equal(0, LiHost.SendTelegram(port, "<LogistikInterface_Message command_name=\"sendTelegram\" command_mainversion=\"1\" command_subversion=\"1\" " +
                    "kind=\"Request\" sender=\"RalnenorProzess\" message_id=\"4711\"><recipient name=\"MainGui\" /><data><object_array><int>1</int><string>abc</string>" +
                    "<LogistikInterface_Message command_name=\"inner\" command_mainversion=\"1\" command_subversion=\"0\" kind=\"Information\" sender=\"EvvaDor\" message_id=\"1\"><data><int>2</int></data></LogistikInterface_Message><int_array><int>5</int></int_array><null /></object_array></data></LogistikInterface_Message>"));
                string log = null;
                // The wait polls until a .sqlog file exists and holds exactly one sendTelegram
                // row. Until the file is a database, Count returns 0, so polling simply continues.
                Gui.WaitUntil(() => (log = Directory.GetFiles(Path.Combine(li.Folder, "log"), "*.sqlog").FirstOrDefault()) != null && Count(log, "sendTelegram") == 1, 30000, "the logged message");

                var form = Open(log);
                try
                {
                    var grid = Grid(form);
                    // Cells are read in grid column order: 0 is the id, 1 the timestamp, 2 to 7
                    // the message fields, and 8 the data.
                    var row = Gui.On(form, () => grid.Rows.Cast<DataGridViewRow>().Single(r => "sendTelegram".Equals(r.Cells["command_name"].Value)).Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
                    // Main version 1 and subversion 1 of the telegram appear as "1.1". message_id
                    // 4711 comes back as a long.
                    Assert.Equal(new object[] { "RalnenorProzess", "MainGui", "sendTelegram", "1.1", "Request", 4711L }, row.Skip(2).Take(6).ToArray());
                    Assert.IsType<DateTime>(row[1]);
                    // typed arrays keep their type, null stays null; a nested message, which the
                    // viewer has no type for, keeps its XML
                    var data = (object[])row[8];
                    // Index 2 is skipped here because it holds the nested message, which is
                    // checked separately.
                    Assert.Equal(new object[] { 1, "abc", new[] { 5 }, null }, new[] { data[0], data[1], data[3], data[4] });
                    Assert.IsType<LogistikInterface.LIMessage.UnknownObject>(data[2]);
                    Assert.StartsWith("<LogistikInterface_Message command_name=\"inner\"", data[2].ToString());
                }
                finally { Gui.Close(form); }
            }
        }

        /// <summary>The log's rows of the command, 0 while the file is no database yet.</summary>
        static long Count(string log, string command)
        {
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + log))
                {
                    connection.Open();
                    var select = new SqliteCommand("SELECT COUNT(*) FROM view_message WHERE command_name = @command", connection);
                    select.Parameters.AddWithValue("@command", command);
                    // COUNT(*) comes back from SQLite as a long, hence the cast.
                    return (long)select.ExecuteScalar();
                }
            }
            catch (SqliteException)
            {
                // A file that is not yet a database, or has no view_message yet, raises
                // SqliteException. It counts as zero rows.
                return 0;
            }
        }

        [Fact]
        public void AFileThatIsNoLogIsRefusedWithItsError()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "no log");
            var thread = Gui.StartSta(() => Gui.RunMain("LoggingViewer", "LoggingViewer.Program", file));
            // The error box is the first window containing "file is". Closing it lets Main
            // continue to the main window.
            Gui.Close(Gui.WaitForText("file is"));
            // the window (not the box, whose title is the same) stays, without a log
            var form = Gui.WaitForForm(f => f.GetType().Name == "MainForm");
            Assert.Equal("LoggingViewer", Gui.On(form, () => form.Text));
            Gui.Close(form);
            // The join proves that closing the window ends the program's thread within 15 seconds.
            Assert.True(thread.Join(15000), "the program did not end with its window");
        }

        [Fact]
        public void ATypedFilterNarrowsTheRowsAndAMalformedOneIsRefused()
        {
            var form = Open(Log);
            try
            {
                // Only row 1 combines that sender with a command starting with "send". Row 2 is
                // "receiveTelegram".
                Assert.Equal(new long[] { 1 }, Filter(form, "[sender] = 'RalnenorProzess' AND [command_name] LIKE 'send*'"));
                // Rows 1 and 2 are not Information. Row 3 is excluded even though the filter
                // writes 'information' in lowercase, so the comparison ignores case. Row 4 comes
                // back through message_id >= 4.
                Assert.Equal(new long[] { 1, 2, 4 }, Filter(form, "NOT ([kind] = 'information') OR message_id >= 4"));
                // Only rows 1 and 2 lie before the third row's timestamp, and both have
                // recipients.
                Assert.Equal(new long[] { 1, 2 }, Filter(form, "[timestamp] < #2026-12-13 10:00:02# AND [recipients] <> NULL"));
                // a data array matches when one of its elements does
                Assert.Equal(new long[] { 3 }, Filter(form, "[data] = 6"));

                // the last good filter stays
                var submit = Gui.Find<Button>(form, "btnSubmitSQL");
                // Each entry is "expression|text of the expected error box", and the two parts are
                // split at '|'.
                foreach (var malformed in new[] { "[sender] = 'EvvaDor' AND|operand is missing", "[sender] = 'EvvaDor|string starting at position 11 is not closed", "[nobody] = 1|Cannot find column [nobody]." })
                {
                    Type(form, malformed.Split('|')[0]);
                    ExpectBox(form, () => submit.PerformClick(), malformed.Split('|')[1]);
                    // After every refused filter the grid still shows row 3, the result of the
                    // [data] = 6 filter.
                    Assert.Equal(new long[] { 3 }, Ids(form));
                }

                // "+" adds a tab with a filter of its own; each tab submits its own
                var tabs = Gui.Find<TabControl>(form, "expressionTabs");
                // Tab index 1 is a new tab captioned "#2", and it starts without a filter of its
                // own.
                Gui.On(form, () => tabs.SelectedIndex = 1);
                Assert.Equal("#2", Gui.On(form, () => tabs.SelectedTab.Text));
                Assert.Equal(new long[] { 2 }, Filter(form, "[kind] = 'Reply'"));
                Gui.On(form, () => tabs.SelectedIndex = 0);
                Click(form, "btnSubmitSQL");
                // Tab 0 still holds [data] = 6, so submitting it again shows row 3 only.
                Assert.Equal(new long[] { 3 }, Ids(form));

                // a fraction, submitted under a culture that writes a decimal comma (a refused filter opens a box)
                Type(form, "[message_id] >= 2.5");
                // The culture is set on the form's own thread, where the submit runs. BeginInvoke
                // leaves the test thread free in case a refusal box blocks.
                form.BeginInvoke((Action)(() =>
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                    Gui.Find<Button>(form, "btnSubmitSQL").PerformClick();
                }));
                // With 2.5 read as a fraction, only message_id 3 and 4 pass. If the filter were
                // refused, the rows would stay at 3 alone.
                Gui.WaitUntil(() => Ids(form).SequenceEqual(new long[] { 3, 4 }), 5000, "rows 3 and 4");
            }
            finally { Gui.CloseAll(); }
        }

        [Fact]
        public void FiltersBuiltFromCellsNarrowTheRows()
        {
            var form = Open(Log);
            try
            {
                // Row index 2 is the third message. "Not equals" on its sender makes the condition
                // NOT ([sender] = ...).
                FilterFromCell(form, "sender", 2, 5, 5, "Not equals");
                // the element "abc" of the first message's data, the third line of its tree
                FilterFromCell(form, "data", 0, 60, 40, "Equals");
                Click(form, "btnSubmitSQL");
                // Rows 1, 2 and 4 pass the NOT condition. Of those, only row 1 has an array
                // element equal to 'abc'.
                Assert.Equal(new long[] { 1 }, Ids(form));
                Assert.Equal("(NOT ([sender] = 'EvvaDor')) AND ([data] = 'abc')", Gui.On(form, () => Gui.Find<ExpressionLogicControl>(form, "expressionLogicControl").ExpressionText));

                // emptying the typed text empties the tree; a cell filter then starts a new one
                Filter(form, "");
                // Row index 1 has kind Reply, so the new condition keeps message 2 only.
                FilterFromCell(form, "kind", 1, 5, 5, "Equals");
                Click(form, "btnSubmitSQL");
                Assert.Equal(new long[] { 2 }, Ids(form));

                // an empty filter shows all rows again
                Click(form, "btnResetFilter");
                Click(form, "btnSubmitSQL");
                // The condition comes from row index 1's recipients. The result shows it matches
                // row 2's recipients, and row 3 passes because its recipients are NULL.
                FilterFromCell(form, "recipients", 1, 5, 5, "Like or empty");
                Click(form, "btnSubmitSQL");
                Assert.Equal(new long[] { 2, 3 }, Ids(form));

                // Shift+Delete on the only condition of a NOT removes the NOT as well
                Click(form, "btnResetFilter");
                FilterFromCell(form, "sender", 1, 5, 5, "Not equals");
                var tree = Gui.Find<TreeView>(form, "tv");
                Gui.On(form, () =>
                {
                    // Nodes[0] is the NOT node built from the cell menu, and its first child is
                    // its only condition.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new KeyEventArgs(Keys.Delete | Keys.Shift) });
                });
                // No node remains, so removing the condition also removed the NOT above it.
                Assert.Equal(0, Gui.On(form, () => tree.Nodes.Count));
            }
            finally { Gui.Close(form); }
        }

        [Fact]
        public void SearchFindsEveryCellWithTheTextAndStepsToTheNextAndPrevious()
        {
            var form = Open(Log);
            try
            {
                var grid = Grid(form);
                var results = Gui.Find<TreeView>(form, "tvSearchResults");
                // The current cell is formatted as column name plus row index, for example
                // "sender1".
                Func<string> current = () => Gui.On(form, () => grid.CurrentCell.OwningColumn.Name + grid.CurrentCell.RowIndex);
                Gui.On(form, () => Gui.Find<TextBox>(form, "tbSearchFor").Text = "ralnenorprozess");
                Click(form, "btnFindAll");
                var found = Gui.On(form, () => results.Nodes[0].Text + ": " + string.Join(" ", results.Nodes[0].Nodes.Cast<TreeNode>().Select(n => ((DataGridViewCell)n.Tag).OwningColumn.Name + ((DataGridViewCell)n.Tag).RowIndex)));
                // The lowercase search text finds the senders of rows 0 and 1 and the recipients
                // of row 3, so the search ignores case.
                Assert.Equal("3 Search results for 'ralnenorprozess': sender0 sender1 recipients3", found);

                // Selecting a result node moves the grid's current cell to that node's cell.
                Gui.On(form, () => results.SelectedNode = results.Nodes[0].Nodes[1]);
                Assert.Equal("sender1", current());
                Click(form, "btnSearchNext");
                Assert.Equal("recipients3", current());
                Click(form, "btnSearchPrev");
                Assert.Equal("sender1", current());
                Click(form, "btnSearchPrev");
                Assert.Equal("sender0", current());
                // Stepping back from the first result, sender0, opens a box instead of moving.
                ExpectBox(form, () => Gui.Find<Button>(form, "btnSearchPrev").PerformClick(), "No further entries found");

                // inside the data arrays, and their unknown objects
                Gui.On(form, () => Gui.Find<TextBox>(form, "tbSearchFor").Text = "foo.bar");
                Click(form, "btnSearchNext");
                // The data cell of row index 2 matches the text through its unknown object.
                Assert.Equal("data2", current());
            }
            finally { Gui.Close(form); }
        }

        [Fact]
        public void AnArrayCellShowsAsATreeAndCopiesAsJson()
        {
            var form = Open(Log);
            try
            {
                var grid = Grid(form);
                var cell = Gui.On(form, () => grid["data", 0]);
                // HitTest is looked up on the cell's own type and is called with x = 60 and a y
                // per tree line.
                var hitTest = cell.GetType().GetMethod("HitTest");
                Assert.Equal(new[] { "object[]", "int: 1", "string: abc" }, Gui.On(form, () => new[] { 5, 20, 40 }.Select(y => ((TreeViewHitTestInfo)hitTest.Invoke(cell, new object[] { 0, 60, y })).Node.Text).ToArray()));
                // Three tree lines, the first at y = 5 and the third at y = 40, fit in a row
                // height of 48.
                Assert.Equal(48, Gui.On(form, () => grid.Rows[0].Height));

                // Only the single data cell is selected, so the clipboard text holds just that
                // cell's value.
                Func<int, string> copy = row => Gui.On(form, () => { grid.ClearSelection(); grid["data", row].Selected = true; return grid.GetClipboardContent().GetText(); });
                Assert.Equal("[1,\"abc\"]", copy(0));
                // the serializer escapes "<" and ">" as \u003c and \u003e
                Assert.Equal("\"Grüße <abc>\"", copy(1));
            }
            finally { Gui.Close(form); }
        }
    }
}
