/*
 * Pairs a text box holding a filter expression with an ExpressionManager that holds the same
 * filter as a predicate tree. Edits flow from text to tree: when the text box loses focus after a
 * change, or when ExpressionText is assigned, the text is parsed, bound to BoundTable's columns,
 * converted to a predicate and optimized, then stored on the manager. Changes flow back when the
 * manager raises TreeChanged, which rewrites the text from the predicate's query string. Parse and
 * conversion failures are shown in a message box and leave the manager's predicate as it was.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using LoggingViewer.Expressions;
using LoggingViewer.Expressions.Parser;

namespace LoggingViewer.Controls
{
    public class ExpressionLogicTabPage : TabPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainerExpression;
        private ExpressionManager expressionManager;
        private System.Windows.Forms.TextBox tbExpression;
        private System.Windows.Forms.Label lblExpression;

        /// <summary>
        /// Columns named in the expression are resolved against this table; the owning control sets
        /// it on each page.
        /// </summary>
        public DataTable BoundTable { get; set; }

        public string ExpressionText
        {
            get { return tbExpression.Text; }
            set
            {
                // Unchanged text is not parsed again.
                if (tbExpression.Text.Equals(value))
                    return;

                tbExpression.Text = value;
                updateExpressionTree();
            }
        }

        internal ExpressionManager ExpressionManager
        {
            get { return expressionManager; }
        }

        public ExpressionLogicTabPage()
            : base()
        {
            InitializeComponent();
        }

        private void updateExpressionText()
        {
            // A null predicate shows as empty text, which matches updateExpressionTree, where
            // empty text maps to a null predicate.
            tbExpression.Text = (expressionManager.Predicate == null)
                ? string.Empty
                : expressionManager.Predicate.ToQueryString();
        }

        private void updateExpressionTree()
        {
            try
            {
                // Empty text clears the filter instead of being parsed.
                if (tbExpression.Text == string.Empty)
                {
                    expressionManager.Predicate = null;
                    return;
                }

                // parse the expression/ filter text
                ExpressionParser parser = new ExpressionParser(this.BoundTable);
                parser.LoadExpression(tbExpression.Text);
                ExpressionNode expn = parser.Parse();

                // A result that is neither a BinaryNode nor a UnaryNode, for example a lone
                // constant such as true, is rejected.
                if (expn == null || (!(expn is BinaryNode) && !(expn is UnaryNode)))
                {
                    MessageBox.Show("The SQL expression entered is invalid.");
                    return;
                }

                // bind DataColumnNode s to DataColumns
                var list = new List<DataColumn>();
                // Binding comes before conversion so that column references are tied to the
                // table's DataColumns.
                expn.Bind(this.BoundTable, list);

                // Convert Expression to TreeGraph where ExpressionNodes
                // become PredicateTreeNode in preparation for optimization
                try
                {
                    // If the conversion yields something other than a PredicateTreeNode, predicate
                    // is null and Optimize throws, which lands in this catch and is reported as an
                    // incomplete expression.
                    var predicate = expn.ToPredicateTreeNode() as PredicateTreeNode;
                    expressionManager.Predicate = predicate.Optimize();
                }
                catch (Exception)
                {
                    MessageBox.Show("The SQL expression is not complete.");
                    return;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("The SQL expression entered cannot be evaluated.\n" + exception.Message);
            }
        }

        private void expressionManager_TreeChanged(object sender, EventArgs e)
        {
            updateExpressionText();
        }

        private void tbExpression_Enter(object sender, EventArgs e)
        {
            // Clearing Modified on entry means Leave reparses only when the user edited the text
            // during this visit.
            tbExpression.Modified = false;
        }

        private void tbExpression_Leave(object sender, EventArgs e)
        {
            if (tbExpression.Modified)
                updateExpressionTree();
        }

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

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpressionLogicTabPage));
            this.splitContainerExpression = new System.Windows.Forms.SplitContainer();
            this.expressionManager = new LoggingViewer.Expressions.ExpressionManager();
            this.tbExpression = new System.Windows.Forms.TextBox();
            this.lblExpression = new System.Windows.Forms.Label();
            this.splitContainerExpression.Panel1.SuspendLayout();
            this.splitContainerExpression.Panel2.SuspendLayout();
            this.splitContainerExpression.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerExpression
            // 
            resources.ApplyResources(this.splitContainerExpression, "splitContainerExpression");
            this.splitContainerExpression.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerExpression.Name = "splitContainerExpression";
            // 
            // splitContainerExpression.Panel1
            // 
            this.splitContainerExpression.Panel1.Controls.Add(this.expressionManager);
            // 
            // splitContainerExpression.Panel2
            // 
            this.splitContainerExpression.Panel2.Controls.Add(this.tbExpression);
            this.splitContainerExpression.Panel2.Controls.Add(this.lblExpression);
            // 
            // expressionManager
            // 
            resources.ApplyResources(this.expressionManager, "expressionManager");
            this.expressionManager.Mode = LoggingViewer.Expressions.ExpressionManager.ConnectionMode.And;
            this.expressionManager.Name = "expressionManager";
            this.expressionManager.TreeChanged += new System.EventHandler<System.EventArgs>(this.expressionManager_TreeChanged);
            // 
            // tbExpression
            // 
            resources.ApplyResources(this.tbExpression, "tbExpression");
            this.tbExpression.Name = "tbExpression";
            this.tbExpression.Enter += new System.EventHandler(this.tbExpression_Enter);
            this.tbExpression.Leave += new System.EventHandler(this.tbExpression_Leave);
            // 
            // lblExpression
            // 
            resources.ApplyResources(this.lblExpression, "lblExpression");
            this.lblExpression.Name = "lblExpression";
            // 
            // ExpressionLogicTabPage
            // 
            this.Controls.Add(this.splitContainerExpression);
            this.Name = "ExpressionLogicPage";
            resources.ApplyResources(this, "$this");
            this.UseVisualStyleBackColor = true;
            this.splitContainerExpression.Panel1.ResumeLayout(false);
            this.splitContainerExpression.Panel2.ResumeLayout(false);
            this.splitContainerExpression.Panel2.PerformLayout();
            this.splitContainerExpression.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
