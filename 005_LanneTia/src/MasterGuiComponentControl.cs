/*
 * A component picker whose list starts with an extra "<auto>" item standing for the stored value
 * "auto". Every conversion between the displayed item and actValue maps "<auto>" to "auto" and
 * back, and other names pass through unchanged.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace LanneTia
{
	/// <summary>
	/// Summary description for MasterGuiComponentControl.
	/// </summary>
	public class MasterGuiComponentControl : LIComponentControl
	{
		public MasterGuiComponentControl()
		{
		}

		public MasterGuiComponentControl(XmlNode node,IniFile actIniFile,string sectionName,MainForm MainF,bool createIni,bool hideMissingIniEntries)
			:base(node,actIniFile,sectionName,MainF,createIni,hideMissingIniEntries)
		{
		}
		

		/// <summary>
		/// If actValue names no listed component, the selection stays empty. The default is then
		/// chosen and Save is enabled; an empty default falls back to "&lt;auto&gt;". For example,
		/// a stored "Foo" with no Foo component and the default "auto" selects "&lt;auto&gt;". The
		/// error message is suppressed when the .ini was just created.
		/// </summary>
		protected override void addComponentsToList()
		{
			CBComponent.Items.Add("<auto>");
			
			foreach(LIComponent actCo in LIComponents )
				CBComponent.Items.Add(actCo.name);

			if(actValue == "auto")
				CBComponent.SelectedItem = "<auto>";
			else
				CBComponent.SelectedItem = actValue;


			if(CBComponent.SelectedItem == null)
			{
				if(!createIni)
					MessageBox.Show("File: '"+actIniFile.GetName()+"', line: "+lineNr.ToString()+", section: '"+sectionName+"', value: '"+iniValueName+"', component: '"+actValue+"' not found.\r\nValue set to default.","error");

				if(defaultValue != "")
				{
					CBComponent.SelectedItem = (defaultValue == "auto") ? "<auto>" : defaultValue;
					MainF.EnableSaveButton(true);
				}
				else
					CBComponent.SelectedItem = "<auto>";
			}

		}

		protected override void CBComponent_SelectedIndexChanged(object sender, EventArgs e)
		{
			string selItem = CBComponent.SelectedItem.ToString();
			if(selItem.Equals("<auto>"))
			{
				actValue="auto";
				return;
			}
			actValue=selItem;
		}


		/// <summary>
		/// Restores the default and maps "auto" to the "&lt;auto&gt;" item, as addComponentsToList
		/// does.
		/// </summary>
		protected override void BTReset_Click(object sender, System.EventArgs e)
		{
			actValue = defaultValue;
			if(actValue == "auto")
				CBComponent.SelectedItem = "<auto>";
			else
				CBComponent.SelectedItem = defaultValue;

		}
	}
}
