using System;
using System.Windows.Forms;

namespace LISupportTool
{
    public partial class Menu
    {
        System.ComponentModel.IContainer components = null;
        private Button RunButton;
        private Label LabelLogs;
        private Label LabelMode;
        public ProgressBar progressBar1;
        public RadioButton radioButtonModeAll;
        public RadioButton radioButtonModeConfiguration;
        public RadioButton radioButtonModeLogs;
        public RadioButton radioButtonAllLogs;
        public RadioButton radioButtonTodayLogs;
        public RadioButton radioButtonYesterdayLogs;
        private Panel paneMode;
        private Panel panelLogSelection;
        private Label labelContact;
        private Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Menu));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.RunButton = new System.Windows.Forms.Button();
            this.LabelLogs = new System.Windows.Forms.Label();
            this.LabelMode = new System.Windows.Forms.Label();
            this.radioButtonModeAll = new System.Windows.Forms.RadioButton();
            this.radioButtonModeConfiguration = new System.Windows.Forms.RadioButton();
            this.radioButtonModeLogs = new System.Windows.Forms.RadioButton();
            this.radioButtonAllLogs = new System.Windows.Forms.RadioButton();
            this.radioButtonTodayLogs = new System.Windows.Forms.RadioButton();
            this.radioButtonYesterdayLogs = new System.Windows.Forms.RadioButton();
            this.paneMode = new System.Windows.Forms.Panel();
            this.panelLogSelection = new System.Windows.Forms.Panel();
            this.labelContact = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.paneMode.SuspendLayout();
            this.panelLogSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 194);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(254, 23);
            this.progressBar1.Step = 25;
            this.progressBar1.TabIndex = 0;
            this.progressBar1.Click += new System.EventHandler(this.ProgressBar1_Click);
            // 
            // RunButton
            // 
            this.RunButton.AccessibleName = "RunButton";
            this.RunButton.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.RunButton.BackColor = System.Drawing.SystemColors.ControlLight;
            this.RunButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RunButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RunButton.Location = new System.Drawing.Point(12, 12);
            this.RunButton.Name = "RunButton";
            this.RunButton.Size = new System.Drawing.Size(254, 68);
            this.RunButton.TabIndex = 2;
            this.RunButton.Text = "START";
            this.RunButton.UseVisualStyleBackColor = false;
            this.RunButton.Click += new System.EventHandler(this.RunButton_Click);
            this.RunButton.HelpRequested += new HelpEventHandler(this.RunButton_HelpRequested);
            // 
            // LabelLogs
            // 
            this.LabelLogs.AutoSize = true;
            this.LabelLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelLogs.Location = new System.Drawing.Point(143, 95);
            this.LabelLogs.Name = "LabelLogs";
            this.LabelLogs.Size = new System.Drawing.Size(85, 13);
            this.LabelLogs.TabIndex = 4;
            this.LabelLogs.Text = "Log Selection";
            // 
            // LabelMode
            // 
            this.LabelMode.AutoSize = true;
            this.LabelMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelMode.Location = new System.Drawing.Point(12, 95);
            this.LabelMode.Name = "LabelMode";
            this.LabelMode.Size = new System.Drawing.Size(38, 13);
            this.LabelMode.TabIndex = 5;
            this.LabelMode.Text = "Mode";
            // 
            // radioButtonModeAll
            // 
            this.radioButtonModeAll.AutoSize = true;
            this.radioButtonModeAll.Location = new System.Drawing.Point(3, 3);
            this.radioButtonModeAll.Name = "radioButtonModeAll";
            this.radioButtonModeAll.Size = new System.Drawing.Size(36, 17);
            this.radioButtonModeAll.TabIndex = 6;
            this.radioButtonModeAll.TabStop = true;
            this.radioButtonModeAll.Text = "All";
            this.radioButtonModeAll.UseVisualStyleBackColor = true;
            this.radioButtonModeAll.Click += new System.EventHandler(this.RadioButtonModeAll_Click);
            // 
            // radioButtonModeConfiguration
            // 
            this.radioButtonModeConfiguration.AutoSize = true;
            this.radioButtonModeConfiguration.Location = new System.Drawing.Point(3, 25);
            this.radioButtonModeConfiguration.Name = "radioButtonModeConfiguration";
            this.radioButtonModeConfiguration.Size = new System.Drawing.Size(87, 17);
            this.radioButtonModeConfiguration.TabIndex = 7;
            this.radioButtonModeConfiguration.TabStop = true;
            this.radioButtonModeConfiguration.Text = "Configuration";
            this.radioButtonModeConfiguration.UseVisualStyleBackColor = true;
            this.radioButtonModeConfiguration.Click += new System.EventHandler(this.RadioButtonModeConfiguration_Click);
            // 
            // radioButtonModeLogs
            // 
            this.radioButtonModeLogs.AutoSize = true;
            this.radioButtonModeLogs.Location = new System.Drawing.Point(3, 48);
            this.radioButtonModeLogs.Name = "radioButtonModeLogs";
            this.radioButtonModeLogs.Size = new System.Drawing.Size(48, 17);
            this.radioButtonModeLogs.TabIndex = 8;
            this.radioButtonModeLogs.TabStop = true;
            this.radioButtonModeLogs.Text = "Logs";
            this.radioButtonModeLogs.UseVisualStyleBackColor = true;
            this.radioButtonModeLogs.Click += new System.EventHandler(this.RadioButtonModeLogs_Click);
            // 
            // radioButtonAllLogs
            // 
            this.radioButtonAllLogs.AutoSize = true;
            this.radioButtonAllLogs.Location = new System.Drawing.Point(3, 3);
            this.radioButtonAllLogs.Name = "radioButtonAllLogs";
            this.radioButtonAllLogs.Size = new System.Drawing.Size(36, 17);
            this.radioButtonAllLogs.TabIndex = 9;
            this.radioButtonAllLogs.TabStop = true;
            this.radioButtonAllLogs.Text = "All";
            this.radioButtonAllLogs.UseVisualStyleBackColor = true;
            this.radioButtonAllLogs.Click += new System.EventHandler(this.RadioButtonAllLogs_Click);
            // 
            // radioButtonTodayLogs
            // 
            this.radioButtonTodayLogs.AutoSize = true;
            this.radioButtonTodayLogs.Location = new System.Drawing.Point(3, 25);
            this.radioButtonTodayLogs.Name = "radioButtonTodayLogs";
            this.radioButtonTodayLogs.Size = new System.Drawing.Size(55, 17);
            this.radioButtonTodayLogs.TabIndex = 10;
            this.radioButtonTodayLogs.TabStop = true;
            this.radioButtonTodayLogs.Text = "Today";
            this.radioButtonTodayLogs.UseVisualStyleBackColor = true;
            this.radioButtonTodayLogs.Click += new System.EventHandler(this.RadioButtonTodayLogs_Click);
            // 
            // radioButtonYesterdayLogs
            // 
            this.radioButtonYesterdayLogs.AutoSize = true;
            this.radioButtonYesterdayLogs.Location = new System.Drawing.Point(3, 48);
            this.radioButtonYesterdayLogs.Name = "radioButtonYesterdayLogs";
            this.radioButtonYesterdayLogs.Size = new System.Drawing.Size(72, 17);
            this.radioButtonYesterdayLogs.TabIndex = 11;
            this.radioButtonYesterdayLogs.TabStop = true;
            this.radioButtonYesterdayLogs.Text = "Yesterday";
            this.radioButtonYesterdayLogs.UseVisualStyleBackColor = true;
            this.radioButtonYesterdayLogs.Click += new System.EventHandler(this.RadioButtonYesterdayLogs_Click);
            // 
            // paneMode
            // 
            this.paneMode.Controls.Add(this.radioButtonModeAll);
            this.paneMode.Controls.Add(this.radioButtonModeConfiguration);
            this.paneMode.Controls.Add(this.radioButtonModeLogs);
            this.paneMode.Location = new System.Drawing.Point(15, 111);
            this.paneMode.Name = "paneMode";
            this.paneMode.Size = new System.Drawing.Size(113, 77);
            this.paneMode.TabIndex = 12;
            this.paneMode.HelpRequested += new HelpEventHandler(this.PaneMode_HelpRequested);
            // 
            // panelLogSelection
            // 
            this.panelLogSelection.Controls.Add(this.radioButtonAllLogs);
            this.panelLogSelection.Controls.Add(this.radioButtonTodayLogs);
            this.panelLogSelection.Controls.Add(this.radioButtonYesterdayLogs);
            this.panelLogSelection.Location = new System.Drawing.Point(146, 111);
            this.panelLogSelection.Name = "panelLogSelection";
            this.panelLogSelection.Size = new System.Drawing.Size(120, 77);
            this.panelLogSelection.TabIndex = 13;
            this.panelLogSelection.HelpRequested += new HelpEventHandler(this.PanelLogSelection_HelpRequested);
            // 
            // labelContact
            // 
            this.labelContact.AutoSize = true;
            this.labelContact.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelContact.Location = new System.Drawing.Point(12, 231);
            this.labelContact.Name = "labelContact";
            this.labelContact.Size = new System.Drawing.Size(51, 13);
            this.labelContact.TabIndex = 15;
            this.labelContact.Text = "Contact";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 246);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(193, 26);
            this.label1.TabIndex = 16;
            this.label1.Text = "support-desk@vendor.example\r\n+00 0000 00 0000";
            // 
            // Menu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(278, 281);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelContact);
            this.Controls.Add(this.panelLogSelection);
            this.Controls.Add(this.paneMode);
            this.Controls.Add(this.LabelMode);
            this.Controls.Add(this.LabelLogs);
            this.Controls.Add(this.RunButton);
            this.Controls.Add(this.progressBar1);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Menu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LISupportTool";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Menu_Load);
            this.paneMode.ResumeLayout(false);
            this.paneMode.PerformLayout();
            this.panelLogSelection.ResumeLayout(false);
            this.panelLogSelection.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
