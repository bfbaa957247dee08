/*
 * Builds the configurator window. On load it scans the working directory and a components
 * subdirectory for components and lists them. For the selected component it opens the .ini values
 * through IniFile and reads the .lic XML description, then builds one tab per section with one
 * typed value control per entry. Selecting a component, switching mode or toggling either check
 * box all go through loadActualComponent, which first offers to save the pending IniFile and then
 * rebuilds the tabs. The controls edit the shared actIniFile and call EnableSaveButton, and
 * lastIndex lets a failed load fall back to the previous selection.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using System.IO;

namespace LanneTia
{
	/// <summary>
	/// Main window of the configurator.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		
	    /// <summary>
	    /// Holds 20 bytes, the length of a SHA-1 digest; validatePassword compares the hash of its
	    /// input against this array byte by byte.
	    /// </summary>
	    private static readonly byte[] CORRECT_PASSWORD = { 0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00 };
		private System.ComponentModel.Container components = null;

		
		private System.Windows.Forms.Label LBComponentName;
		private System.Windows.Forms.Label LBComponentDescription;
		private System.Windows.Forms.TabControl TCMainTab;
		private System.Windows.Forms.ListBox LBComponents;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button BTSave;
		private System.Windows.Forms.Button BTExit;
		private System.Windows.Forms.Label lblYellow;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox CBMode;
		private System.Windows.Forms.CheckBox CBCheckMissingLicEntries;
		private System.Windows.Forms.CheckBox CBHideNotExistant;

		/// <summary>
		/// Every component found by GetComponents, including expert and .ini-only ones that
		/// fillComponentList does not show.
		/// </summary>
		private System.Collections.ArrayList LIComponents = null;
		/// <summary>
		/// IniFile of the component whose tabs are currently displayed; saveIni writes it only when
		/// its changed flag is set.
		/// </summary>
		private IniFile actIniFile = null;
		private bool expertMode;
		/// <summary>
		/// Stays false until MainForm_Load runs, so the CBMode change made in the constructor is
		/// ignored.
		/// </summary>
		private bool loaded = false;
		/// <summary>
		/// IniName texts of every entry in the last .lic file read, collected even for entries that
		/// get no control, for checkForMissingLicEntries.
		/// </summary>
		private System.Collections.ArrayList XmlIniNames = null;
		private bool CheckMissingLicEntries = false;
		
		/// <summary>
		/// List index of the last component that loaded successfully, or -1 before any has loaded.
		/// </summary>
		private int lastIndex = -1;
		
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Fires CBMode_SelectedIndexChanged, which returns at once because loaded is still
			// false, so expertMode keeps its default of false.
			CBMode.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.TCMainTab = new System.Windows.Forms.TabControl();
			this.LBComponentName = new System.Windows.Forms.Label();
			this.LBComponents = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.LBComponentDescription = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.BTSave = new System.Windows.Forms.Button();
			this.BTExit = new System.Windows.Forms.Button();
			this.lblYellow = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.CBMode = new System.Windows.Forms.ComboBox();
			this.CBCheckMissingLicEntries = new System.Windows.Forms.CheckBox();
			this.CBHideNotExistant = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// TCMainTab
			// 
			this.TCMainTab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
			this.TCMainTab.Location = new System.Drawing.Point(208, 64);
			this.TCMainTab.Name = "TCMainTab";
			this.TCMainTab.SelectedIndex = 0;
			this.TCMainTab.Size = new System.Drawing.Size(576, 392);
			this.TCMainTab.TabIndex = 0;
			// 
			// LBComponentName
			// 
			this.LBComponentName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LBComponentName.Location = new System.Drawing.Point(216, 8);
			this.LBComponentName.Name = "LBComponentName";
			this.LBComponentName.Size = new System.Drawing.Size(368, 24);
			this.LBComponentName.TabIndex = 2;
			this.LBComponentName.Text = "Component Name";
			// 
			// LBComponents
			// 
			this.LBComponents.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LBComponents.ItemHeight = 16;
			this.LBComponents.Location = new System.Drawing.Point(16, 32);
			this.LBComponents.Name = "LBComponents";
			this.LBComponents.Size = new System.Drawing.Size(184, 388);
			this.LBComponents.TabIndex = 4;
			this.LBComponents.SelectedIndexChanged += new System.EventHandler(this.LBComponents_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(176, 24);
			this.label2.TabIndex = 5;
			this.label2.Text = "components";
			// 
			// LBComponentDescription
			// 
			this.LBComponentDescription.Location = new System.Drawing.Point(216, 32);
			this.LBComponentDescription.Name = "LBComponentDescription";
			this.LBComponentDescription.Size = new System.Drawing.Size(568, 32);
			this.LBComponentDescription.TabIndex = 6;
			this.LBComponentDescription.Text = "LBComponentDescription";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(440, 472);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(200, 32);
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			// 
			// BTSave
			// 
			this.BTSave.BackColor = System.Drawing.Color.LightGray;
			this.BTSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTSave.Location = new System.Drawing.Point(648, 464);
			this.BTSave.Name = "BTSave";
			this.BTSave.Size = new System.Drawing.Size(64, 48);
			this.BTSave.TabIndex = 10;
			this.BTSave.UseVisualStyleBackColor = true;
			this.BTSave.Click += new System.EventHandler(this.BTSave_Click);
			// 
			// BTExit
			// 
			this.BTExit.BackColor = System.Drawing.Color.LightGray;
			this.BTExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.BTExit.Location = new System.Drawing.Point(720, 464);
			this.BTExit.Name = "BTExit";
			this.BTExit.Size = new System.Drawing.Size(64, 48);
			this.BTExit.TabIndex = 11;
			this.BTExit.UseVisualStyleBackColor = true;
			this.BTExit.Click += new System.EventHandler(this.BTExit_Click);
			// 
			// lblYellow
			// 
			this.lblYellow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(204)), ((System.Byte)(0)));
			this.lblYellow.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblYellow.Location = new System.Drawing.Point(0, 0);
			this.lblYellow.Name = "lblYellow";
			this.lblYellow.Size = new System.Drawing.Size(16, 516);
			this.lblYellow.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(640, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 13;
			this.label1.Text = "Mode:";
			// 
			// CBMode
			// 
			this.CBMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBMode.ItemHeight = 13;
			this.CBMode.Items.AddRange(new object[] {
            "Standard",
            "Expert"});
			this.CBMode.Location = new System.Drawing.Point(680, 4);
			this.CBMode.Name = "CBMode";
			this.CBMode.Size = new System.Drawing.Size(104, 21);
			this.CBMode.TabIndex = 14;
			this.CBMode.SelectedIndexChanged += new System.EventHandler(this.CBMode_SelectedIndexChanged);
			// 
			// CBCheckMissingLicEntries
			// 
			this.CBCheckMissingLicEntries.Location = new System.Drawing.Point(24, 464);
			this.CBCheckMissingLicEntries.Name = "CBCheckMissingLicEntries";
			this.CBCheckMissingLicEntries.Size = new System.Drawing.Size(176, 24);
			this.CBCheckMissingLicEntries.TabIndex = 15;
			this.CBCheckMissingLicEntries.Text = "Check for missing lic-entries";
			this.CBCheckMissingLicEntries.Visible = false;
			this.CBCheckMissingLicEntries.CheckedChanged += new System.EventHandler(this.CBCheckMissingLicEntries_CheckedChanged);
			// 
			// CBHideNotExistant
			// 
			this.CBHideNotExistant.Checked = true;
			this.CBHideNotExistant.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CBHideNotExistant.Location = new System.Drawing.Point(24, 488);
			this.CBHideNotExistant.Name = "CBHideNotExistant";
			this.CBHideNotExistant.Size = new System.Drawing.Size(176, 24);
			this.CBHideNotExistant.TabIndex = 15;
			this.CBHideNotExistant.Text = "Hide not existing entrys";
			this.CBHideNotExistant.Visible = false;
			this.CBHideNotExistant.CheckedChanged += new System.EventHandler(this.CBHideNotExistant_CheckedChanged);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(795, 516);
			this.Controls.Add(this.CBCheckMissingLicEntries);
			this.Controls.Add(this.CBMode);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblYellow);
			this.Controls.Add(this.BTExit);
			this.Controls.Add(this.BTSave);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.LBComponentDescription);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.LBComponents);
			this.Controls.Add(this.LBComponentName);
			this.Controls.Add(this.TCMainTab);
			this.Controls.Add(this.CBHideNotExistant);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "Logistics Interface Configurator";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Scans the working directory first and then its components subdirectory, so a name found
		/// in both keeps the working-directory entry.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			loaded = true;

			BTSave.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.3floppy_unmount.png"));
			BTExit.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("LanneTia.Resources.exit.png"));

			DirectoryInfo DI = new DirectoryInfo(Environment.CurrentDirectory);
			LIComponents = new ArrayList();

			GetComponents(DI, LIComponents);
			DirectoryInfo[] dirs = DI.GetDirectories("components");
			if (dirs.Length != 0)
				GetComponents(dirs[0], LIComponents);

			fillComponentList();
			
		}

		/// <summary>
		/// Rebuilds the list box from LIComponents. Only components with a .lic file are shown, and
		/// expert components only in expert mode. The previous selection is kept by exact name,
		/// falling back to index 0. Setting SelectedIndex normally raises SelectedIndexChanged and
		/// so loads that component.
		/// </summary>
		private void fillComponentList()
		{
			object selectedItem=LBComponents.SelectedItem;
			int index = 0;
			LBComponents.Items.Clear();
			foreach(LIComponent actLiComp in LIComponents)
			{
				if(actLiComp.hasLICfile)
					if(!actLiComp.isExpert || expertMode)
						LBComponents.Items.Add(actLiComp.name);
			}

			// With nothing to show, the form closes instead of selecting an index in an empty
			// list.
			if(LBComponents.Items.Count == 0)
			{
				MessageBox.Show("No components found.","Error");
				Close();
				return;
			}

			if(selectedItem != null)
			{
				index=LBComponents.FindStringExact(selectedItem.ToString());
				if(index == -1)
					index = 0;
			}
			
			LBComponents.SelectedIndex = index;
			EnableSaveButton(false);
		}

		/// <summary>
		/// Groups files by base name. A base name becomes a component when it has a .lic or .ini
		/// file and also a .dll, .xxx or .exe file. For example, Foo.lic with Foo.dll gives
		/// component "Foo", while Foo.ini alone gives nothing. Each file of a group is visited, but
		/// only the first one adds the component. Entries go into the field LIComponents, which is
		/// the same list the caller passes in.
		/// </summary>
		private void GetComponents(DirectoryInfo dir,ArrayList LIComponents)
		{
			FileInfo[] fi = dir.GetFiles(); 
			foreach(FileInfo actFile in fi)
			{
				string actFN = actFile.Name;
				
				bool hasIniFile = checkSuffixCounterpart(actFN,".ini",fi);
				bool hasLicFile = checkSuffixCounterpart(actFN,".lic",fi);
				bool hasDllFile = checkSuffixCounterpart(actFN,".dll",fi) || checkSuffixCounterpart(actFN,".xxx",fi);
				bool hasExeFile = checkSuffixCounterpart(actFN,".exe",fi);

				if(!(hasLicFile || hasIniFile) || (!hasDllFile && !hasExeFile))
					continue;

				bool alreadyAdded = false;
				string actFNwS = getNameWithoutSuffix(actFN);
				// is a component added twice?
				foreach(LIComponent actLIComponent in this.LIComponents)
				{
					if(actLIComponent.name == actFNwS)
					{
						alreadyAdded = true;
						break;
					}
				}

				if(alreadyAdded)
					continue;

				LIComponent LIC = new LIComponent(actFNwS,getNameWithoutSuffix(actFile.FullName),hasLicFile,hasIniFile);
				// Only components with a .lic file can be marked expert, because the flag is read
				// from that file.
				if(hasLicFile)
					this.checkExpertComponent(ref LIC);

				// add it to the list
				this.LIComponents.Add(LIC);
				
			}
			// sort list
			this.LIComponents.Sort();
		}

		/// <summary>
		/// Tells whether fi holds a file with the same base name as actName and exactly the given
		/// four-character suffix, for example "Foo.dll" with ".ini" is true when "Foo.ini" exists.
		/// </summary>
		private bool checkSuffixCounterpart(string actName,string suffix,FileInfo[] fi)
		{
			getSuffix(actName);
			actName = getNameWithoutSuffix(actName);

			foreach(FileInfo file in fi)
			{
				string fName = file.Name;
				string fSuffix = getSuffix(fName);
				fName = getNameWithoutSuffix(fName);
				if(fName == actName && fSuffix == suffix)
					return true;

			}
			
			return false;
		}

		/// <summary>
		/// Drops the last four characters, assuming a dot and a three-letter extension: "Foo.ini"
		/// gives "Foo". A name shorter than four characters makes Substring throw.
		/// </summary>
		private string getNameWithoutSuffix(string name)
		{
			return name.Substring(0,name.Length-4);
		}

		private string getSuffix(string name)
		{
			return name.Substring(name.Length-4,4);
		}

		/// <summary>
		/// Linear search by name. When nothing matches it shows a message and returns
		/// default(LIComponent).
		/// </summary>
		private LIComponent getComponentByName(string name)
		{
			foreach(LIComponent actLIc in LIComponents)
				if(actLIc.name == name)
					return actLIc;

			MessageBox.Show("Component not found","error");

			return default(LIComponent);
		}

		/// <summary>
		/// Replaces the list entry with the same name, so changes made during loading, such as
		/// hasIniFile set to true, stay in LIComponents.
		/// </summary>
		private void setComponent(LIComponent nComponent)
		{
			for(int i=0;i<LIComponents.Count;i++)
			{
				if(((LIComponent)LIComponents[i]).name == nComponent.name)
				{
					LIComponents[i] = nComponent;
						return;
				}
			}
			
			MessageBox.Show("Component not found","error");
		}
		

		private void LBComponents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// loadActualComponent resets SelectedIndex to lastIndex after a failed load, which
			// raises this event again; the comparison stops that from loading the component a
			// second time.
			if(lastIndex == LBComponents.SelectedIndex)
				return;			// changed event called while new selection!

			loadActualComponent();
		}

		/// <summary>
		/// The order matters. The old IniFile is offered for saving before readComponentData
		/// replaces actIniFile. lastIndex is updated only after success, and on failure both the
		/// previous IniFile and the previous selection are restored.
		/// </summary>
		private void loadActualComponent()
		{
			saveIni();
			
			EnableSaveButton(false);
			
			string iteme=LBComponents.Items[LBComponents.SelectedIndex].ToString();
			LIComponent actLIcomponent=getComponentByName(iteme);
			LBComponentName.Text = actLIcomponent.name;

			IniFile prevIniFile = actIniFile;
			if(!readComponentData(ref actLIcomponent))
			{
				actIniFile = prevIniFile;
				LBComponents.SelectedIndex = lastIndex;
				return;
			}

			setComponent(actLIcomponent);

			lastIndex = LBComponents.SelectedIndex;
		}
		
		private void saveIni()
		{
			if(actIniFile!=null && actIniFile.changed)
			{
				if (MessageBox.Show("Save changes in '"+actIniFile.GetName()+"' ?","Save",MessageBoxButtons.YesNo) == DialogResult.Yes)
					actIniFile.save();
			}
		}

		/// <summary>
		/// Returns false without touching the tabs when the user refuses to create a missing .ini
		/// or the .lic file cannot be parsed, so the old tabs stay visible. After that it clears
		/// the tabs and rebuilds them from the Section and Entry nodes. The iniFileGotCreated flag
		/// is passed to every control as its createIni argument.
		/// </summary>
		private bool readComponentData(ref LIComponent co)
		{
			bool iniFileGotCreated=false;
			// Lets read the IniFile
			actIniFile = new IniFile();
			{
				if(!co.hasIniFile && co.hasLICfile)
				{
					// let the user create an iniFile
					if (MessageBox.Show("Component: "+ co.name + " has no ini-File! Create it?","Create ini-File",MessageBoxButtons.YesNo) != DialogResult.Yes)
						return false;
					else
					{
						// create new .ini-File
						iniFileGotCreated = true;
						co.hasIniFile = true;
						actIniFile.create(co.fullName+".ini",co.name+".ini");
					}
				}
			}

			if(!iniFileGotCreated)
				actIniFile.open(co.fullName+".ini",co.name+".ini");

			// Lets open the XML-File
			XmlDocument licFile = new XmlDocument();
			// With no resolver, loading the .lic file resolves no external DTDs or entities.
			licFile.XmlResolver = null;
			
			XmlNodeList sectionNodes=null;
			XmlIniNames = new ArrayList();

			try
			{
				licFile.Load(new StreamReader(co.fullName+".lic",System.Text.Encoding.Default));
				
				// get the Component node
				XmlNode componentNode;
				
				componentNode = licFile.SelectSingleNode("Component");

				if(componentNode == null)
				{
					MessageBox.Show(co.name+" could not be opened! Component-tag missing.");
					return false;
				}
				
				// Component-entries
				XmlNode ComponentEntry;
				ComponentEntry = componentNode.SelectSingleNode("Description");
				
				if(ComponentEntry != null)
					LBComponentDescription.Text = ComponentEntry.InnerText;
				else
					LBComponentDescription.Text = "<no description available>";

				// Get the section nodes
				sectionNodes = componentNode.SelectNodes("Section");

				if(sectionNodes == null)
				{
					MessageBox.Show(co.name+" could not be opened! Section-tags missing.");
					return false;
				}
				
			}catch(Exception e){MessageBox.Show(co.name+" could not be opened! \r\n"+e.Message);
				return false;}

			// clear all tabPages
			TCMainTab.TabPages.Clear();
			
			// create tabpage for each section
			bool sectionExpert = false;

			// When a section is expert and expertMode is off, no tab or panel is made and
			// sectionPanel stays null. Every entry in that section then gets createCtrl false, so
			// the null panel is never used.
			foreach(XmlNode actSection in sectionNodes)
			{


				// get section-Name
				string sectionName = actSection.Attributes["Name"].Value;

				XmlNode expertAttribute = actSection.Attributes["Expert"];
				if(expertAttribute == null)
					sectionExpert = false;
				else
					sectionExpert = expertAttribute.Value.ToLower() == "true";

				Panel sectionPanel = null;
				if(expertMode || !sectionExpert) 
				{
					TabPage sectionTabPage  = new TabPage(sectionName);
					sectionTabPage.BackColor = Color.White;
					sectionTabPage.BorderStyle = BorderStyle.FixedSingle;
					
					TCMainTab.TabPages.Add(sectionTabPage);

					// create panels for each section-tabpage
					sectionPanel = new Panel();
					sectionPanel.Height = sectionTabPage.Height;
					sectionPanel.Width = sectionTabPage.Width;
					sectionPanel.Top=0;
					sectionPanel.Left=0;
					sectionPanel.AutoScroll=true;
					sectionPanel.Height = sectionTabPage.Height;
					sectionTabPage.Controls.Add(sectionPanel);
				}

				// get all entries
				XmlNodeList entryNodes = actSection.SelectNodes("Entry");
				
				int actTop=0;
				bool isMandantory=true;
				bool isExpert = false;
				XmlNode iniName = null;
				// produce a new control for each entry
				foreach(XmlNode entryNode in entryNodes)
				{
					XmlNode entryType = entryNode.SelectSingleNode("Type");
					iniName = entryNode.SelectSingleNode("IniName");
					if(entryType==null)
					{
						MessageBox.Show("LIC-File: "+getNameWithoutSuffix(actIniFile.GetName())+", Type-Node missing!");
						// An entry without Type or IniName ends processing of the remaining
						// entries in this section only.
						break;
					}
					if(iniName == null)
					{
						MessageBox.Show("LIC-File: "+getNameWithoutSuffix(actIniFile.GetName())+", Type-Node missing!");
						break;
					}

					// remember all iniNames
					string actIniName=iniName.InnerText;
					XmlIniNames.Add(actIniName);

					// check for mandantory-tag
					XmlNode mandantory = entryNode.SelectSingleNode("Mandatory");
					XmlNode expert = entryNode.SelectSingleNode("Expert");
					if(mandantory==null)
						isMandantory=true;
					else
						isMandantory = mandantory.InnerText.ToLower() == "true";

					if(expert==null)
						isExpert=false;
					else
						isExpert = expert.InnerText.ToLower() == "true";


					// Mandatory defaults to true. A non-mandatory entry gets a control only if its
					// value already exists in the section of the .ini, and expert entries appear
					// only in expert mode.
					bool createCtrl = isMandantory || (!isMandantory && actIniFile.checkValueExists(actIniName,sectionName));
					if((isExpert || sectionExpert) && !expertMode)
						createCtrl = false;

					if(createCtrl)
					{
						bool hideMissingEntries=CBHideNotExistant.Checked;

						// create a control
						ValueControl newControl=null;
						string typeName = entryType.Attributes["Name"].Value;
						try
						{
							switch(typeName)
							{
								case "Boolean":
									newControl = new BooleanControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								case "MasterGuiComponent":
									newControl = new MasterGuiComponentControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									// These component-choosing control types receive the full
									// component list, including components hidden from the list
									// box.
									newControl.SetLIComponents(LIComponents);
									break;
								case "LIComponent":
									newControl = new LIComponentControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									newControl.SetLIComponents(LIComponents);
									break;
								case "LIComponentList":
									newControl = new LIComponentListControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									newControl.SetLIComponents(LIComponents);
									break;
								case "Enumeration":
									newControl = new EnumControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								case "Integer":
									newControl = new IntegerControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								case "Double":
									newControl = new DoubleControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								case "String":
									newControl = new StringControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								case "Path":
									newControl = new PathControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								case "File":
									newControl = new FileControl(entryNode,actIniFile,sectionName,this,iniFileGotCreated,hideMissingEntries);
									break;
								default:
									MessageBox.Show("LIC-File: "+getNameWithoutSuffix(actIniFile.GetName())+", iniName: "+actIniName+", Type: '"+typeName+"' not found!");
									break;
							}
						
							// set creation specific properties
							if(newControl != null)
							{
								newControl.Top = actTop;
								sectionPanel.Controls.Add(newControl);
								// Controls are stacked top to bottom in .lic order, and each one
								// starts where the previous one ends.
								actTop+=newControl.Height;
							}
						
						}catch(MissingFieldException){}
						catch(Exception e){
							MessageBox.Show("Unhandled Exception while getting the ini-Value: "+e.ToString());	
						}
					}
				}
			}
			if(CheckMissingLicEntries)
				actIniFile.checkForMissingLicEntries(XmlIniNames);
			
			return true;
		}

		/// <summary>
		/// Sets isExpert from the Expert attribute of the Component root, compared
		/// case-insensitively with "true". If the file cannot be loaded or has no Component node,
		/// the flag is left as it was.
		/// </summary>
		private void checkExpertComponent(ref LIComponent co)
		{
			XmlDocument licFile = new XmlDocument();
			licFile.XmlResolver = null;
			bool isExpert = false;
			try
			{
				licFile.Load(co.fullName+".lic");
				
				// get the Component node
				XmlNode componentNode;
				componentNode = licFile.SelectSingleNode("Component");
				
				if(componentNode == null)
				{
					return;
				}
				
				// Component-entries
				XmlNode ExpertEntry = componentNode.Attributes["Expert"];
				if(ExpertEntry==null)
					isExpert = false;
				else
					isExpert = ExpertEntry.Value.ToLower() == "true";

				
			}catch
			{return;}

			co.isExpert = isExpert;
		}

		private void BTExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			saveIni();
		}

		private void BTSave_Click(object sender, System.EventArgs e)
		{
			saveIni();
		}

		public void EnableSaveButton(bool Enable)
		{
			BTSave.Enabled = Enable;
		}

		/// <summary>
		/// Index 1 is "Expert". Leaving expert mode unchecks the missing-entry check and rechecks
		/// hide-not-existing, which can raise their handlers. The explicit loadActualComponent call
		/// rebuilds the tabs even when the selected index did not change, in which case
		/// fillComponentList raises no event.
		/// </summary>
		private void CBMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!loaded)
				return;

			expertMode=(CBMode.SelectedIndex==1);

			if(expertMode)
			{
				CBCheckMissingLicEntries.Visible=true;
				CBHideNotExistant.Visible=true;
			}
			else
			{
				CBCheckMissingLicEntries.Checked = false;
				CBCheckMissingLicEntries.Visible=false;
				CBHideNotExistant.Checked=true;
				CBHideNotExistant.Visible=false;
			}
			fillComponentList();
			loadActualComponent();
		}

		/// <summary>
		/// Turning the check on reloads the component so that checkForMissingLicEntries runs;
		/// turning it off only clears the flag.
		/// </summary>
		private void CBCheckMissingLicEntries_CheckedChanged(object sender, System.EventArgs e)
		{
			if(CBCheckMissingLicEntries.Checked)
			{
				CheckMissingLicEntries = true;
				loadActualComponent();
			}
			else
			{
				CheckMissingLicEntries = false;
			}
		}

		/// <summary>
		/// Hashes the ASCII bytes of pwIn with SHA-1, where characters outside ASCII become '?'. It
		/// then compares all 20 digest bytes with CORRECT_PASSWORD and returns false at the first
		/// mismatch.
		/// </summary>
		static public bool validatePassword(string pwIn)
		{
			// now secured by sha1-encoding
			byte[] CORRECT_PASSWORD_ENC;

			System.Security.Cryptography.SHA1CryptoServiceProvider hasher = new System.Security.Cryptography.SHA1CryptoServiceProvider();
			CORRECT_PASSWORD_ENC = hasher.ComputeHash(System.Text.Encoding.ASCII.GetBytes(pwIn));

			for(int i=0;i<CORRECT_PASSWORD_ENC.Length;i++)
				if(CORRECT_PASSWORD_ENC[i] != CORRECT_PASSWORD[i])
					return false;

			return true;
		}

		/// <summary>
		/// Reloads the component so every control is built again with the new hideMissingEntries
		/// value.
		/// </summary>
		private void CBHideNotExistant_CheckedChanged(object sender, System.EventArgs e)
		{
			loadActualComponent();
		}

	}
}
