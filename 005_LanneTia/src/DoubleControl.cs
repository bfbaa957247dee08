/*
 * Edits one numeric setting in a text box and stores it in the inherited actValue as en-US text.
 * Load reads optional integer bounds from the node's Type child and shows the current value.
 * commitValue then parses, range-checks and rewrites the text whenever focus leaves the box or the
 * keyboard dialog returns OK. Unparsable or out-of-range input is replaced by defaultValue.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Globalization;

namespace LanneTia
{
	public class DoubleControl : LanneTia.ValueControl
	{
		private System.Windows.Forms.Label LBText;
		private System.Windows.Forms.TextBox TBValue;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// A bound only counts when its matching flag is set, which happens only if the Type
		/// element carries that attribute.
		/// </summary>
		private int min;
		private int max;
		private bool minActive = false;
		private System.Windows.Forms.Button BTReset;
		private System.Windows.Forms.Button BTInfo;
		private System.Windows.Forms.Button BTKeyboard;
		private bool maxActive = false;

		public DoubleControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public DoubleControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries) : base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries)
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
			this.TBValue.Size = new System.Drawing.Size(80, 20);
			this.TBValue.TabIndex = 3;
			this.TBValue.Text = "TBValue";
			this.TBValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TBValue.Leave += new System.EventHandler(this.TBValue_Leave);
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
			// BTKeyboard
			// 
			this.BTKeyboard.BackColor = System.Drawing.Color.Silver;
			this.BTKeyboard.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTKeyboard.Location = new System.Drawing.Point(368, 5);
			this.BTKeyboard.Name = "BTKeyboard";
			this.BTKeyboard.Size = new System.Drawing.Size(40, 23);
			this.BTKeyboard.TabIndex = 13;
			this.BTKeyboard.UseVisualStyleBackColor = true;
			this.BTKeyboard.Click += new System.EventHandler(this.BTKeyboard_Click);
			// 
			// DoubleControl
			// 
			this.Controls.Add(this.BTKeyboard);
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.TBValue);
			this.Controls.Add(this.LBText);
			this.Name = "DoubleControl";
			this.Size = new System.Drawing.Size(528, 32);
			this.Load += new System.EventHandler(this.DoubleControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description, "Description");
		}
		private void DoubleControl_Load(object sender, System.EventArgs e)
		{
			BTInfo.Image       = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image      = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));
			BTKeyboard.Image   = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.wizard.png"));

			LBText.Text = text;

			BTInfo.Visible = (description == "")  ? false : true;
			BTReset.Visible = (noDefaultValue)    ? false : true;

			XmlNode typeInfo;
			typeInfo = myNode.SelectSingleNode("Type");


			XmlAttribute minAttr = typeInfo.Attributes["min"];
			if (minAttr != null)
			{
				// Read with int.Parse, so the attribute must be whole-number text and a bound can
				// never hold a fraction.
				min = int.Parse(minAttr.Value);
				minActive = true;
			}
			XmlAttribute maxAttr = typeInfo.Attributes["max"];
			if (maxAttr != null)
			{
				max = int.Parse(maxAttr.Value);
				maxActive = true;
			}
			//set actual-value  
			TBValue.Text = actValue;

			loaded = true;
		}

		private void TBValue_Leave(object sender, System.EventArgs e)
		{
			commitValue();
		}
		private void commitValue()
		{
			CultureInfo ci = new CultureInfo("en-US");
			double doubleValue = 0;

			try
			{
				// Commas become dots before an en-US parse, so "3,5" gives 3.5. Because thousands
				// separators are also allowed, "1,000" turns into "1.000" and gives 1.
				doubleValue = double.Parse(TBValue.Text.Replace(",", "."), ci);                
			}
			catch
			{
				MessageBox.Show("Invalid value", "error");
				TBValue.Text = defaultValue;
				doubleValue = double.Parse(TBValue.Text.Replace(",", "."), new CultureInfo("en-US"));
			}           
                
			// With min 0 and max 10, entering 12 shows "between 0 and 10" and falls back to the
			// default, which is not range-checked itself.
			if (((doubleValue < min) && minActive) || ((doubleValue > max) && maxActive))
			{
				if ((minActive == true) && (maxActive == false))
					MessageBox.Show("Value has to be >=" + min.ToString(), "error");
				else if ((maxActive == true) && (minActive == false))
					MessageBox.Show("Value has to be <=" + max.ToString(), "error");
				else if ((maxActive == true) && (minActive == true))
					MessageBox.Show("Value has to between " + min.ToString() + " and " + max.ToString(), "error");
                    

				TBValue.Text = defaultValue;
				doubleValue = double.Parse(TBValue.Text.Replace(",", "."), ci);
			}
			// Writing the formatted number back normalises the text, so "3,50" becomes "3.5".
			actValue = doubleValue.ToString(ci);
			TBValue.Text = actValue;
		}

		private void BTReset_Click(object sender, System.EventArgs e)
		{
			// Bypasses commitValue, so the default goes in without parsing or bounds checking.
			actValue = defaultValue;
			TBValue.Text = defaultValue;
		}

		private void BTKeyboard_Click(object sender, System.EventArgs e)
		{
			KeyboardForm kf = new KeyboardForm(text, actValue, defaultValue, true, true, true, MainF);
			if (kf.ShowDialog() == DialogResult.OK)
			{
				actValue = kf.getValue();
				TBValue.Text = actValue;
				// Puts the dialog's result through the same parse and range check as typed input.
				commitValue();
			}
		}


	}
}
