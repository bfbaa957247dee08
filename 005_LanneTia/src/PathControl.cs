/*
 * Edits one configuration value as a folder path, backed by an INI entry described by an XML node.
 * The base class reads the entry on construction, and the load handler then fills the label and
 * text box. Edits reach the INI file through the inherited actValue setter when the box loses
 * focus, when a folder is picked, or when the reset button restores the default.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace LanneTia {
	/// <summary>
	/// Zusammenfassung für PathControl.
	/// </summary>
	public class PathControl : ValueControl {
		private Label LBText;
		private TextBox TBValue;
		private Button BTPath;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Button BTReset;
		private System.Windows.Forms.Button BTInfo;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PathControl() {
			// Der Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}
		public PathControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries):base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries) {
			InitializeComponent();

			// The info and reset buttons sit on a second row at y=40, so with neither a
			// description nor a default, shrinking from 72 to 32 pixels drops that empty row.
			if (description == "" && defaultValue == "") {
				Height = 32;
			}
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.LBText = new System.Windows.Forms.Label();
			this.TBValue = new System.Windows.Forms.TextBox();
			this.BTPath = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.BTReset = new System.Windows.Forms.Button();
			this.BTInfo = new System.Windows.Forms.Button();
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
			this.BTReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
			this.BTInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BTInfo.Location = new System.Drawing.Point(480, 40);
			this.BTInfo.Name = "BTInfo";
			this.BTInfo.Size = new System.Drawing.Size(40, 23);
			this.BTInfo.TabIndex = 11;
			this.BTInfo.UseVisualStyleBackColor = true;
			this.BTInfo.Click += new System.EventHandler(this.BTInfo_Click);
			// 
			// PathControl
			// 
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.BTPath);
			this.Controls.Add(this.TBValue);
			this.Controls.Add(this.LBText);
			this.Name = "PathControl";
			this.Size = new System.Drawing.Size(528, 72);
			this.Load += new System.EventHandler(this.PathControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e) {
			MessageBox.Show(description, "Description");
		}

		private void PathControl_Load(object sender, System.EventArgs e) {
			this.BTInfo.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			this.BTReset.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));
		
			LBText.Text = text;
			BTInfo.Visible = description != "";
			BTReset.Visible = !noDefaultValue;
			
			XmlNode typeNode = myNode.SelectSingleNode("Type");
			
			TBValue.Text = actValue;
			// Only from here on does assigning actValue mark the INI file changed and enable the
			// save button; anything set earlier counts as the stored state.
			loaded = true;
			
		}

		/// <summary>
		/// Typed text is committed only when focus leaves the box, with no validation of the path.
		/// </summary>
		private void TBValue_Leave(object sender, System.EventArgs e) {
			actValue = TBValue.Text;
		}

		private void BTReset_Click(object sender, System.EventArgs e) {
			actValue = defaultValue;
			TBValue.Text = defaultValue;
		}

		private void BTPath_Click(object sender, System.EventArgs e) {
			if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK) {
				TBValue.Text = folderBrowserDialog1.SelectedPath;
				actValue = TBValue.Text;
			}
		}
		
		
		
	}
}
