using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LoggingViewer.Expressions
{
    partial class ExpressionManager
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tv = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toAndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toOrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeLevelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.negateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tv
            // 
            this.tv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tv.Location = new System.Drawing.Point(0, 0);
            this.tv.Name = "tv";
            this.tv.Size = new System.Drawing.Size(150, 150);
            this.tv.TabIndex = 0;
            this.tv.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.tv_BeforeCollapse);
            this.tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_AfterSelect);
            this.tv.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tv_NodeMouseClick);
            this.tv.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tv_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toAndToolStripMenuItem,
            this.toOrToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.removeLevelToolStripMenuItem,
            this.negateToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(145, 114);
            // 
            // toAndToolStripMenuItem
            // 
            this.toAndToolStripMenuItem.Name = "toAndToolStripMenuItem";
            this.toAndToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.toAndToolStripMenuItem.Text = "ToAnd";
            this.toAndToolStripMenuItem.Click += new System.EventHandler(this.toAndToolStripMenuItem_Click);
            // 
            // toOrToolStripMenuItem
            // 
            this.toOrToolStripMenuItem.Name = "toOrToolStripMenuItem";
            this.toOrToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.toOrToolStripMenuItem.Text = "ToOr";
            this.toOrToolStripMenuItem.Click += new System.EventHandler(this.toOrToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // removeLevelToolStripMenuItem
            // 
            this.removeLevelToolStripMenuItem.Name = "removeLevelToolStripMenuItem";
            this.removeLevelToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.removeLevelToolStripMenuItem.Text = "RemoveLevel";
            this.removeLevelToolStripMenuItem.Click += new System.EventHandler(this.removeLevelToolStripMenuItem_Click);
            // 
            // negateToolStripMenuItem
            // 
            this.negateToolStripMenuItem.Name = "negateToolStripMenuItem";
            this.negateToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.negateToolStripMenuItem.Text = "Negate";
            this.negateToolStripMenuItem.Click += new System.EventHandler(this.negateToolStripMenuItem_Click);
            // 
            // ExpressionManager
            // 
            this.Controls.Add(this.tv);
            this.Name = "ExpressionManager";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

      #endregion

        private System.Windows.Forms.TreeView tv;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toAndToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toOrToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem negateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeLevelToolStripMenuItem;
  }
}
