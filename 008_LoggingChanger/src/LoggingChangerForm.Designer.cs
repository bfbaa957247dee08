namespace Logging_Changer
{
  public partial class LoggingChangerForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button onBtn;
    private System.Windows.Forms.Button offBtn;
    private System.Windows.Forms.Button chooseFolderBtn;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    private System.Windows.Forms.Label supportInfoTitleLabel;
    private System.Windows.Forms.Label supportInfoLabel;
    private System.Windows.Forms.Label errorTextLabel;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoggingChangerForm));
      this.onBtn = new System.Windows.Forms.Button();
      this.offBtn = new System.Windows.Forms.Button();
      this.chooseFolderBtn = new System.Windows.Forms.Button();
      this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
      this.supportInfoTitleLabel = new System.Windows.Forms.Label();
      this.supportInfoLabel = new System.Windows.Forms.Label();
      this.errorTextLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // onBtn
      // 
      this.onBtn.BackColor = System.Drawing.Color.LightGray;
      this.onBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.onBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.onBtn.Location = new System.Drawing.Point(12, 12);
      this.onBtn.Name = "onBtn";
      this.onBtn.Size = new System.Drawing.Size(120, 70);
      this.onBtn.TabIndex = 0;
      this.onBtn.Text = "On";
      this.onBtn.UseVisualStyleBackColor = false;
      this.onBtn.Click += new System.EventHandler(this.onBtn_Click);
      // 
      // offBtn
      // 
      this.offBtn.BackColor = System.Drawing.Color.LightGray;
      this.offBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.offBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.offBtn.Location = new System.Drawing.Point(146, 12);
      this.offBtn.Name = "offBtn";
      this.offBtn.Size = new System.Drawing.Size(120, 70);
      this.offBtn.TabIndex = 1;
      this.offBtn.Text = "Off";
      this.offBtn.UseVisualStyleBackColor = false;
      this.offBtn.Click += new System.EventHandler(this.offBtn_Click);
      // 
      // chooseFolderBtn
      // 
      this.chooseFolderBtn.Image = ((System.Drawing.Image)(resources.GetObject("chooseFolderBtn.Image")));
      this.chooseFolderBtn.Location = new System.Drawing.Point(226, 136);
      this.chooseFolderBtn.Name = "chooseFolderBtn";
      this.chooseFolderBtn.Size = new System.Drawing.Size(40, 40);
      this.chooseFolderBtn.TabIndex = 4;
      this.chooseFolderBtn.UseVisualStyleBackColor = true;
      this.chooseFolderBtn.Click += new System.EventHandler(this.chooseFolderBtn_Click);
      // 
      // supportInfoTitleLabel
      // 
      this.supportInfoTitleLabel.AutoSize = true;
      this.supportInfoTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.supportInfoTitleLabel.Location = new System.Drawing.Point(12, 136);
      this.supportInfoTitleLabel.Name = "supportInfoTitleLabel";
      this.supportInfoTitleLabel.Size = new System.Drawing.Size(63, 17);
      this.supportInfoTitleLabel.TabIndex = 5;
      this.supportInfoTitleLabel.Text = "Contact";
      // 
      // supportInfoLabel
      // 
      this.supportInfoLabel.AutoSize = true;
      this.supportInfoLabel.Location = new System.Drawing.Point(12, 150);
      this.supportInfoLabel.Name = "supportInfoLabel";
      this.supportInfoLabel.Size = new System.Drawing.Size(258, 34);
      this.supportInfoLabel.TabIndex = 6;
      this.supportInfoLabel.Text = "interface-support@vendor.example\r\n+00 0000 00 0000";
      // 
      // errorTextLabel
      // 
      this.errorTextLabel.AutoSize = true;
      this.errorTextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.errorTextLabel.Location = new System.Drawing.Point(12, 101);
      this.errorTextLabel.Name = "errorTextLabel";
      this.errorTextLabel.Size = new System.Drawing.Size(57, 25);
      this.errorTextLabel.TabIndex = 7;
      this.errorTextLabel.Text = "error";
      // 
      // LoggingChangerForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(276, 178);
      this.Controls.Add(this.errorTextLabel);
      this.Controls.Add(this.supportInfoLabel);
      this.Controls.Add(this.supportInfoTitleLabel);
      this.Controls.Add(this.chooseFolderBtn);
      this.Controls.Add(this.offBtn);
      this.Controls.Add(this.onBtn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(294, 225);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(294, 225);
      this.Name = "LoggingChangerForm";
      this.Text = "Logging-Changer";
      this.TopMost = true;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
