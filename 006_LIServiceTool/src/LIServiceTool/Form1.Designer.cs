namespace LIServiceTool
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The on-screen keys are added to groupBoxKeyboardWedge by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelPathToInstallation = new System.Windows.Forms.Label();
            this.listBoxRecipients = new System.Windows.Forms.ListBox();
            this.comboBoxExamples = new System.Windows.Forms.ComboBox();
            this.textBoxTelegram = new System.Windows.Forms.TextBox();
            this.groupBoxKeyboardWedge = new System.Windows.Forms.GroupBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.groupBoxKeyboardWedge.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPathToInstallation
            // 
            this.labelPathToInstallation.AutoSize = true;
            this.labelPathToInstallation.Location = new System.Drawing.Point(12, 9);
            this.labelPathToInstallation.Name = "labelPathToInstallation";
            // 
            // listBoxRecipients
            // 
            this.listBoxRecipients.Location = new System.Drawing.Point(12, 32);
            this.listBoxRecipients.Name = "listBoxRecipients";
            this.listBoxRecipients.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxRecipients.Size = new System.Drawing.Size(180, 160);
            // 
            // comboBoxExamples
            // 
            this.comboBoxExamples.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExamples.Location = new System.Drawing.Point(204, 32);
            this.comboBoxExamples.Name = "comboBoxExamples";
            this.comboBoxExamples.Size = new System.Drawing.Size(350, 21);
            this.comboBoxExamples.SelectedIndexChanged += new System.EventHandler(this.comboBoxExamples_SelectedIndexChanged);
            // 
            // textBoxTelegram
            // 
            this.textBoxTelegram.Location = new System.Drawing.Point(204, 62);
            this.textBoxTelegram.Multiline = true;
            this.textBoxTelegram.Name = "textBoxTelegram";
            this.textBoxTelegram.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxTelegram.Size = new System.Drawing.Size(350, 130);
            // 
            // groupBoxKeyboardWedge
            // 
            this.groupBoxKeyboardWedge.Controls.Add(this.buttonSend);
            this.groupBoxKeyboardWedge.Location = new System.Drawing.Point(12, 200);
            this.groupBoxKeyboardWedge.Name = "groupBoxKeyboardWedge";
            this.groupBoxKeyboardWedge.Size = new System.Drawing.Size(670, 240);
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(560, 188);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(100, 38);
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(694, 452);
            this.Controls.Add(this.labelPathToInstallation);
            this.Controls.Add(this.listBoxRecipients);
            this.Controls.Add(this.comboBoxExamples);
            this.Controls.Add(this.textBoxTelegram);
            this.Controls.Add(this.groupBoxKeyboardWedge);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "LIServiceTool";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBoxKeyboardWedge.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelPathToInstallation;
        private System.Windows.Forms.ListBox listBoxRecipients;
        private System.Windows.Forms.ComboBox comboBoxExamples;
        private System.Windows.Forms.TextBox textBoxTelegram;
        private System.Windows.Forms.GroupBox groupBoxKeyboardWedge;
        private System.Windows.Forms.Button buttonSend;
    }
}
