using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LogistikInterface
{
    partial class SplashScreen
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container owns the fade timer, so disposing it also disposes the timer, and only
            // on an explicit dispose.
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
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
            this.lblStatus = new Label();
            this.timer1 = new Timer(this.components);
            this.label_copyright = new Label();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lblStatus.BackColor = Color.Transparent;
            this.lblStatus.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(34, 119);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(594, 88);
            this.lblStatus.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label_copyright
            // 
            this.label_copyright.BackColor = System.Drawing.Color.Transparent;
            this.label_copyright.Font = new System.Drawing.Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label_copyright.Location = new System.Drawing.Point(34, 207);
            this.label_copyright.Name = "label_copyright";
            this.label_copyright.Size = new System.Drawing.Size(329, 86);
            this.label_copyright.TabIndex = 0;
            // 
            // SplashScreen
            // 
            this.BackColor = Color.LightGray;
            this.BackgroundImage = global::LogistikInterface.Properties.Resources.Splash_EN;
            this.ClientSize = new System.Drawing.Size(640, 333);
            this.Controls.Add(this.label_copyright);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            this.FormClosing += new FormClosingEventHandler(SplashScreen_FormClosing);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
