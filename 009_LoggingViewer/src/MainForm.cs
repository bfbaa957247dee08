/*
 * Reads a log into one shared data set and shows its messages in a grid bound to a fresh copy of
 * the chosen rows. The copy is all rows after opening, or the rows Selector returns when the
 * filter control submits a predicate. A right click on a cell stores its column and value in two
 * fields, and the menu items read those fields only when clicked, so the click must come before
 * the menu choice. Search results are cell references, so every new grid content clears them.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using LoggingViewer.Controls;
using LoggingViewer.Expressions;

namespace LoggingViewer
{
    /// <summary>
    /// The viewer's window: the messages of an opened log in a grid (data arrays as trees), the
    /// filter above it, whose submitted predicate Selector applies, filters added from a cell's
    /// menu, and the search with the cells it found beside the grid.
    /// </summary>
    class MainForm : Form
    {
        /// <summary>
        /// Selector and the filter control hold this same instance, and openLog clears and refills
        /// it in place rather than replacing it.
        /// </summary>
        private readonly LoggingDataSet dataSet = new LoggingDataSet();
        private readonly Selector selector;
        private readonly string fileName;

        /// <summary>
        /// The column and value of the cell whose menu is open.
        /// </summary>
        private string filterColumn;
        /// <summary>
        /// Holds the cell's value, or the Tag of the tree node under the mouse in a tree cell.
        /// </summary>
        private object filterValue;

        private MenuStrip menuStrip;
        private ToolStripMenuItem openToolStripMenuItem;
        private ExpressionLogicControl expressionLogicControl;
        private SearchControl searchControl;
        private SplitContainer splitContainer;
        private DataGridView dgvMessages;
        private TreeView tvSearchResults;
        private ContextMenuStrip cellMenu;

        public MainForm(string fileName)
        {
            // Must come first: every following line uses controls that InitializeComponent
            // creates.
            InitializeComponent();
            this.fileName = fileName;
            selector = new Selector(dataSet);
            expressionLogicControl.BoundTable = dataSet.view_message;
            searchControl.DataGridView = dgvMessages;

            foreach (DataColumn column in dataSet.view_message.Columns)
            {
                // Columns typed object get a tree column and all others a text column;
                // AutoGenerateColumns is off, so the grid has only these columns.
                var gridColumn = (column.DataType == typeof(object)) ? new DataGridViewTreeViewColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                // DataPropertyName binds to the same-named column of the table that showRows
                // builds, and Name is what the "timestamp" lookup and filterColumn use.
                gridColumn.Name = gridColumn.DataPropertyName = gridColumn.HeaderText = column.ColumnName;
                dgvMessages.Columns.Add(gridColumn);
            }
            dgvMessages.Columns["timestamp"].DefaultCellStyle.Format = "yyyy-MM-dd HH:mm:ss.fff";

            // The lambdas read filterColumn and filterValue at click time, so one menu serves
            // every cell. The Like variants pass the value as text, and true selects the "or
            // empty" variant.
            addCellFilterItem("Equals", m => m.addEquals(filterColumn, filterValue));
            addCellFilterItem("Not equals", m => m.addNotEquals(filterColumn, filterValue));
            addCellFilterItem("Like", m => m.addLike(filterColumn, Convert.ToString(filterValue), false));
            addCellFilterItem("Like or empty", m => m.addLike(filterColumn, Convert.ToString(filterValue), true));
            addCellFilterItem("Not like", m => m.addNotLike(filterColumn, Convert.ToString(filterValue), false));
            addCellFilterItem("Not like or empty", m => m.addNotLike(filterColumn, Convert.ToString(filterValue), true));
            addCellFilterItem("Lower or equals", m => m.addLowerEquals(filterColumn, filterValue));
            addCellFilterItem("Higher or equals", m => m.addHigherEquals(filterColumn, filterValue));
        }

        protected override void OnShown(EventArgs e)
        {
            // Runs after the window is on screen, so a failed read's message box appears over a
            // visible window.
            base.OnShown(e);
            if (fileName != null)
                openLog(fileName);
        }

        private void openLog(string path)
        {
            // a log that cannot be read leaves the window without one
            try
            {
                // Without this, rows of the previous log would stay mixed with the new ones.
                dataSet.Clear();
                dataSet.ReadLog(path);
                Text = "LoggingViewer - " + path;
            }
            catch (Exception ex)
            {
                dataSet.Clear();
                Text = "LoggingViewer";
                MessageBox.Show(ex.Message, "LoggingViewer");
            }
            // Runs on failure too, so the grid then shows an empty table.
            showRows(dataSet.view_message.Rows);
        }

        /// <summary>
        /// Shows the rows (all of view_message, or those that Selector chose) in the grid.
        /// </summary>
        private void showRows(object rows)
        {
            // Clone copies only the schema, and ImportRow copies each row. Both the row collection
            // and Selector's result work here as long as they enumerate DataRow objects.
            var table = dataSet.view_message.Clone();
            foreach (DataRow row in (IEnumerable)rows)
                table.ImportRow(row);
            dgvMessages.DataSource = table;
            // the cells' widths, and the heights of the data column's trees
            dgvMessages.AutoResizeColumns();
            dgvMessages.AutoResizeRows();
            // Old result nodes point at cells of the replaced rows.
            tvSearchResults.Nodes.Clear();
        }

        private void addCellFilterItem(string text, Func<ExpressionManager, PredicateTreeNode> addFilter)
        {
            // Errors from the expression manager, such as a value it rejects for the column,
            // become a message box instead of escaping the menu click.
            cellMenu.Items.Add(text, null, (sender, e) =>
            {
                try
                {
                    addFilter(expressionLogicControl.ExpressionManager);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "LoggingViewer");
                }
            });
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog() { Filter = "Logs (*.sqlog;*.sqlite)|*.sqlog;*.sqlite|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    openLog(dialog.FileName);
            }
        }

        private void expressionLogicControl_SubmitLogic(object sender, ExpressionLogicControl.SubmitLogicEventArgs e)
        {
            showRows(selector.Select(e.Predicate));
        }

        /// <summary>
        /// A right click on a cell offers filters on its column and value; in a data array the
        /// value is the element under the mouse.
        /// </summary>
        private void dgvMessages_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells have index -1, and only right clicks open the menu.
            if (e.Button != MouseButtons.Right || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;

            var cell = dgvMessages[e.ColumnIndex, e.RowIndex];
            // The column name goes in brackets before it is handed to the expression manager.
            filterColumn = "[" + cell.OwningColumn.DataPropertyName + "]";
            filterValue = cell.Value;
            var treeCell = cell as DataGridViewTreeViewCell;
            if (treeCell != null)
            {
                // A click outside every node of the tree cell shows no menu.
                var node = treeCell.HitTest(e.RowIndex, e.X, e.Y).Node;
                if (node == null)
                    return;
                filterValue = node.Tag;
            }

            var cellBounds = dgvMessages.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            // e.X and e.Y are relative to the cell, so the cell's displayed origin is added to get
            // grid coordinates.
            cellMenu.Show(dgvMessages, cellBounds.X + e.X, cellBounds.Y + e.Y);
        }

        private void searchControl_AllEntriesFound(object sender, SearchControl.AllEntriesFoundEventArgs e)
        {
            tvSearchResults.Nodes.Clear();
            tvSearchResults.Nodes.Add(e.Node);
        }

        private void tvSearchResults_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes whose Tag is not a cell do nothing when selected.
            var cell = e.Node.Tag as DataGridViewCell;
            if (cell != null)
                searchControl.focusCell(cell);
        }

        /// <summary>
        /// Docking starts from the last-added control, so the menu sits at the top, then the
        /// filter, then the search, and the split container fills the rest. FixedPanel keeps the
        /// results tree's width when the window resizes.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.expressionLogicControl = new ExpressionLogicControl();
            this.searchControl = new SearchControl();
            this.splitContainer = new SplitContainer();
            this.dgvMessages = new DataGridView();
            this.tvSearchResults = new TreeView();
            this.cellMenu = new ContextMenuStrip();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.Add(this.openToolStripMenuItem);
            this.menuStrip.Name = "menuStrip";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // expressionLogicControl
            // 
            this.expressionLogicControl.Dock = DockStyle.Top;
            this.expressionLogicControl.Name = "expressionLogicControl";
            this.expressionLogicControl.Height = 200;
            this.expressionLogicControl.SubmitLogic += new EventHandler<ExpressionLogicControl.SubmitLogicEventArgs>(this.expressionLogicControl_SubmitLogic);
            // 
            // searchControl
            // 
            this.searchControl.Dock = DockStyle.Top;
            this.searchControl.Name = "searchControl";
            this.searchControl.AllEntriesFound += new EventHandler<SearchControl.AllEntriesFoundEventArgs>(this.searchControl_AllEntriesFound);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.FixedPanel = FixedPanel.Panel2;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Size = new System.Drawing.Size(1000, 450);
            this.splitContainer.SplitterDistance = 750;
            this.splitContainer.Panel1.Controls.Add(this.dgvMessages);
            this.splitContainer.Panel2.Controls.Add(this.tvSearchResults);
            // 
            // dgvMessages
            // 
            this.dgvMessages.AllowUserToAddRows = false;
            this.dgvMessages.AutoGenerateColumns = false;
            this.dgvMessages.Dock = DockStyle.Fill;
            this.dgvMessages.Name = "dgvMessages";
            this.dgvMessages.ReadOnly = true;
            this.dgvMessages.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dgvMessages_CellMouseClick);
            // 
            // tvSearchResults
            // 
            this.tvSearchResults.Dock = DockStyle.Fill;
            this.tvSearchResults.Name = "tvSearchResults";
            this.tvSearchResults.AfterSelect += new TreeViewEventHandler(this.tvSearchResults_AfterSelect);
            // 
            // cellMenu
            // 
            this.cellMenu.Name = "cellMenu";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.searchControl);
            this.Controls.Add(this.expressionLogicControl);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "LoggingViewer";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
