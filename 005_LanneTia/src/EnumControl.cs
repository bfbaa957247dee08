/*
 * Offers one setting as a fixed drop-down list whose entries come from the node's
 * Type/Values/Value elements, and mirrors the chosen entry into the inherited actValue. Load fills
 * the list, then selects the entry equal to actValue. Later selection changes and the reset button
 * write actValue again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace LanneTia
{
	public class EnumControl : LanneTia.ValueControl
	{
		private System.Windows.Forms.Label LBText;
		private System.Windows.Forms.ComboBox CBComponent;
		private System.Windows.Forms.Button BTReset;
		private System.Windows.Forms.Button BTInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EnumControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public EnumControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries) : base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries)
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
			this.CBComponent = new System.Windows.Forms.ComboBox();
			this.LBText = new System.Windows.Forms.Label();
			this.BTReset = new System.Windows.Forms.Button();
			this.BTInfo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// CBComponent
			// 
			this.CBComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBComponent.Location = new System.Drawing.Point(232, 4);
			this.CBComponent.Name = "CBComponent";
			this.CBComponent.Size = new System.Drawing.Size(192, 21);
			this.CBComponent.TabIndex = 3;
			this.CBComponent.SelectedIndexChanged += new System.EventHandler(this.CBComponent_SelectedIndexChanged);
			// 
			// LBText
			// 
			this.LBText.Location = new System.Drawing.Point(0, 4);
			this.LBText.Name = "LBText";
			this.LBText.Size = new System.Drawing.Size(224, 24);
			this.LBText.TabIndex = 2;
			this.LBText.Text = "LBText";
			this.LBText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BTReset
			// 
			this.BTReset.BackColor = System.Drawing.Color.Silver;
			this.BTReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTReset.Location = new System.Drawing.Point(432, 5);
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
			this.BTInfo.Location = new System.Drawing.Point(480, 5);
			this.BTInfo.Name = "BTInfo";
			this.BTInfo.Size = new System.Drawing.Size(40, 23);
			this.BTInfo.TabIndex = 11;
			this.BTInfo.UseVisualStyleBackColor = true;
			this.BTInfo.Click += new System.EventHandler(this.BTInfo_Click);
			// 
			// EnumControl
			// 
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.LBText);
			this.Controls.Add(this.CBComponent);
			this.Name = "EnumControl";
			this.Size = new System.Drawing.Size(528, 32);
			this.Load += new System.EventHandler(this.EnumControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description, "Description");
		}



		private void EnumControl_Load(object sender, System.EventArgs e)
		{
			BTInfo.Image       = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image       = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));

			LBText.Text = text;

			BTInfo.Visible = (description == "")  ? false : true;
			BTReset.Visible = (noDefaultValue)    ? false : true;

			// set values
			foreach (XmlNode valNode in myNode.SelectNodes("Type/Values/Value"))
			{
				// Entries keep document order and are added as they are, so a repeated value
				// appears twice.
				CBComponent.Items.Add(valNode.InnerText); 
			}
			
			//set actual-value            
			CBComponent.SelectedItem = actValue;
			loaded = true;
		}

		private void CBComponent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			actValue = CBComponent.SelectedItem.ToString();

		}

		private void BTReset_Click(object sender, System.EventArgs e)
		{
			actValue = defaultValue;
			// Changing the selection fires SelectedIndexChanged, which copies the same text back
			// into actValue, so both assignments agree.
			CBComponent.SelectedItem = defaultValue;
		}
	}
}
