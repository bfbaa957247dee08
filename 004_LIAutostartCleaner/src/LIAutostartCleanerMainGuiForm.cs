/*
 * Manages Windows autostart entries in the current user's Run registry key and an Autostart
 * setting in an external ini file. Registry values whose names begin with the marker are counted
 * and deleted by cleanAutostart. The ini file under liInstallationPath is read to set the radio
 * buttons and the UI language, and it is rewritten through a temp file whenever a radio button
 * becomes checked. The one-argument constructor builds an interactive form. The two-argument
 * constructor writes the setting, cleans the registry and exits the process before any form is
 * shown, and hideGUI suppresses message boxes and label changes in that mode.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Microsoft.Win32;

namespace LIAutostartCleaner {
	public class LIAutostartCleanerMainGuiForm : System.Windows.Forms.Form {
		/// <summary>
		/// SUB_KEY is opened relative to Registry.CurrentUser, while KEY_NAME joins both into the
		/// full path form that the static Registry.GetValue expects.
		/// </summary>
		const string ROOT_KEY 		= "HKEY_CURRENT_USER";
		const string SUB_KEY		= @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
		const string KEY_NAME	 	= ROOT_KEY + @"\" + SUB_KEY;
		
		/// <summary>
		/// Only the two-argument constructor sets this to true; while it is true, cleanAutostart
		/// shows no error boxes and setLanguageText leaves the labels unchanged.
		/// </summary>
		private bool hideGUI;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label currentInstancesLabel;
		private System.Windows.Forms.Button cleanButton;
		private System.Windows.Forms.RadioButton autostartOnButton;
		private System.Windows.Forms.RadioButton autostartOffButton;
		private System.Windows.Forms.Label supportInfoLabel;
		private System.Windows.Forms.Label supportInfoTitleLabel;
		private System.Windows.Forms.Panel contactPanel;
		private System.Windows.Forms.Button folderBrowserButton;
		private System.Windows.Forms.Label liConfigTitlelabel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label installDirLabel;
		private System.Windows.Forms.Label amountOfInstancesLabel;
		private System.Windows.Forms.Panel windowsAutostartPanel;
		private System.Windows.Forms.Label additionalInfoLabel;
		
		// variables for the clean up process
		string jhLiKeyMarker 			= "JHLI"; // all jh autostarts start with this
		// path to the installed LI
		string liInstallationPath 		= @"C:\jalralia\LogistikInterface";
		/// <summary>
		/// Joined to liInstallationPath with a backslash to locate the ini file that is read and
		/// rewritten.
		/// </summary>
		string liConfigFile 		= @"LogistikInterface.ini";
	
		/// <summary>
		/// Interactive constructor: after the controls exist, init reads the ini file and the
		/// registry so the radio buttons, language and counter reflect current state before the
		/// form is shown.
		/// </summary>
		public LIAutostartCleanerMainGuiForm(string title){
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = title;
			
			init();
		}
		
		/// <summary>
		/// Unattended constructor: the ini file is written first, so it changes even if a later
		/// registry step throws. Marked entries are then removed and the process ends, so the
		/// Application.Run call in Main never displays this form.
		/// </summary>
		public LIAutostartCleanerMainGuiForm(string title, bool autostart) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Text = title;
			this.hideGUI = true;
			
			// use parameter to enable / disable autostart
			setAutostartConfigurationValue(autostart);
			
			setAutostartCounter(getLIAutostartsFromRegistry());
			cleanAutostart();
			// Environment.Exit(0) ends the process from inside the constructor, so no window
			// appears and the exit code is 0 even when deletions failed, because those errors are
			// caught.
			exitApplication();
		}
		
		/// <summary>
		/// Sets the radio buttons from the ini file, then counts marked autostarts so the clean
		/// button is enabled only for at least one hit; for example, 0 hits leaves it disabled.
		/// </summary>
		private void init(){
			additionalInfoLabel.Text = "Warning: Unknown LI installation path";
			additionalInfoLabel.Text = "Please select the LI's installation path\ne.g. C:\\Jalralia";
			
			setLiAutostartSelection();
			
			int hits = getLIAutostartsFromRegistry();
			
			// disable clean button if we have no hits
			if(hits < 1){
				cleanButton.Enabled = false;
			}else{
				cleanButton.Enabled = true;
			}
			
			setAutostartCounter(hits);
		}
		
		/// <summary>
		/// If the ini file is missing, the browse button is highlighted and both radio buttons are
		/// cleared; otherwise the path is shown and the button matching the file's Autostart value
		/// is checked.
		/// </summary>
		private void setLiAutostartSelection(){
			
			string configFilePath = liInstallationPath + @"\" + liConfigFile;
			if(!File.Exists(configFilePath)){
				folderBrowserButton.BackColor = SystemColors.Info;
				autostartOnButton.Checked = false;
				autostartOffButton.Checked = false;
				
				return;
			}else{
				folderBrowserButton.BackColor = SystemColors.ControlLight;
				additionalInfoLabel.Text = liInstallationPath;
				additionalInfoLabel.ForeColor = SystemColors.ControlDarkDark;
			}
				
			// Checking a radio button here raises its CheckedChanged handler, which writes the
			// same value back to the ini file through setAutostartConfigurationValue.
			if(getLogistikInterfaceConfigurationValues(configFilePath)){
				autostartOnButton.Checked = true;
				autostartOffButton.Checked = false;
			}else{
				autostartOnButton.Checked = false;
				autostartOffButton.Checked = true;
			}
		}
		
		private void cleanButton_Click(object sender, EventArgs e) {
			cleanAutostart();
		}
		
		/// <summary>
		/// Counts value names under the Run key that begin with jhLiKeyMarker; for example, the
		/// names JHLI_A, JHLI2 and Other give 2.
		/// </summary>
		private int getLIAutostartsFromRegistry(){
			string[] vals = Registry.CurrentUser.OpenSubKey(SUB_KEY).GetValueNames();
			
			int counter = 0;
			
			for(int i=0; i<vals.Length; i++){
				if(vals[i].StartsWith(jhLiKeyMarker)){
					counter++;
				}
			}
			
			return counter;	
		}
		
		private void cleanAutostart(){
			// Names are read through a read-only handle and deleted through a second, writable
			// handle to the same key.
			string[] vals = Registry.CurrentUser.OpenSubKey(SUB_KEY).GetValueNames();
			RegistryKey key = Registry.CurrentUser.OpenSubKey(SUB_KEY,true);
			
			for(int i=0; i<vals.Length; i++){
				if(vals[i].StartsWith(jhLiKeyMarker)){
					String file = Microsoft.Win32.Registry.GetValue(KEY_NAME, vals[i],"").ToString();

					// Each deletion is tried separately, so one failure does not stop the rest;
					// errors are shown only in interactive mode.
					try {
						key.DeleteValue(vals[i]);

					} catch (Exception e) {
						if(!hideGUI)
                        		       {
						MessageBox.Show("ERROR: " + e.Message.ToString());
                        }
					}
				}
			}
				
			// Recounts from the registry so the label shows what remains, for example 0 when every
			// deletion succeeded.
			setAutostartCounter(getLIAutostartsFromRegistry());
		}
		
		private void setAutostartCounter(int counter){
			amountOfInstancesLabel.Text = counter.ToString();
		}
		
		/**
		 * @return true if autostart is enabled in config file. false otherwise
		 */
		private bool getLogistikInterfaceConfigurationValues(string filename){
			// Scans every line: a line containing both Autostart and true anywhere sets the
			// result, and later lines cannot clear it.
			bool autostartEnabled 		= false;
			string languageKey 	= "en";

			StreamReader sr = new StreamReader(new FileStream(filename, FileMode.Open, FileAccess.Read), System.Text.Encoding.Default);
			try{
				String line;
				for (; (line = sr.ReadLine()) != null; )
				{
					if(line.Contains("Autostart") && line.Contains("true")){
						autostartEnabled = true;
					}
					
					// Because | binds tighter than &&, this requires LanguageKey plus either DE or
					// de on the same line; for example, LanguageKey = DE selects German.
					if(line.Contains("LanguageKey") && line.Contains("DE") | line.Contains("de")){
						languageKey = "de";
					}
				}
			}finally{
				sr.Close();
				// Runs in finally, so the language is applied even if reading throws, with en used
				// when no matching line was seen.
				setLanguageText(languageKey);
			}
			
			return autostartEnabled;
		}
		
		/// <summary>
		/// Copies the ini file line by line into a .tmp file beside it, replacing every line that
		/// contains Autostart with Autostart = true or Autostart = false, then copies the temp file
		/// over the original. For example, Autostart=false with enable true becomes Autostart =
		/// true. Other lines pass through unchanged, and a missing ini file only clears both radio
		/// buttons.
		/// </summary>
		private void setAutostartConfigurationValue(bool enable){
			string tmpConfigFile = liInstallationPath + @"\LogistikInterface.tmp";
			string configFile = liInstallationPath + @"\" + liConfigFile;
			if(!File.Exists(configFile)){
				autostartOnButton.Checked = false;
				autostartOffButton.Checked = false;
				
				return;
			}
			
			StreamReader sr = new StreamReader(new FileStream(configFile, FileMode.Open, FileAccess.Read), System.Text.Encoding.Default);
			StreamWriter sw = new StreamWriter(new FileStream(tmpConfigFile, FileMode.Create, FileAccess.Write), System.Text.Encoding.Default);
			try{
				String line;
				for (; (line = sr.ReadLine()) != null; )
				{
					if(line.Contains("Autostart")){
						if(enable){
							sw.WriteLine("Autostart = true");
						}else{
							sw.WriteLine("Autostart = false");
						}
					}else{
						sw.WriteLine(line);
					}
				}
			}finally{
				// The temp file is flushed and closed, and the reader is closed, before the copy
				// below, so the temp content is complete and the ini file is released for
				// overwriting.
				sw.Flush();
				sw.Close();
				sr.Close();
			}
			
			// overwrite config file
			if(File.Exists(tmpConfigFile)){
				File.Copy(tmpConfigFile, configFile, true);
			}
		}
		
		/// <summary>
		/// Returns at once in unattended mode; otherwise "de" selects German captions and any other
		/// value selects English.
		/// </summary>
		private void setLanguageText(string language){
			if(hideGUI){
				return;
			}

			
			if(language.Equals("de")){
				currentInstancesLabel.Text 	= "Windows Autostarts";
				cleanButton.Text			= "Reinigen";
				autostartOnButton.Text 		= "Autostart an";
				autostartOffButton.Text		= "Autostart aus";
				folderBrowserButton.Text = "Durchsuchen";
				installDirLabel.Text = "Installations-\nVerzeichnis";
				liConfigTitlelabel.Text = "Logistik-Interface\nAutostart Konfiguration";
			}else{
				currentInstancesLabel.Text	= "Windows autostarts";
				cleanButton.Text			= "Clean";
				autostartOnButton.Text		= "Autostart on";
				autostartOffButton.Text		= "Autostart off";
				folderBrowserButton.Text = "Browse";
				installDirLabel.Text = "Installation directory";
				liConfigTitlelabel.Text = "Logistics Interface\nautostart configuration";
			}
		}
		
		/// <summary>
		/// Ends the process immediately with code 0 rather than closing the form through the
		/// message loop.
		/// </summary>
		private void exitApplication(){
			Environment.Exit(0);
		}
		
		/// <summary>
		/// Only the newly checked button acts, and the unchecking event of the other button is
		/// ignored, so one click writes the file once.
		/// </summary>
		private void autostartOffButton_CheckedChanged(object sender, EventArgs e) {
			if(autostartOffButton.Checked){
				setAutostartConfigurationValue(false);
			}
		}
		
		private void autostartOnButton_CheckedChanged(object sender, EventArgs e) {
			if(autostartOnButton.Checked){
				setAutostartConfigurationValue(true);
			}
		}
		
		private void folderBrowserButton_Click(object sender, EventArgs e) {
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			folderBrowserDialog.ShowDialog();
			
			// A new dialog starts with an empty SelectedPath, so cancelling without a selection
			// keeps the current path.
			if(folderBrowserDialog.SelectedPath.ToString().Length > 0){
				// "LogistikInterface" is appended to the selected folder, e.g. C:\Jalralia becomes
				// C:\Jalralia\LogistikInterface. The radio buttons are not reread after the path
				// changes.
				liInstallationPath = folderBrowserDialog.SelectedPath.ToString() + @"\LogistikInterface";
				additionalInfoLabel.Text = liInstallationPath;
				folderBrowserButton.BackColor = SystemColors.ControlLight;
				additionalInfoLabel.ForeColor = SystemColors.ControlDarkDark;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			// Managed components are released only on explicit disposal, not during finalization.
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.cleanButton = new System.Windows.Forms.Button();
			this.currentInstancesLabel = new System.Windows.Forms.Label();
			this.autostartOnButton = new System.Windows.Forms.RadioButton();
			this.autostartOffButton = new System.Windows.Forms.RadioButton();
			this.supportInfoLabel = new System.Windows.Forms.Label();
			this.supportInfoTitleLabel = new System.Windows.Forms.Label();
			this.contactPanel = new System.Windows.Forms.Panel();
			this.folderBrowserButton = new System.Windows.Forms.Button();
			this.liConfigTitlelabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.additionalInfoLabel = new System.Windows.Forms.Label();
			this.installDirLabel = new System.Windows.Forms.Label();
			this.amountOfInstancesLabel = new System.Windows.Forms.Label();
			this.windowsAutostartPanel = new System.Windows.Forms.Panel();
			this.contactPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.windowsAutostartPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// cleanButton
			// 
			this.cleanButton.BackColor = System.Drawing.SystemColors.ControlLight;
			this.cleanButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cleanButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cleanButton.Location = new System.Drawing.Point(57, 33);
			this.cleanButton.Name = "cleanButton";
			this.cleanButton.Size = new System.Drawing.Size(191, 60);
			this.cleanButton.TabIndex = 0;
			this.cleanButton.Text = "Clean";
			this.cleanButton.UseVisualStyleBackColor = false;
			this.cleanButton.Click += new System.EventHandler(this.cleanButton_Click);
			// 
			// currentInstancesLabel
			// 
			this.currentInstancesLabel.AutoSize = true;
			this.currentInstancesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.currentInstancesLabel.Location = new System.Drawing.Point(2, 0);
			this.currentInstancesLabel.Name = "currentInstancesLabel";
			this.currentInstancesLabel.Size = new System.Drawing.Size(149, 20);
			this.currentInstancesLabel.TabIndex = 1;
			this.currentInstancesLabel.Text = "Windows autostarts";
			// 
			// autostartOnButton
			// 
			this.autostartOnButton.AutoSize = true;
			this.autostartOnButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.autostartOnButton.Location = new System.Drawing.Point(6, 51);
			this.autostartOnButton.Name = "autostartOnButton";
			this.autostartOnButton.Size = new System.Drawing.Size(115, 24);
			this.autostartOnButton.TabIndex = 3;
			this.autostartOnButton.TabStop = true;
			this.autostartOnButton.Text = "Autostart on";
			this.autostartOnButton.UseVisualStyleBackColor = true;
			this.autostartOnButton.CheckedChanged += new System.EventHandler(this.autostartOnButton_CheckedChanged);
			// 
			// autostartOffButton
			// 
			this.autostartOffButton.AutoSize = true;
			this.autostartOffButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.autostartOffButton.Location = new System.Drawing.Point(135, 51);
			this.autostartOffButton.Name = "autostartOffButton";
			this.autostartOffButton.Size = new System.Drawing.Size(116, 24);
			this.autostartOffButton.TabIndex = 4;
			this.autostartOffButton.TabStop = true;
			this.autostartOffButton.Text = "Autostart off";
			this.autostartOffButton.UseVisualStyleBackColor = true;
			this.autostartOffButton.CheckedChanged += new System.EventHandler(this.autostartOffButton_CheckedChanged);
			// 
			// supportInfoLabel
			// 
			this.supportInfoLabel.AutoSize = true;
			this.supportInfoLabel.Location = new System.Drawing.Point(3, 22);
			this.supportInfoLabel.Name = "supportInfoLabel";
			this.supportInfoLabel.Size = new System.Drawing.Size(193, 26);
			this.supportInfoLabel.TabIndex = 5;
			this.supportInfoLabel.Text = "interface-support@vendor.example\r\n+00 0000 00 0000";
			// 
			// supportInfoTitleLabel
			// 
			this.supportInfoTitleLabel.AutoSize = true;
			this.supportInfoTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.supportInfoTitleLabel.Location = new System.Drawing.Point(3, 9);
			this.supportInfoTitleLabel.Name = "supportInfoTitleLabel";
			this.supportInfoTitleLabel.Size = new System.Drawing.Size(51, 13);
			this.supportInfoTitleLabel.TabIndex = 6;
			this.supportInfoTitleLabel.Text = "Contact";
			// 
			// contactPanel
			// 
			this.contactPanel.Controls.Add(this.supportInfoLabel);
			this.contactPanel.Controls.Add(this.supportInfoTitleLabel);
			this.contactPanel.Location = new System.Drawing.Point(12, 306);
			this.contactPanel.Name = "contactPanel";
			this.contactPanel.Size = new System.Drawing.Size(205, 54);
			this.contactPanel.TabIndex = 9;
			// 
			// folderBrowserButton
			// 
			this.folderBrowserButton.BackColor = System.Drawing.SystemColors.ControlLight;
			this.folderBrowserButton.Location = new System.Drawing.Point(159, 85);
			this.folderBrowserButton.Name = "folderBrowserButton";
			this.folderBrowserButton.Size = new System.Drawing.Size(89, 33);
			this.folderBrowserButton.TabIndex = 10;
			this.folderBrowserButton.Text = "Browse";
			this.folderBrowserButton.UseVisualStyleBackColor = false;
			this.folderBrowserButton.Click += new System.EventHandler(this.folderBrowserButton_Click);
			// 
			// liConfigTitlelabel
			// 
			this.liConfigTitlelabel.AutoSize = true;
			this.liConfigTitlelabel.BackColor = System.Drawing.Color.LightGray;
			this.liConfigTitlelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.liConfigTitlelabel.Location = new System.Drawing.Point(3, 0);
			this.liConfigTitlelabel.Name = "liConfigTitlelabel";
			this.liConfigTitlelabel.Size = new System.Drawing.Size(169, 40);
			this.liConfigTitlelabel.TabIndex = 11;
			this.liConfigTitlelabel.Text = "Logistics Interface\nautostart configuration";
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightGray;
			this.panel1.Controls.Add(this.additionalInfoLabel);
			this.panel1.Controls.Add(this.installDirLabel);
			this.panel1.Controls.Add(this.folderBrowserButton);
			this.panel1.Controls.Add(this.liConfigTitlelabel);
			this.panel1.Controls.Add(this.autostartOnButton);
			this.panel1.Controls.Add(this.autostartOffButton);
			this.panel1.Location = new System.Drawing.Point(12, 123);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(257, 177);
			this.panel1.TabIndex = 12;
			// 
			// additionalInfoLabel
			// 
			this.additionalInfoLabel.AutoSize = true;
			this.additionalInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.additionalInfoLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.additionalInfoLabel.Location = new System.Drawing.Point(3, 128);
			this.additionalInfoLabel.Name = "additionalInfoLabel";
			this.additionalInfoLabel.Size = new System.Drawing.Size(174, 16);
			this.additionalInfoLabel.TabIndex = 13;
			this.additionalInfoLabel.Text = "Please set installation folder";
			// 
			// installDirLabel
			// 
			this.installDirLabel.AutoSize = true;
			this.installDirLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.installDirLabel.Location = new System.Drawing.Point(3, 86);
			this.installDirLabel.Name = "installDirLabel";
			this.installDirLabel.Size = new System.Drawing.Size(150, 20);
			this.installDirLabel.TabIndex = 12;
			this.installDirLabel.Text = "Installation directory";
			// 
			// amountOfInstancesLabel
			// 
			this.amountOfInstancesLabel.AutoSize = true;
			this.amountOfInstancesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.amountOfInstancesLabel.Location = new System.Drawing.Point(3, 33);
			this.amountOfInstancesLabel.Name = "amountOfInstancesLabel";
			this.amountOfInstancesLabel.Size = new System.Drawing.Size(51, 55);
			this.amountOfInstancesLabel.TabIndex = 13;
			this.amountOfInstancesLabel.Text = "0";
			// 
			// windowsAutostartPanel
			// 
			this.windowsAutostartPanel.BackColor = System.Drawing.Color.LightGray;
			this.windowsAutostartPanel.Controls.Add(this.amountOfInstancesLabel);
			this.windowsAutostartPanel.Controls.Add(this.cleanButton);
			this.windowsAutostartPanel.Controls.Add(this.currentInstancesLabel);
			this.windowsAutostartPanel.Location = new System.Drawing.Point(12, 7);
			this.windowsAutostartPanel.Name = "windowsAutostartPanel";
			this.windowsAutostartPanel.Size = new System.Drawing.Size(257, 99);
			this.windowsAutostartPanel.TabIndex = 14;
			// 
			// LIAutostartCleanerMainGuiForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(278, 361);
			this.Controls.Add(this.windowsAutostartPanel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.contactPanel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(294, 400);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(294, 400);
			this.Name = "LIAutostartCleanerMainGuiForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LIAutostartCleaner";
			this.contactPanel.ResumeLayout(false);
			this.contactPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.windowsAutostartPanel.ResumeLayout(false);
			this.windowsAutostartPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
