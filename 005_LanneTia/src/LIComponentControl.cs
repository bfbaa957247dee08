/*
 * Shows one ini value as a drop-down of the names in the inherited LIComponents list, with
 * "<nothing>" standing for an empty value. On Load it sets the icons and label, shows the info
 * button only when there is a description and the reset button only when there is a default, then
 * fills and selects the list before setting loaded. Each selection change writes back to actValue,
 * mapping "<nothing>" to "". Reset puts defaultValue back and reselects it. The list, selection
 * and reset methods are virtual, so subclasses can change how choices are built.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LanneTia
{
	public class LIComponentControl : ValueControl
	{
		protected Label LBText;
		protected ComboBox CBComponent;
		protected Button BTReset;
		protected Button BTInfo;
		private System.ComponentModel.Container components = null;

		public LIComponentControl()
		{
			InitializeComponent();
		}

		public LIComponentControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries)
			: base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries)
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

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
			// LIComponentControl
			// 
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.LBText);
			this.Controls.Add(this.CBComponent);
			this.Name = "LIComponentControl";
			this.Size = new System.Drawing.Size(528, 32);
			this.Load += new System.EventHandler(this.LIComponentControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description, "Description");
		}

		private void LIComponentControl_Load(object sender, System.EventArgs e)
		{
			Assembly LICassembly = Assembly.GetExecutingAssembly();
			BTInfo.Image = new Bitmap(LICassembly.GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image = new Bitmap(LICassembly.GetManifestResourceStream("LanneTia.Resources.undo.png"));
			LBText.Text = this.text;
			BTInfo.Visible = (this.description != "");
			BTReset.Visible = !noDefaultValue;

			// Filling and selecting here already fire SelectedIndexChanged, so actValue is
			// rewritten from the selection before loaded is set.
			addComponentsToList();
			loaded = true;
		}

		protected virtual void addComponentsToList()
		{
			CBComponent.Items.Add("<nothing>");
			foreach (LIComponent comp in LIComponents)
				CBComponent.Items.Add(comp.name);
			if (actValue == "")
				CBComponent.SelectedItem = "<nothing>";
			else
				CBComponent.SelectedItem = actValue;
			// Assigning a name that is not among the items leaves SelectedItem null. For example,
			// actValue "Foo" with items "<nothing>", "A", "B" ends up here.
			if (CBComponent.SelectedItem == null)	// wenn der Wert nicht in der Liste der LIComponents ist
			{
				// When the ini is being created the missing value is expected, so the message is
				// skipped.
				if (!createIni)
					MessageBox.Show("File: '" + actIniFile.GetName() + "', line: " + lineNr + ", section: '" + sectionName + "', value: '" + iniValueName + 
						"', component: '" + actValue + "' not found.\r\nValue set to default.", "error");
				if (defaultValue != "")
				{
					CBComponent.SelectedItem = defaultValue;
					// The shown value now differs from the stored one, so saving is enabled.
					MainF.EnableSaveButton(true);
				}
				else
					CBComponent.SelectedItem = "<nothing>";
			}
		}

		protected virtual void CBComponent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string s = CBComponent.SelectedItem.ToString();
			if (s != "<nothing>")
				actValue = s;
			else
				actValue = "";
		}

		protected virtual void BTReset_Click(object sender, System.EventArgs e)
		{
			// actValue is set first, but the selection below fires SelectedIndexChanged, which
			// derives the same value again from the selected item.
			actValue = defaultValue;
			if (actValue == "")
				CBComponent.SelectedItem = "<nothing>";
			else
				CBComponent.SelectedItem = defaultValue;
		}
	}
}
