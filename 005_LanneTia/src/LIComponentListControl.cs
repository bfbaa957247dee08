/*
 * Edits an ini value holding a comma-separated set of component names as check marks in a list of
 * all LIComponents. Load sets the icons, label and button visibility, then builds the list and
 * checks each name found in actValue, reporting names it cannot match. After a mouse-up in the
 * list or when focus leaves it, actValue is rebuilt from the checked items in list order. Reset
 * copies defaultValue into actValue and rebuilds the checks from it.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LanneTia
{
	public class LIComponentListControl : ValueControl
	{
		private System.Windows.Forms.Label LBText;
		private System.Windows.Forms.CheckedListBox LBComponents;
		private System.Windows.Forms.Button BTReset;
		private System.Windows.Forms.Button BTInfo;
		private System.ComponentModel.Container components = null;

		public LIComponentListControl()
		{
			InitializeComponent();
		}

		public LIComponentListControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries)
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
			this.LBText = new System.Windows.Forms.Label();
			this.LBComponents = new System.Windows.Forms.CheckedListBox();
			this.BTReset = new System.Windows.Forms.Button();
			this.BTInfo = new System.Windows.Forms.Button();
			this.SuspendLayout();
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
			// LBComponents
			// 
			this.LBComponents.CheckOnClick = true;
			this.LBComponents.Location = new System.Drawing.Point(232, 8);
			this.LBComponents.Name = "LBComponents";
			this.LBComponents.Size = new System.Drawing.Size(192, 94);
			this.LBComponents.TabIndex = 4;
			this.LBComponents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LBComponents_MouseUp);
			this.LBComponents.Leave += new System.EventHandler(this.LBComponents_Leave);
			// 
			// BTReset
			// 
			this.BTReset.BackColor = System.Drawing.Color.Silver;
			this.BTReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTReset.Location = new System.Drawing.Point(432, 8);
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
			this.BTInfo.Location = new System.Drawing.Point(480, 8);
			this.BTInfo.Name = "BTInfo";
			this.BTInfo.Size = new System.Drawing.Size(40, 23);
			this.BTInfo.TabIndex = 11;
			this.BTInfo.UseVisualStyleBackColor = true;
			this.BTInfo.Click += new System.EventHandler(this.BTInfo_Click);
			// 
			// LIComponentListControl
			// 
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.LBComponents);
			this.Controls.Add(this.LBText);
			this.Name = "LIComponentListControl";
			this.Size = new System.Drawing.Size(528, 112);
			this.Load += new System.EventHandler(this.LIComponentListControl_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description, "Description");
		}

		private void LIComponentListControl_Load(object sender, System.EventArgs e)
		{
			Assembly LICassembly = Assembly.GetExecutingAssembly();
			BTInfo.Image = new Bitmap(LICassembly.GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image = new Bitmap(LICassembly.GetManifestResourceStream("LanneTia.Resources.undo.png"));
			LBText.Text = this.text;
			BTInfo.Visible = (this.description != "");
			BTReset.Visible = !noDefaultValue;

			loadCheckedComponents();
			loaded = true;
		}

		private void loadCheckedComponents()
		{
			// Clearing first lets reset rebuild the list without adding every name a second time.
			LBComponents.Items.Clear();
			foreach (LIComponent comp in LIComponents)
				LBComponents.Items.Add(comp.name);
			if (actValue == "")
				return;
			// Split on "" would yield one empty name that would be reported as missing, hence the
			// early return above.
			string[] comps = actValue.Split(',');
			for (int i = 0; i < comps.Length; i++)
			{
				// Trimming lets "A, B" match items "A" and "B".
				string comp = comps[i].Trim();
				for (int j = 0; j < LBComponents.Items.Count; j++)
				{
					if (LBComponents.Items[j].ToString() == comp)
					{
						LBComponents.SetItemChecked(j, true);
						break;
					}
					else if (j == LBComponents.Items.Count - 1)
						MessageBox.Show("File: '" + actIniFile.GetName() + "', line: " + lineNr + ", section: '" + sectionName + "', value: '" + iniValueName + 
							"', component: '" + comp + "' not found", "error");
				}
			}
		}

		/// <summary>
		/// Reads the check state after the click has toggled it (CheckOnClick). For example, with A
		/// and C checked the loop builds "A,C," and the trailing comma is cut to "A,C"; with
		/// nothing checked the value is "".
		/// </summary>
		private void LBComponents_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			string newValue = "";
			foreach (int index in LBComponents.CheckedIndices)
				newValue += LBComponents.Items[index].ToString() + ",";
			if (newValue.Length > 0)
				newValue = newValue.Substring(0, newValue.Length - 1);
			actValue = newValue;
		}

		/// <summary>
		/// Repeats the same rebuild, so changes that did not end in a mouse-up, such as toggling
		/// with the keyboard, still reach actValue.
		/// </summary>
		private void LBComponents_Leave(object sender, System.EventArgs e)
		{
			string newValue = "";
			foreach (int index in LBComponents.CheckedIndices)
				newValue += LBComponents.Items[index].ToString() + ",";
			if (newValue.Length > 0)
				newValue = newValue.Substring(0, newValue.Length - 1);
			actValue = newValue;
		}

		private void BTReset_Click(object sender, System.EventArgs e)
		{
			// The default uses the same comma-separated format and is checked through the same
			// rebuild, including its not-found messages.
			actValue = defaultValue;
			loadCheckedComponents();
		}
	}
}
