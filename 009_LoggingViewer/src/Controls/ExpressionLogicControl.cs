/*
 * Hosts a set of filter tabs, each an ExpressionLogicTabPage with its own ExpressionManager, plus
 * a trailing tab that creates a new page when it is selected. The And/Or/Add radio buttons write
 * the connection mode into the active page's manager, and each manager's AllowedModesChanged event
 * drives the buttons back, so the buttons and the active manager stay in step. Switching tabs
 * resyncs the buttons and can resubmit the filter. The submit button raises SubmitLogic with the
 * active page's predicate, reset clears that page's manager, and the bound table is pushed down to
 * every logic page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using LoggingViewer.Expressions;
using LoggingViewer.Expressions.Parser;
using LoggingViewer.Properties;

namespace LoggingViewer.Controls
{
    public class ExpressionLogicControl : UserControl
    {

        #region Events

        /// <summary>
        /// Raised with the active page's predicate when the submit button is pressed, and on a tab
        /// change when the FilterOnTabChange setting is on.
        /// </summary>
        public event EventHandler<SubmitLogicEventArgs> SubmitLogic;
        public class SubmitLogicEventArgs : EventArgs
        {

            public PredicateTreeNode Predicate { get; private set; }
            public SubmitLogicEventArgs(PredicateTreeNode predicate)
            {
                Predicate = predicate;
            }
        }

        #endregion

        #region Fields

        private DataTable boundTable;
        /// <summary>
        /// Number of the last page title issued; it starts at 1 for the designer's first page, so
        /// the first added page is titled "#2".
        /// </summary>
        private int nextPageId = 1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbFilter;
        private System.Windows.Forms.GroupBox gbNextMode;
        private System.Windows.Forms.FlowLayoutPanel flowConnection;
        private System.Windows.Forms.RadioButton rbAnd;
        private System.Windows.Forms.RadioButton rbOr;
        private System.Windows.Forms.RadioButton rbAdd;
        private System.Windows.Forms.Button btnSubmitSQL;
        private System.Windows.Forms.Button btnResetFilter;
        private System.Windows.Forms.TabControl expressionTabs;
        private ExpressionLogicTabPage tabPage1;
        /// <summary>
        /// New pages are inserted just before this tab, which keeps it last; selecting it creates a
        /// page instead of showing it.
        /// </summary>
        private System.Windows.Forms.TabPage tabAddNew;
        #endregion


        #region Accessors

        /// <summary>
        /// Returns null when the selected tab is not a logic page, such as the add-new tab.
        /// </summary>
        public ExpressionLogicTabPage ActiveLogicPage
        {
            get
            {
                return expressionTabs.SelectedTab as ExpressionLogicTabPage;
            }
        }

        public DataTable BoundTable
        {
            get
            {
                return boundTable;
            }
            set
            {
                // Assigning the same table again skips the loop below.
                if (boundTable == value)
                    return;

                boundTable = value;
                // Only logic pages take the table, so the add-new tab, a plain TabPage, is
                // skipped; pages created later copy boundTable when they are made.
                foreach (var tabPage in expressionTabs.TabPages)
                {
                    var logicPage = tabPage as ExpressionLogicTabPage;
                    if (logicPage != null)
                        logicPage.BoundTable = boundTable;
                }
            }
        }

        public string ExpressionText
        {
            get { return ActiveLogicPage.ExpressionText; }
            set { ActiveLogicPage.ExpressionText = value; }
        }

        internal ExpressionManager ExpressionManager
        {
            get
            {
                return ActiveLogicPage.ExpressionManager;
            }
        }

        #endregion


        #region Constructors

        public ExpressionLogicControl()
        {
            InitializeComponent();

            // InitializeComponent must run first because it creates tabPage1 and selects index 0,
            // so this subscribes to the first page's manager; pages added later are subscribed as
            // they are created.
            ExpressionManager.AllowedModesChanged += expressionManager_AllowedModesChanged;
        }
        #endregion


        #region Private Methods

        private void connectionModeChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both for the button being cleared and for the one being set;
            // only the newly checked button updates the mode.
            var rb = sender as RadioButton;
            if (rb == null || !rb.Checked)
                return;

            if (rb == rbAnd)
                ExpressionManager.Mode = ExpressionManager.ConnectionMode.And;
            else if (rb == rbOr)
                ExpressionManager.Mode = ExpressionManager.ConnectionMode.Or;
            else if (rb == rbAdd)
                ExpressionManager.Mode = ExpressionManager.ConnectionMode.AddToExisting;
            else
                MessageBox.Show("connectionModeChanged missing mode!");
        }

        /// <summary>
        /// Invokes the handler only when it has subscribers, passing this control as the sender.
        /// </summary>
        protected void raiseEvent<T>(EventHandler<T> eventHandler, T eventArgs) where T : EventArgs
        {
            if (eventHandler != null)
                eventHandler(this, eventArgs);
        }

        #endregion

        #region Event Handlers

        private void OnSubmitLogic(PredicateTreeNode predicate)
        {
            raiseEvent(SubmitLogic, new SubmitLogicEventArgs(predicate));
        }

        private void expressionManager_AllowedModesChanged(object sender, ExpressionManager.ConnectionModeEventArgs e)
        {
            // Allowed is tested as a flag set: Add is enabled only when the AddToExisting bit is
            // present in it, so if that bit is missing the Add button is greyed out.
            rbAdd.Enabled = (e.Allowed & ExpressionManager.ConnectionMode.AddToExisting) == ExpressionManager.ConnectionMode.AddToExisting;
            // Checking a button fires connectionModeChanged, which writes the same mode back into
            // the active manager.
            switch (e.Selected)
            {
                case ExpressionManager.ConnectionMode.And:
                    rbAnd.Checked = true;
                    break;
                case ExpressionManager.ConnectionMode.Or:
                    rbOr.Checked = true;
                    break;
                case ExpressionManager.ConnectionMode.AddToExisting:
                    rbAdd.Checked = true;
                    break;
                default:
                    MessageBox.Show("AllowedModesChanged missing mode!");
                    break;
            }

            //What to do when the selected mode has to be changed
            if (rbAdd.Checked && !rbAdd.Enabled)
                rbAnd.Checked = true;
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Moving focus to the button makes the expression text box lose focus, so its
                // Leave handler reparses any edited text into the predicate before the predicate
                // is read on the next line.
                btnSubmitSQL.Focus();
                OnSubmitLogic(ExpressionManager.Predicate);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnResetFilter_Click(object sender, EventArgs e)
        {
            try
            {
                ExpressionManager.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void expressionTabs_Selected(object sender, TabControlEventArgs e)
        {
            // For a real logic page, refresh the radio buttons from that page's manager, since
            // they still show the previous page's mode.
            if (expressionTabs.SelectedTab != tabAddNew)
            {
                expressionManager_AllowedModesChanged(this,
                    new ExpressionManager.ConnectionModeEventArgs(ExpressionManager.AllowedModes, ExpressionManager.Mode));

                if (Settings.Default.FilterOnTabChange)
                    OnSubmitLogic(ExpressionManager.Predicate);

                return;
            }

            //add new tab and change to the tab
            var newPage = new ExpressionLogicTabPage()
            {
                BoundTable = boundTable
            };

            // Pre-increment: with nextPageId at 1 the first new page is "#2" and the next is "#3";
            // numbers are not reused after a tab is removed.
            newPage.Text = string.Format("#{0}", ++nextPageId);
            newPage.ExpressionManager.AllowedModesChanged += expressionManager_AllowedModesChanged;

            // Count - 1 is the add-new tab's index, so the page goes just before it. Selecting the
            // new page fires Selected again, which takes the branch above and syncs the buttons.
            expressionTabs.TabPages.Insert(expressionTabs.TabPages.Count - 1, newPage);
            expressionTabs.SelectedTab = newPage;
        }

        private void expressionTabs_DoubleClick(object sender, EventArgs e)
        {
            // Picks the tab to the left of the removed one, clamped at 0: removing index 2 selects
            // the page now at 1, and removing index 0 selects the page that was at 1 and has
            // shifted to 0.
            var index = Math.Max(0, expressionTabs.SelectedIndex - 1);

            expressionTabs.TabPages.Remove(expressionTabs.SelectedTab);
            expressionTabs.SelectedTab = expressionTabs.TabPages[index];
        }

        #endregion

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpressionLogicControl));
            this.gbFilter = new System.Windows.Forms.GroupBox();
            this.expressionTabs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new LoggingViewer.Controls.ExpressionLogicTabPage();
            this.tabAddNew = new System.Windows.Forms.TabPage();
            this.gbNextMode = new System.Windows.Forms.GroupBox();
            this.flowConnection = new System.Windows.Forms.FlowLayoutPanel();
            this.rbAnd = new System.Windows.Forms.RadioButton();
            this.rbOr = new System.Windows.Forms.RadioButton();
            this.rbAdd = new System.Windows.Forms.RadioButton();
            this.btnSubmitSQL = new System.Windows.Forms.Button();
            this.btnResetFilter = new System.Windows.Forms.Button();
            this.gbFilter.SuspendLayout();
            this.expressionTabs.SuspendLayout();
            this.gbNextMode.SuspendLayout();
            this.flowConnection.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFilter
            // 
            this.gbFilter.Controls.Add(this.expressionTabs);
            this.gbFilter.Controls.Add(this.gbNextMode);
            this.gbFilter.Controls.Add(this.btnSubmitSQL);
            this.gbFilter.Controls.Add(this.btnResetFilter);
            resources.ApplyResources(this.gbFilter, "gbFilter");
            this.gbFilter.Name = "gbFilter";
            this.gbFilter.TabStop = false;
            // 
            // expressionTabs
            // 
            this.expressionTabs.Controls.Add(this.tabPage1);
            this.expressionTabs.Controls.Add(this.tabAddNew);
            resources.ApplyResources(this.expressionTabs, "expressionTabs");
            this.expressionTabs.Name = "expressionTabs";
            this.expressionTabs.SelectedIndex = 0;
            this.expressionTabs.Selected += new System.Windows.Forms.TabControlEventHandler(this.expressionTabs_Selected);
            this.expressionTabs.DoubleClick += new System.EventHandler(this.expressionTabs_DoubleClick);
            // 
            // tabPage1
            // 
            this.tabPage1.BoundTable = null;
            this.tabPage1.ExpressionText = "";
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabAddNew
            // 
            resources.ApplyResources(this.tabAddNew, "tabAddNew");
            this.tabAddNew.Name = "tabAddNew";
            this.tabAddNew.UseVisualStyleBackColor = true;
            // 
            // gbNextMode
            // 
            this.gbNextMode.Controls.Add(this.flowConnection);
            resources.ApplyResources(this.gbNextMode, "gbNextMode");
            this.gbNextMode.Name = "gbNextMode";
            this.gbNextMode.TabStop = false;
            // 
            // flowConnection
            // 
            resources.ApplyResources(this.flowConnection, "flowConnection");
            this.flowConnection.Controls.Add(this.rbAnd);
            this.flowConnection.Controls.Add(this.rbOr);
            this.flowConnection.Controls.Add(this.rbAdd);
            this.flowConnection.Name = "flowConnection";
            // 
            // rbAnd
            // 
            resources.ApplyResources(this.rbAnd, "rbAnd");
            this.rbAnd.Checked = true;
            this.rbAnd.Name = "rbAnd";
            this.rbAnd.TabStop = true;
            this.rbAnd.UseVisualStyleBackColor = true;
            this.rbAnd.CheckedChanged += new System.EventHandler(this.connectionModeChanged);
            // 
            // rbOr
            // 
            resources.ApplyResources(this.rbOr, "rbOr");
            this.rbOr.Name = "rbOr";
            this.rbOr.UseVisualStyleBackColor = true;
            this.rbOr.CheckedChanged += new System.EventHandler(this.connectionModeChanged);
            // 
            // rbAdd
            // 
            resources.ApplyResources(this.rbAdd, "rbAdd");
            this.rbAdd.Name = "rbAdd";
            this.rbAdd.UseVisualStyleBackColor = true;
            this.rbAdd.CheckedChanged += new System.EventHandler(this.connectionModeChanged);
            // 
            // btnSubmitSQL
            // 
            resources.ApplyResources(this.btnSubmitSQL, "btnSubmitSQL");
            this.btnSubmitSQL.Name = "btnSubmitSQL";
            this.btnSubmitSQL.UseVisualStyleBackColor = true;
            this.btnSubmitSQL.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnResetFilter
            // 
            resources.ApplyResources(this.btnResetFilter, "btnResetFilter");
            this.btnResetFilter.Name = "btnResetFilter";
            this.btnResetFilter.UseVisualStyleBackColor = true;
            this.btnResetFilter.Click += new System.EventHandler(this.btnResetFilter_Click);
            // 
            // ExpressionLogicControl
            // 
            this.Controls.Add(this.gbFilter);
            this.Name = "ExpressionLogicControl";
            resources.ApplyResources(this, "$this");
            this.gbFilter.ResumeLayout(false);
            this.gbFilter.PerformLayout();
            this.expressionTabs.ResumeLayout(false);
            this.gbNextMode.ResumeLayout(false);
            this.gbNextMode.PerformLayout();
            this.flowConnection.ResumeLayout(false);
            this.flowConnection.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
