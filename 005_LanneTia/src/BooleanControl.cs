/*
 * Shows one setting as a checkbox and keeps the inherited string actValue in step with it as
 * "true" or "false". Load fills the label, the button visibility and the first tick from inherited
 * fields. After that, only the checkbox event writes actValue, apart from reset, which first
 * writes the default and may then be normalised by that event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace LanneTia
{
	public class BooleanControl : LanneTia.ValueControl
	{
		private System.Windows.Forms.CheckBox CBValue;
		private System.Windows.Forms.Button BTInfo;
		private System.Windows.Forms.Button BTReset;
		private System.ComponentModel.Container components = null;

		public BooleanControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public BooleanControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries) : base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.CBValue = new System.Windows.Forms.CheckBox();
			this.BTInfo = new System.Windows.Forms.Button();
			this.BTReset = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// CBValue
			// 
			this.CBValue.Location = new System.Drawing.Point(0, 4);
			this.CBValue.Name = "CBValue";
			this.CBValue.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.CBValue.Size = new System.Drawing.Size(248, 24);
			this.CBValue.TabIndex = 0;
			this.CBValue.Text = "checkBox1";
			this.CBValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.CBValue.CheckedChanged += new System.EventHandler(this.CBValue_CheckedChanged);
			// 
			// BTInfo
			// 
			this.BTInfo.BackColor = System.Drawing.Color.Silver;
			this.BTInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTInfo.Location = new System.Drawing.Point(480, 4);
			this.BTInfo.Name = "BTInfo";
			this.BTInfo.Size = new System.Drawing.Size(40, 23);
			this.BTInfo.TabIndex = 9;
			this.BTInfo.UseVisualStyleBackColor = true;
			this.BTInfo.Click += new System.EventHandler(this.BTInfo_Click);
			// 
			// BTReset
			// 
			this.BTReset.BackColor = System.Drawing.Color.Silver;
			this.BTReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTReset.Location = new System.Drawing.Point(432, 4);
			this.BTReset.Name = "BTReset";
			this.BTReset.Size = new System.Drawing.Size(40, 23);
			this.BTReset.TabIndex = 10;
			this.BTReset.UseVisualStyleBackColor = true;
			this.BTReset.Click += new System.EventHandler(this.BTReset_Click);
			// 
			// BooleanControl
			// 
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.CBValue);
			this.Name = "BooleanControl";
			this.Size = new System.Drawing.Size(528, 32);
			this.Load += new System.EventHandler(this.BooleanControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description, "Description");
		}		

		private void BooleanControl_Load(object sender, System.EventArgs e)
		{
			CBValue.Text = text;

			BTInfo.Visible = (description == "") ? false : true;
			BTReset.Visible = (noDefaultValue) ? false : true;

			//set actual-value  
			bool val = (actValue.ToLower() == "true") ? true : false;
			CBValue.Checked =  val;


			BTInfo.Image     = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image    = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));

			loaded = true;
		}

		private void CBValue_CheckedChanged(object sender, System.EventArgs e)
		{
			if (CBValue.Checked)
				actValue = "true";
			else actValue = "false";
		}

		private void BTReset_Click(object sender, System.EventArgs e)
		{
			// Checked raises CheckedChanged only when it really changes, so actValue stays the raw
			// default unless the tick flips. For example, default "False" with the box ticked ends
			// as "false".
			actValue = defaultValue;
			CBValue.Checked = ((defaultValue.ToLower() == "true")?true:false);
		}
	}
}
