/*
 * Base for the editor controls that each bind one XML-described setting to an entry in an INI
 * file. The constructor reads Text, IniName and the optional Description and DefaultValue from the
 * node, then loads the current value without marking anything changed. Subclasses display that
 * value and write edits back through the actValue property. Each assignment is persisted, and once
 * loaded is set, it also flags the file as changed and enables the main form's save button.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace LanneTia {
	/// <summary>
	/// Summary description for ValueControl.
	/// </summary>
	public class ValueControl : System.Windows.Forms.UserControl {
		protected string text;
		protected string description;
		protected ArrayList LIComponents;
		protected XmlNode myNode;
		protected IniFile actIniFile;
		protected string iniValueName;
		protected string sectionName;
		protected string defaultValue;
		protected bool noDefaultValue;
		protected bool createIni;
		private string m_actValue;
		protected int lineNr;
		protected bool loaded;
		protected MainForm MainF;
		protected string actValue {
			get { return m_actValue; }
			set {
				// Every assignment, even of an unchanged value, is written to the INI file before
				// the field updates.
				actIniFile.setValue(this.iniValueName, this.sectionName, value, createIni);		
				m_actValue = value;
				if (loaded) {
					actIniFile.changed = true;
					MainF.EnableSaveButton(true);
				}
			}
		}

		public ValueControl() {
		}

		public ValueControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries) {
			myNode = node;
			this.MainF = MainF;
			this.createIni = createIni;
			// Text and IniName must be present; a missing node makes the InnerText access throw
			// NullReferenceException.
			text = myNode.SelectSingleNode("Text").InnerText;
            XmlNode descriptionNode = myNode.SelectSingleNode("Description");
            if (descriptionNode != null) {
                description = descriptionNode.InnerText;
            } else {
                description = "";
            }
			this.actIniFile = actIniFile;
			this.sectionName = sectionName;
			iniValueName = myNode.SelectSingleNode("IniName").InnerText;
            XmlNode defaultValueNode = myNode.SelectSingleNode("DefaultValue");
            if (defaultValueNode != null) {
                this.defaultValue = defaultValueNode.InnerText;
                noDefaultValue = false;
            } else {
                this.defaultValue = "";
                noDefaultValue = true;
            }
			
			// Assigned to the field, bypassing the setter, so loading never counts as an edit;
			// createIni and hideMissingIniEntries go straight to getValue.
			m_actValue = this.actIniFile.getValue(this.iniValueName, this.sectionName, defaultValue, out lineNr, createIni, hideMissingIniEntries);
			MainF.EnableSaveButton(actIniFile.changed);
		}

		public void SetLIComponents(ArrayList LIComponents) {
			this.LIComponents = LIComponents;
		}


		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint (e);
			// Draws a one-pixel light-gray separator along the bottom row of the control.
			e.Graphics.DrawLine(new Pen(Color.LightGray, 1), 0, this.Height-1, this.Width, this.Height-1);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Name = "ValueControl";
		}
		#endregion
	}
}
