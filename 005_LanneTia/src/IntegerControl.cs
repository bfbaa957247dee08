/*
 * Edits one integer setting in a row with a label, a text box and keyboard, reset and info
 * buttons. On load it reads optional min and max attributes from the node's Type child and shows
 * actValue in the box. Leaving the box, or confirming the keyboard dialog, runs commitValue. It
 * parses the text, falls back to defaultValue when parsing or the range check fails, and stores
 * the result in actValue.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace LanneTia
{
	public class IntegerControl : LanneTia.ValueControl
	{
		private System.Windows.Forms.Label LBText;
		private System.Windows.Forms.TextBox TBValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// A bound counts only while its Active flag is true, and both flags stay false when the
		/// attribute is absent.
		/// </summary>
		private int min;
		private int max;
		private bool minActive;
		private System.Windows.Forms.Button BTReset;
		private System.Windows.Forms.Button BTInfo;
		private System.Windows.Forms.Button BTKeyboard;
		private bool maxActive;

		public IntegerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public IntegerControl(XmlNode node, IniFile actIniFile, string sectionName, MainForm MainF, bool createIni, bool hideMissingIniEntries) : base(node, actIniFile, sectionName, MainF, createIni, hideMissingIniEntries)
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
				if(components != null)
				{
					components.Dispose();
				}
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
			this.BTKeyboard.TabIndex = 14;
			this.BTKeyboard.UseVisualStyleBackColor = true;
			this.BTKeyboard.Click += new System.EventHandler(this.BTKeyboard_Click);
			// 
			// IntegerControl
			// 
			this.Controls.Add(this.BTKeyboard);
			this.Controls.Add(this.BTReset);
			this.Controls.Add(this.BTInfo);
			this.Controls.Add(this.TBValue);
			this.Controls.Add(this.LBText);
			this.Name = "IntegerControl";
			this.Size = new System.Drawing.Size(528, 32);
			this.Load += new System.EventHandler(this.IntegerControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void BTInfo_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(description,"Description");
		}


		#region IValueControl Members

		private void IntegerControl_Load(object sender, System.EventArgs e)
		{
			BTInfo.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.help.png"));
			BTReset.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.undo.png"));
			BTKeyboard.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.wizard.png"));
			
			LBText.Text = text;
			BTInfo.Visible= (description!="");
			BTReset.Visible = ( noDefaultValue == false );
			// Each attribute is read with int.Parse, so a non-numeric min or max throws during
			// load.
			XmlNode typeNode = myNode.SelectSingleNode("Type");
			XmlAttribute atrMin= typeNode.Attributes["min"];
			if (atrMin != null)
			{
				this.min = int.Parse(atrMin.Value);
				minActive = true;
			}

			XmlAttribute atrMax= typeNode.Attributes["max"];
			if (atrMax != null)
			{
				this.max = int.Parse(atrMax.Value);
				maxActive = true;
			}
			// The shown value is not checked until the box loses focus.
			TBValue.Text  = actValue;
			loaded = true;
		}
		#endregion

		private void TBValue_Leave(object sender, System.EventArgs e)
		{
			commitValue();
		}

		/// <summary>
		/// Example with min 1 and max 10: "12" parses, checkValue rejects it, and the box is reset
		/// to defaultValue. That default is parsed again but never passed to checkValue.
		/// </summary>
		private void commitValue()
		{
			int newVal=0;
			try
			{
				newVal = int.Parse(TBValue.Text);
			}
			catch
			{
				MessageBox.Show("Invalid value","error");
				TBValue.Text = defaultValue;
				newVal = int.Parse(TBValue.Text);
			}
			if (!checkValue(newVal))
			{
				TBValue.Text = defaultValue;
				newVal = int.Parse(TBValue.Text);
			}
			actValue = newVal.ToString();
		}

		private bool checkValue(int iValue)
		{
			// Example with only min 0 active: -3 fails and shows ">=0", while any large value
			// passes.
			if ((iValue < min && minActive) || (iValue > max && maxActive ))
			{
				if (minActive && !maxActive)
				{
					MessageBox.Show("Value has to be >=" + min,"error");
				}
				else if (maxActive && !minActive)
				{
					MessageBox.Show("Value has to be <=" + max,"error");
				}
				else if (maxActive && minActive)
				{
					MessageBox.Show("Value has to between " + min + " and " + max,"error");
				}
				return false;
			}
			return true;
		}

		private void BTReset_Click(object sender, System.EventArgs e)
		{
			// The default goes straight into actValue, with no parse or range check.
			actValue = defaultValue;
			TBValue.Text = defaultValue;
		}

		private void BTKeyboard_Click(object sender, System.EventArgs e)
		{
			KeyboardForm frm = new KeyboardForm(this.text,this.actValue,this.defaultValue,true,false,true,MainF);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				// Once the dialog result is copied into the box, commitValue checks it again, so
				// an out-of-range result becomes defaultValue.
				actValue = frm.getValue();
				TBValue.Text = this.actValue;
				commitValue();
			}
		}
	}
}
