/*
 * Edits one configuration value as free text, optionally constrained by a regular expression read
 * from the node's RegEx child. Text typed into the box or returned by the keyboard dialog passes
 * through commitValue, which stores it in the INI entry via the inherited actValue setter only if
 * it matches. The reset button writes the default directly, without the check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Text.RegularExpressions;
using System.Reflection;

namespace LanneTia {
	/// <summary>
	/// Zusammenfassung für StringControl.
	/// </summary>
	public class StringControl : ValueControl {
		private Label LBText;
		private TextBox TBValue;
		private Button BTReset;
		private Button BTInfo;
		/// <summary>
		/// Pattern read on load; an empty string disables the check.
		/// </summary>
		private string regEx;
		private Button BTKeyboard;
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StringControl() {
			// Der Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}
		public StringControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries):base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries) {
			InitializeComponent();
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
            this.BTReset = new System.Windows.Forms.Button();
            this.BTInfo = new System.Windows.Forms.Button();
            this.BTKeyboard = new System.Windows.Forms.Button();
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
            // TBValue
            // 
            this.TBValue.Location = new System.Drawing.Point(232, 6);
            this.TBValue.Name = "TBValue";
            this.TBValue.Size = new System.Drawing.Size(128, 20);
            this.TBValue.TabIndex = 3;
            this.TBValue.Text = "TBValue";
            this.TBValue.Leave += new System.EventHandler(this.TBValue_Leave);
            // 
            // BTReset
            // 
            this.BTReset.BackColor = System.Drawing.Color.Silver;
            this.BTReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.BTInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTInfo.Location = new System.Drawing.Point(480, 5);
            this.BTInfo.Name = "BTInfo";
            this.BTInfo.Size = new System.Drawing.Size(40, 23);
            this.BTInfo.TabIndex = 11;
            this.BTInfo.UseVisualStyleBackColor = true;
            this.BTInfo.Click += new System.EventHandler(this.BTInfo_Click);
            // 
            // BTKeyboard
            // 
            this.BTKeyboard.BackColor = System.Drawing.Color.Silver;
            this.BTKeyboard.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTKeyboard.Location = new System.Drawing.Point(368, 5);
            this.BTKeyboard.Name = "BTKeyboard";
            this.BTKeyboard.Size = new System.Drawing.Size(40, 23);
            this.BTKeyboard.TabIndex = 14;
            this.BTKeyboard.UseVisualStyleBackColor = true;
            this.BTKeyboard.Click += new System.EventHandler(this.BTKeyboard_Click);
            // 
            // StringControl
            // 
            this.Controls.Add(this.BTKeyboard);
            this.Controls.Add(this.BTReset);
            this.Controls.Add(this.BTInfo);
            this.Controls.Add(this.TBValue);
            this.Controls.Add(this.LBText);
            this.Name = "StringControl";
            this.Size = new System.Drawing.Size(528, 32);
            this.Load += new System.EventHandler(this.StringControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e) {
			MessageBox.Show(description, "Description");
		}

		private void StringControl_Load(object sender, System.EventArgs e) {
			this.BTInfo.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			this.BTReset.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));
			this.BTKeyboard.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.wizard.png"));

			LBText.Text = text;
			BTInfo.Visible = description != "";
			BTReset.Visible = !noDefaultValue;
			
			XmlNode typeNode = myNode.SelectSingleNode("Type");
			
			TBValue.Text = actValue;
			XmlNode regExNode = myNode.SelectSingleNode("RegEx");
			if (regExNode != null) {
				regEx = regExNode.InnerText;
			} else {
				regEx = "";
			}
			loaded = true;
		}

		private void TBValue_Leave(object sender, System.EventArgs e) {
			commitValue();
		}

		private void commitValue() {
			// On rejection actValue keeps its previous value while the text box still shows the
			// rejected text, so the INI entry and the display can differ until the next valid
			// commit.
			if ( regEx != "" && !checkRegEx(TBValue.Text)) {
				MessageBox.Show("Value did not match to the following regular expression:" + regEx, "error");
			} else {
				actValue = TBValue.Text;
			}
		}
		
		/// <summary>
		/// Regex.Match searches anywhere in the input, so a pattern such as [0-9]+ accepts "ab1";
		/// only anchoring with ^ and $ forces a whole-string match. A pattern that fails to parse
		/// makes every input fail.
		/// </summary>
		private bool checkRegEx(string inputTxt) {
			Match matches;
			try {
				matches = Regex.Match(inputTxt, regEx);
			} catch {
				//undefined regex
				return false;
			}
			if (!matches.Success) 
				return false;
			return true;
		}


		private void BTReset_Click(object sender, System.EventArgs e) {
			actValue = defaultValue;
			TBValue.Text = defaultValue;
		}

		private void BTKeyboard_Click(object sender, System.EventArgs e) {
			// The dialog starts from the committed value, not from any uncommitted text in the
			// box.
			KeyboardForm formKeyboard = new KeyboardForm(text, actValue, defaultValue, false, true, false, MainF);
			if (formKeyboard.ShowDialog() == DialogResult.OK) {
				// The returned text goes through the same regex check as typed text.
				TBValue.Text = formKeyboard.getValue();
				commitValue();
			}
		}


	}
}
