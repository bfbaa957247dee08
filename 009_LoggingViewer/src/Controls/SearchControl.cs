/*
 * Searches the cells of an attached DataGridView for text, either stepping forward or backward
 * from the current cell or collecting every match at once. OnLayout fills the column combo with an
 * "All" entry whose DisplayIndex is -1, followed by the grid's columns, and the selected entry's
 * DisplayIndex limits the scan to one column unless it is -1. Each visible candidate cell goes
 * through prepareSpecialValues and then to the ValueComparator, which is built with
 * CompareValueElements as its handler; that handler applies the ExactMatch checkbox. findAll
 * paints hits yellow and raises AllEntriesFound with a tree of results. DataGridView must be
 * assigned before any search runs.
 */
using LoggingViewer.Expressions;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoggingViewer.Controls
{
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// Cached once so prepareSpecialValues can compare a cell's ValueType against DateTime.
        /// </summary>
        private static readonly Type dateTimeType = typeof(DateTime);

        /// <summary>
        /// Carries the root of the result tree built by findAll; each child node's Tag is a
        /// matching cell.
        /// </summary>
        public class AllEntriesFoundEventArgs : EventArgs
        {
            public TreeNode Node { get; private set; }

            public AllEntriesFoundEventArgs(TreeNode treeNode)
            {
                this.Node = treeNode;
            }
        }

        /// <summary>
        /// The grid that is searched and navigated; OnLayout, the searches and focusCell all read
        /// it.
        /// </summary>
        public DataGridView DataGridView { get; set; }

        public event EventHandler<AllEntriesFoundEventArgs> AllEntriesFound;

        public string SearchString
        {
            get { return tbSearchFor.Text; }
        }

        public DataGridViewColumn SearchColumn
        {
            get { return ((DataGridViewColumn)cbSearchIn.SelectedItem); }
        }

        public bool ExactMatch 
        {
            get { return cbExactMatch.Checked; }
        }

        /// <summary>
        /// Built once in the constructor and used by searchCellForString to decide whether a cell
        /// matches.
        /// </summary>
        private readonly ValueComparator valueComparator;

        public SearchControl()
        {
            this.InitializeComponent();
            // Passes CompareValueElements as the handler, so the ExactMatch and lower-casing rules
            // below take part in each evaluation.
            this.valueComparator = new ValueComparator(new ValueComparator.CompareValueElementsHandler(this.CompareValueElements));
        }


        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // The combo holds one extra "All" entry, so a grid with 4 columns expects 5 items; it
            // is rebuilt only when the counts differ, and rebuilding resets the selection to
            // "All".
            if (this.DataGridView != null && this.DataGridView.Columns.Count + 1 != this.cbSearchIn.Items.Count)
            {
                this.cbSearchIn.Items.Clear();

                // DisplayIndex -1 is the sentinel that the search methods test to mean "every cell
                // of the row".
                DataGridViewColumn allColumns = new DataGridViewColumn() { HeaderText = "All", DisplayIndex= -1 };
                this.cbSearchIn.Items.Add(allColumns);
                this.cbSearchIn.SelectedItem = allColumns;

                foreach (DataGridViewColumn column in this.DataGridView.Columns)
                {
                    this.cbSearchIn.Items.Add(column);
                }
            }
        }

        public void focusSearchString()
        {
            this.tbSearchFor.Focus();
            this.tbSearchFor.SelectAll();
        }


        /// <summary>
        /// The search methods disable these buttons while scanning and re-enable them in their
        /// finally blocks; the Find All button is not touched.
        /// </summary>
        public void setSearchButtons(bool enabled)
        {
            this.btnSearchPrev.Enabled = enabled;
            this.btnSearchNext.Enabled = enabled;
            
        }

        #region Search
        /// <summary>
        /// Scans forward from the cell after the current one, row by row to the end of the grid,
        /// and focuses the first visible match.
        /// </summary>
        public void searchNext()
        {
            try
            {
                this.btnSearchNext.Focus();
                this.setSearchButtons(false);

                DataGridViewCell currentCell = this.DataGridView.CurrentCell;

                // With no current cell there is no start point, so it returns quietly; the finally
                // block still re-enables the buttons.
                if (currentCell == null)
                    return;

                int searchColumnIndex = this.SearchColumn.DisplayIndex;

                int rowIndex = currentCell.RowIndex;
                // Example with the current cell in column 2: "All" starts at column 3; search
                // column 5 starts at 5; search column 1 gives 3, which exceeds maxIndex 1, so that
                // row is skipped and the next row starts at 1.
                int columnIndex = (searchColumnIndex != -1 && searchColumnIndex > currentCell.ColumnIndex) ? searchColumnIndex : currentCell.ColumnIndex + 1;
                string searchString = this.SearchString;

                while (rowIndex < this.DataGridView.RowCount)
                {
                    DataGridViewRow row = this.DataGridView.Rows[rowIndex];

                    // With a single search column the loop visits only that index; otherwise it
                    // runs to the row's last cell.
                    for (int i = columnIndex, maxIndex = (searchColumnIndex != -1) ? searchColumnIndex : row.Cells.Count - 1; i <= maxIndex; i++)
                    {
                        DataGridViewCell cell = row.Cells[i];

                        if (cell.Visible && this.searchCellForString(cell, searchString))
                        {
                            this.focusCell(cell);
                            return;
                        }
                    }

                    // After the first row, every later row is scanned from the search column or
                    // from cell 0.
                    columnIndex = (searchColumnIndex != -1) ? searchColumnIndex : 0;
                    rowIndex++;
                }

                MessageBox.Show("No further entries found in the selected direction.");
            }
            finally
            {
                this.setSearchButtons(true);
            }
        }

        /// <summary>
        /// Mirrors searchNext, walking cells leftwards and rows upwards to row 0.
        /// </summary>
        public void searchPrevious()
        {
            try
            {
                this.btnSearchPrev.Focus();
                this.setSearchButtons(false);
                
                DataGridViewCell currentCell = this.DataGridView.CurrentCell;

                if (currentCell == null)
                    return;

                int searchColumnIndex = this.SearchColumn.DisplayIndex;

                int rowIndex = currentCell.RowIndex;
                // With "All" and the current cell in column 0 this gives -1, so the inner loop is
                // skipped and the scan continues from the last cell of the previous row.
                int columnIndex = (searchColumnIndex != -1 && searchColumnIndex < currentCell.ColumnIndex) ? searchColumnIndex : currentCell.ColumnIndex - 1;
                string searchString = this.SearchString;

                while (rowIndex >= 0)
                {
                    DataGridViewRow row = this.DataGridView.Rows[rowIndex];

                    for (int i = columnIndex, minIndex = (searchColumnIndex != -1) ? searchColumnIndex : 0; i >= minIndex; i--)
                    {
                        DataGridViewCell cell = row.Cells[i];

                        if (cell.Visible && this.searchCellForString(cell, searchString))
                        {
                            this.focusCell(cell);
                            return;
                        }
                    }

                    // Later rows are scanned from the search column or from the row's last cell.
                    columnIndex = (searchColumnIndex != -1) ? searchColumnIndex : row.Cells.Count - 1;
                    rowIndex--;
                }

                MessageBox.Show("No further entries found in the selected direction.");
            }
            finally
            {
                this.setSearchButtons(true);
            }
        }

        /// <summary>
        /// Scans the whole grid from the first row, regardless of the current cell, and gathers
        /// every visible match under one root node.
        /// </summary>
        private void findAll()
        {
            TreeNode rootNode = new TreeNode();

            try
            {
                btnFindAll.Focus();
                this.setSearchButtons(false);

                int searchColumnIndex = this.SearchColumn.DisplayIndex;
                int columnIndex = (searchColumnIndex != -1) ? searchColumnIndex : 0;
                string searchString = this.SearchString;

                for (int rowIndex = 0; rowIndex < this.DataGridView.RowCount; rowIndex++)
                {
                    DataGridViewRow row = this.DataGridView.Rows[rowIndex];

                    for (int i = columnIndex, maxIndex = (searchColumnIndex != -1) ? searchColumnIndex : row.Cells.Count - 1; i <= maxIndex; i++)
                    {
                        DataGridViewCell cell = row.Cells[i];

                        if (cell.Visible && this.searchCellForString(cell, searchString))
                        {
                            // Colors the matching cell through its own style so the hit stays
                            // visible in the grid.
                            cell.Style.BackColor = Color.Yellow;

                            // The node shows the cell's displayed text and keeps the cell in Tag,
                            // so a handler can get back to it, for example through focusCell.
                            TreeNode node = new TreeNode()
                            {
                                Text = cell.FormattedValue.ToString(),
                                Tag = cell
                            };
                            rootNode.Nodes.Add(node);
                        }
                    }

                    columnIndex = (searchColumnIndex != -1) ? searchColumnIndex : 0;
                }
            }
            finally
            {
                this.setSearchButtons(true);
            }

            // Runs only when the scan finished without an exception, giving a title such as "3
            // Search results for 'timeout'".
            rootNode.Text = string.Format("{0} Search results for '{1}'", rootNode.Nodes.Count, this.SearchString);
            rootNode.Expand();
            this.OnAllEntriesFound(new AllEntriesFoundEventArgs(rootNode));
        }

        protected void OnAllEntriesFound(AllEntriesFoundEventArgs eventArgs)
        {
            // Copying the delegate to a local before the null check means the check and the call
            // use the same subscriber list.
            EventHandler<AllEntriesFoundEventArgs> handler = this.AllEntriesFound;

            if (handler == null)
                return;

            handler(this, eventArgs);
        }
        #endregion

        /// <summary>
        /// Makes the cell the only selection and the current cell, so a later searchNext or
        /// searchPrevious starts from it.
        /// </summary>
        public void focusCell(DataGridViewCell cell)
        {
            this.DataGridView.ClearSelection();
            cell.Selected = true;
            this.DataGridView.CurrentCell = cell;
            // Scrolls the grid so the cell's row is the first one displayed.
            this.DataGridView.FirstDisplayedScrollingRowIndex = cell.RowIndex;
        }

        /// <summary>
        /// Turns null, DBNull and empty strings into the same "&lt;null&gt;" and
        /// "&lt;string.Empty&gt;" texts that DataGridViewTreeViewCell displays, so users can search
        /// for those texts.
        /// </summary>
        private object prepareSpecialValues(DataGridViewCell cell)
        {
            object val = cell.Value;

            if (val == null || val is DBNull)
                return "<null>";

            if (val is string && string.Empty.Equals(val))
                return "<string.Empty>";

            // Header for time data is DateTime, and value is DateTime too, but FormattedValue contains the new displayed value - so DateSearch works only on FormattedValue -> use it.
            if (cell.ValueType == SearchControl.dateTimeType)
                return cell.FormattedValue;

            return val;
        }

        private bool searchCellForString(DataGridViewCell cell, string searchString) 
        {
            object value = this.prepareSpecialValues(cell);
            
            if (!valueComparator.EvaluateElement(searchString, value))
                return false;

            return true;
        }

        /// <summary>
        /// Reference equality is tested first, so two nulls match; after that a single null never
        /// matches.
        /// </summary>
        private bool CompareValueElements(object data, object rowVal)
        {
            if (data == rowVal)
                return true;

            if (data == null || rowVal == null)
                return false;

            // Both sides are lower-cased, so matching ignores case: with data "err" and rowVal
            // "Error", Contains matches while ExactMatch compares "error" with "err" and fails.
            string dataStr = data.ToString().ToLower();
            string rowStr = rowVal.ToString().ToLower();

            if (!this.ExactMatch)
                return rowStr.Contains(dataStr);

            return rowStr.Equals(dataStr);
        }

        #region Events
        private void btnSearchPrev_Click(object sender, EventArgs e)
        {
            this.searchPrevious();
        }

        private void btnSearchNext_Click(object sender, EventArgs e)
        {
            this.searchNext();
        }

        private void btnFindAll_Click(object sender, EventArgs e)
        {
            this.findAll();
        }

        /// <summary>
        /// Enter in the search box behaves like the Next button.
        /// </summary>
        private void tbSearchFor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                this.searchNext();
        }
        #endregion
    }
}
