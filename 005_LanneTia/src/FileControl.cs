/*
 * Edits one path setting in a text box, with a "..." button that fills it from a file dialog, and
 * copies the text into the inherited actValue. Unlike the numeric control, the text is stored
 * unchecked when focus leaves the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace LanneTia
{
	public class FileControl : LanneTia.ValueControl
	{
		private System.Windows.Forms.Label LBText;
		private System.Windows.Forms.TextBox TBValue;
		private System.Windows.Forms.Button BTPath;
		private System.Windows.Forms.Button BTReset;
		private System.Windows.Forms.Button BTInfo;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.Container components = null;
        
		public FileControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public FileControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries) : base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries)
		{
			InitializeComponent();
			// The base constructor has already run, so description and defaultValue are set by
			// now. With both empty, the 72-pixel control is cut to 32, hiding the second row where
			// the reset and info buttons sit at y 40.
			if (description == "" && defaultValue == "")
				this.Height = 32;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LBText = new System.Windows.Forms.Label();
			this.TBValue = new System.Windows.Forms.TextBox();
			this.BTPath = new System.Windows.Forms.Button();
			this.BTReset = new System.Windows.Forms.Button();
			this.BTInfo = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// LBText
			// 
			this.LBText.Location = new System.Drawing.Point(0, 4);
			this.LBText.Name = "LBText";
			this.LBText.Size = new System.Drawing.Size(200, 24);
			this.LBText.TabIndex = 2;
			this.LBText.Text = "LBText";
			this.LBText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TBValue
			// 
			this.TBValue.Location = new System.Drawing.Point(232, 6);
			this.TBValue.Name = "TBValue";
			this.TBValue.Size = new System.Drawing.Size(264, 20);
			this.TBValue.TabIndex = 3;
			this.TBValue.Text = "TBValue";
			this.TBValue.Leave += new System.EventHandler(this.TBValue_Leave);
			// 
			// BTPath
			// 
			this.BTPath.BackColor = System.Drawing.Color.Silver;
			this.BTPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.BTPath.Location = new System.Drawing.Point(496, 5);
			this.BTPath.Name = "BTPath";
			this.BTPath.Size = new System.Drawing.Size(24, 23);
			this.BTPath.TabIndex = 6;
			this.BTPath.Text = "...";
			this.BTPath.UseVisualStyleBackColor = false;
			this.BTPath.Click += new System.EventHandler(this.BTPath_Click);
			// 
			// BTReset
			// 
			this.BTReset.BackColor = System.Drawing.Color.Silver;
			this.BTReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTReset.Location = new System.Drawing.Point(432, 40);
			this.BTReset.Name = "BTReset";
			this.BTReset.Size = new System.Drawing.Size(40, 23);
			this.BTReset.TabIndex = 12;
			this.BTReset.UseVisualStyleBackColor = true;
			this.BTReset.Click += new System.EventHandler(this.BTReset_Click);
			// 
			// BTInfo
			// 
			this.BTInfo.BackColor = System.Drawing.Color.Silver;
			this.BTInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTInfo.Location = new System.Drawing.Point(480, 40);
			this.BTInfo.Name = "BTInfo";
			this.BTInfo.Size = new System.Drawing.Size(40, 23);
			this.BTInfo.TabIndex = 11;
			this.BTInfo.UseVisualStyleBackColor = true;
			this.BTInfo.Click += new System.EventHandler(this.BTInfo_Click);
			// 
			// FileControl
			// 
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.BTPath);
			this.Controls.Add(this.TBValue);
			this.Controls.Add(this.LBText);
			this.Name = "FileControl";
			this.Size = new System.Drawing.Size(528, 72);
			this.Load += new System.EventHandler(this.FileControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description, "Description");
		}
		private void FileControl_Load(object sender, System.EventArgs e)
		{
			BTInfo.Image       = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image       = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));


			LBText.Text = text;
			BTInfo.Visible = (description == "") ? false : true;
			BTReset.Visible = (noDefaultValue) ? false : true;

			XmlNode typeInfo;
			typeInfo = myNode.SelectSingleNode("Type");


			//set actual-value  
			TBValue.Text = actValue;

			loaded = true;
		}



		private void TBValue_Leave(object sender, System.EventArgs e)
		{
			// Any text is accepted, including an empty string or a path that does not exist.
			actValue = TBValue.Text;
		}

		private void BTReset_Click(object sender, System.EventArgs e)
		{
			actValue = defaultValue;
			TBValue.Text = defaultValue;
		}

		private void BTPath_Click(object sender, System.EventArgs e)
		{
			// On Cancel neither the box nor actValue changes, and on OK both receive the dialog's
			// full file name.
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				TBValue.Text = openFileDialog1.FileName;
				actValue = TBValue.Text;
			}
		}

	}
}
