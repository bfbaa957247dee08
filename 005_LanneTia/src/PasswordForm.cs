/*
 * A fixed-size dialog with a masked text box and OK and Cancel buttons, whose DialogResult
 * properties close it when it is shown with ShowDialog. Enter and Escape press them through
 * AcceptButton and CancelButton. The caller then reads Password, whatever the result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanneTia
{
	/// <summary>
	/// Asks for the password before the configurator opens. It only returns what was typed; the
	/// check itself is MainForm.validatePassword.
	/// </summary>
	public class PasswordForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblYellow;
		private System.Windows.Forms.Label LBPassword;
		private System.Windows.Forms.TextBox TBPassword;
		private System.Windows.Forms.Button BTOK;
		private System.Windows.Forms.Button BTCancel;

		public PasswordForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The text typed into the masked box.
		/// </summary>
		public string Password
		{
			get { return TBPassword.Text; }
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblYellow = new System.Windows.Forms.Label();
			this.LBPassword = new System.Windows.Forms.Label();
			this.TBPassword = new System.Windows.Forms.TextBox();
			this.BTOK = new System.Windows.Forms.Button();
			this.BTCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblYellow
			// 
			this.lblYellow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(204)), ((System.Byte)(0)));
			this.lblYellow.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblYellow.Name = "lblYellow";
			this.lblYellow.Size = new System.Drawing.Size(16, 104);
			// 
			// LBPassword
			// 
			this.LBPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LBPassword.Location = new System.Drawing.Point(32, 12);
			this.LBPassword.Name = "LBPassword";
			this.LBPassword.Size = new System.Drawing.Size(240, 24);
			this.LBPassword.Text = "Password:";
			// 
			// TBPassword
			// 
			this.TBPassword.Location = new System.Drawing.Point(32, 40);
			this.TBPassword.Name = "TBPassword";
			this.TBPassword.PasswordChar = '*';
			this.TBPassword.Size = new System.Drawing.Size(240, 20);
			this.TBPassword.TabIndex = 0;
			// 
			// BTOK
			// 
			this.BTOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BTOK.Location = new System.Drawing.Point(112, 72);
			this.BTOK.Name = "BTOK";
			this.BTOK.Size = new System.Drawing.Size(75, 23);
			this.BTOK.TabIndex = 1;
			this.BTOK.Text = "OK";
			// 
			// BTCancel
			// 
			this.BTCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BTCancel.Location = new System.Drawing.Point(197, 72);
			this.BTCancel.Name = "BTCancel";
			this.BTCancel.Size = new System.Drawing.Size(75, 23);
			this.BTCancel.TabIndex = 2;
			this.BTCancel.Text = "Cancel";
			// 
			// PasswordForm
			// 
			this.AcceptButton = this.BTOK;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.BTCancel;
			this.ClientSize = new System.Drawing.Size(288, 104);
			this.Controls.Add(this.BTCancel);
			this.Controls.Add(this.BTOK);
			this.Controls.Add(this.TBPassword);
			this.Controls.Add(this.LBPassword);
			this.Controls.Add(this.lblYellow);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Logistics Interface Configurator";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
