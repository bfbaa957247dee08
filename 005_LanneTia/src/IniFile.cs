using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace LanneTia
{
	/// <summary>
	/// Makes access to ini-files possible
	/// </summary>
	public class IniFile
	{
		/// <summary>
		/// This is a relative name, so the log lands in the process's current working directory.
		/// </summary>
		private const string LOG_FILE_NAME = "LanneTiaLog.txt";

		//liste of lines, contents the whole ini-file
		private ArrayList Lines;

		//filename (without path)
		private string name;

		//filename (with full path)
		private string fullName;


		//indicates, if file has changed
		public bool changed;


		//contents a complete line in the ini-file
		private struct iniLine
		{
			/// <summary>
			/// Lines holds one entry per physical line. An empty valueName marks section headers,
			/// comments and blank lines, which save copies verbatim from completeLine.
			/// </summary>
			public string valueName;									//name of a value in ini-file
			public string actValue;									        //value-value in ini-file
			public string comment;									        //contents of a comment if any
			public string completeLine;								     //contents a complete line
			public string sectionName;								       //contents the section name
			public int lineNr;                                              //line number of value in file
			/// <summary>
			/// The value as read at open. On save it is compared with actValue to decide what is
			/// logged. Entries made by createValue leave it null, so they are always logged with an
			/// empty old value.
			/// </summary>
			public string firstValue;                                       //contains the value in the first state. (Used for LOG)
		}

		public IniFile()
		{
		}

		//creates a new file
		public void create(string fullName, string name)
		{
			Lines = new ArrayList();
			this.name = name;
			this.fullName = fullName;
			// FileMode.CreateNew throws if the file already exists.
			System.IO.FileStream fileStream = new System.IO.FileStream(fullName, System.IO.FileMode.CreateNew);
			fileStream.Close();
			            
		}

		//opens a file
		public void open(string fullName, string name)
		{
			System.IO.FileStream fileStream = new System.IO.FileStream(fullName, System.IO.FileMode.Open);

			this.name = name;
			this.fullName = fullName;
			// Encoding.Default is the system ANSI code page. save uses the same, so characters
			// round-trip on one machine.
			System.IO.StreamReader sr = new System.IO.StreamReader(fileStream, System.Text.Encoding.Default);
			string line = "";
			string trimmedLine = "";
			int separatorPosition = 0;
			int commentSeparatorPosition = 0;

			//create line list
			Lines = new ArrayList();
                                

			iniLine iniline;
			//actual section name
			string actSectionName = "";
			int lineLenght = 0;
			int trimmedLineLength = 0;
			int actLineNr = 0;                                            //actual line number

			while (line != null)
			{
				// Line numbers are 1-based.
				actLineNr++;
				line = sr.ReadLine();
				if (line != null)
				{
					trimmedLine = line.Trim();
					lineLenght = line.Length;
					trimmedLineLength = trimmedLine.Length;


					iniline = new iniLine();
					iniline.completeLine = line;
					iniline.actValue = "";
					iniline.comment = "";
					iniline.valueName = "";
					iniline.lineNr = actLineNr;                             		//write the linenumber in the file to the value


					//check, if is name of a section [Section 1]
					if ((trimmedLineLength > 2) && (trimmedLine.Substring(0, 1) == "[") && (trimmedLine.Substring(trimmedLineLength-1, 1) == "]"))
					{
						//contents the section name
						actSectionName = trimmedLine.Substring(1, trimmedLineLength-2);
					}
					else
					{
						//no name of section

						//search for a comment and seperate it
						commentSeparatorPosition = line.IndexOf(";", 0);
						//line is a comment
						if (commentSeparatorPosition == 0)
						{
							// Only a ';' in the first column makes a comment line. The line is cut
							// to empty, so no '=' is found and it is saved verbatim. A later ';'
							// stays part of the value, e.g. "Speed = 5 ;max" gives value "5 ;max".
							iniline.comment = line.Substring(commentSeparatorPosition+1, line.Length - commentSeparatorPosition-1);
							line = line.Substring(0, commentSeparatorPosition);
							lineLenght = line.Length;									//recalulate line length
						}

						//sperate valuename from value
						separatorPosition = line.IndexOf("=", 0);
						// The split is at the first '=', so "a=b=c" gives name "a" and value
						// "b=c". Lines without '=' keep an empty valueName.
						if (separatorPosition > -1)
						{						
							//Its a parameter
							iniline.valueName = line.Substring(0, separatorPosition);    //valuename is before =
							iniline.valueName = iniline.valueName.Trim();
							iniline.actValue = line.Substring(separatorPosition+1, lineLenght-separatorPosition-1);
							iniline.actValue = iniline.actValue.Trim();
							iniline.firstValue = iniline.actValue;
						}
					}
					// Every line, header included, carries the section in force. Lines before any
					// header get an empty section name.
					iniline.sectionName = actSectionName;
					Lines.Add(iniline);
				}
			}
			sr.Close();

			fileStream.Close();

		}

		//save this file
		public void save()
		{
			// Neither the file nor the log is touched unless changed is set.
			if (changed == false) return;

			StringBuilder logFileContent = new StringBuilder();    //contents the data which should be written to the logfile
			int posSlash;

			// FileMode.Create truncates, and the whole file is rebuilt from Lines.
			System.IO.FileStream fileStream = new System.IO.FileStream(fullName, System.IO.FileMode.Create);
			System.IO.StreamWriter sr = new System.IO.StreamWriter(fileStream, System.Text.Encoding.Default);

			foreach(iniLine iniline in Lines)
			{
				//if it has no value, add line with comment
				if (iniline.valueName == string.Empty)
				{
					//Just copy line
					sr.WriteLine(iniline.completeLine);
				}
				else
				{
					//write valname and comment if availible
					string tmp = iniline.valueName + " = " + iniline.actValue;
					// Value lines are rewritten as "name = value", losing their original spacing.
					// Any comment is appended after " ;".
					if (iniline.comment != string.Empty)
						tmp = tmp + " ;" + iniline.comment;
					sr.WriteLine(tmp);
                    
					//write to logfile if value has changed
					if (iniline.actValue != iniline.firstValue)
					{
						// The log holds only the part after the last directory separator, e.g.
						// "C:\cfg\dev.ini" gives "dev.ini".
						posSlash = fullName.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1;

						//write a log entry
						logFileContent.Append(DateTime.Now.ToString("yyyyMMdd_HHmmss") + ";");
						// Each entry has the form yyyyMMdd_HHmmss;file;section;parameter;old;new.
						logFileContent.Append(fullName, posSlash, fullName.Length - posSlash);
						logFileContent.AppendLine(";" + iniline.sectionName + 
							                     ";" + iniline.valueName + 
							                     ";" + iniline.firstValue +
												 ";" + iniline.actValue);
					}

				}
			}

			sr.Close();
			fileStream.Close();
			// This is cleared before logging, so a log failure does not undo the saved state.
			changed = false;			

			//write to logfile
			try                             
			{
				if (logFileContent.Length != 0) 
				{
					System.IO.FileStream fsLog = null;
					if (System.IO.File.Exists(LOG_FILE_NAME))
					{
						fsLog = new System.IO.FileStream(LOG_FILE_NAME, System.IO.FileMode.Append);
					}
					else
					{
						fsLog = new System.IO.FileStream(LOG_FILE_NAME, System.IO.FileMode.Create);
						// The header row is written only when the log file is new.
						logFileContent.Insert(0, "date_time;file;section;parameter;old_value;new_value\r\n");
					}

					System.IO.StreamWriter sw = new System.IO.StreamWriter(fsLog, System.Text.Encoding.Default);
					sw.Write(logFileContent.ToString());
					sw.Close();
					fsLog.Close();
				}
			}
			catch(Exception ex)
			{
				// Log errors are shown but not rethrown, because the INI is already written by
				// this point.
				MessageBox.Show(ex.Message);
			}
		}


		//return the value through the value-name-string
		//If value could not be found: if create is false, ask, if value should be created with defaultValue,
		//if true, create it with defaultValue
		public string getValue(string valueName, string sectionName, string defaultValue, out int lineNr, bool create, bool hideMissingIniEntries)
		{
			// The first match wins. Name and section compare exactly and case-sensitively.
			foreach (iniLine iniline in Lines)
			{
				if ((iniline.valueName == valueName)&&(iniline.sectionName == sectionName))
				{
					lineNr = iniline.lineNr;
					return (iniline.actValue);
				}
			}
			lineNr = -1;    //set line number to -1 to indicate not existing value

			if (create == false)
			{
				if (hideMissingIniEntries)
				{
					// With create false and hideMissingIniEntries set, the caller gets an
					// exception instead of a prompt.
					throw new MissingFieldException("File: '" + name + "', section: '" + sectionName + "', value: '" + valueName + "' not found!");
				}
				else if (MessageBox.Show("File: '" + name + "', section: '" + sectionName + "', value: '" + valueName + "' not found! Create it?", "error", MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					// Declining returns "" and adds nothing to the file.
					return ("");
				}
			}
			// This is reached when create is true or the user answered Yes.
			createValue(valueName, sectionName, defaultValue);
			return(defaultValue);
		}

		//Check, if a value exists in a section within a ini-file
		public bool checkValueExists(string valueName, string sectionName)
		{
			foreach (iniLine iniline in Lines)
			{
				if ((iniline.valueName == valueName)&&(iniline.sectionName == sectionName))
				{
					return(true);
				}
			}
			return(false);
		}


		//set the value from a value-name in this ini file.
		public void setValue(string valueName, string sectionName, string actValue, bool create)
		{
			// iniLine is a struct, so an index loop is needed. Changes to a foreach copy would be
			// lost, and Lines[i] = il writes the change back.
			for (int i=0;i < Lines.Count;i++)
			{
				iniLine il = (iniLine)Lines[i];
				if ((il.valueName == valueName)&&(il.sectionName == sectionName))
				{
					il.actValue = actValue;
					Lines[i] = il;
					return;
				}
			}
			// Updating an existing entry does not set changed. In this class only createValue
			// does.
			if ((create == false)&&(MessageBox.Show("File: '" + name + "', section: '" + sectionName + "', value: '" + valueName + "' value could not be set! Create it?", "error", MessageBoxButtons.YesNo) != DialogResult.Yes))
			{
				return;
			}
			createValue(valueName, sectionName, actValue);
		}

		//returns the name of the ini-file
		public string GetName()
		{
			return(name);
		}


		//create value in a section of a ini-file
		public void createValue(string name, string section, string actValue)
		{
			changed = true;
			int destinationLine = 0;
			//if section does not exist, create it
			if (sectionExists(section, out destinationLine) == false) createSection(section, out destinationLine);

			iniLine iniline = new iniLine();
			iniline.sectionName = section;
			iniline.comment = "";
			iniline.valueName = name;
			iniline.actValue = actValue;


			// The entry is inserted at the section end. Renumbering then makes lineNr the position
			// in Lines rather than the original file line.
			Lines.Insert(destinationLine, iniline);
			setLineNumbers();
		}
        
		//check, if a section exists
		//if true, return the end line of the section
		private bool sectionExists(string name, out int sectionEndLine)
		{
			// Returns the insertion index just after the last value line of the section, so
			// trailing blanks and comments stay below the new entry. Example: header 0, values 1
			// and 2, blank 3, next header 4 gives index 3.
			bool beginFound = false;
			sectionEndLine = 0;

			for (int i=0;i < Lines.Count;i++)
			{
				iniLine iniline = (iniLine)Lines[i];
				if (iniline.sectionName == name)
				{
					beginFound = true;
				}
				//if first line of the next section
				if ((beginFound == true)&&(!(iniline.sectionName == name)))
				{
					for (int j = i-1;(j >= 0)&&(((iniLine)Lines[j]).sectionName == name);j--)
					{
						iniline = (iniLine)Lines[j];
						if (iniline.valueName != "")
						{
							sectionEndLine = j+1;
							return(true);
						}
					}
					sectionEndLine = i;
					return(true);
				}
				if ((beginFound == true)&&(i == Lines.Count-1))
				{
					// The section runs to the end of the file, so insertion is at the end.
					sectionEndLine = Lines.Count;
					return(true);
				}
			}
			sectionEndLine = Lines.Count;
			return (false);
		}

		//Create a new section at the end
		private void createSection(string name, out int sectionEndLine)
		{
			// The header is appended at the end, and the returned Count puts the value directly
			// after it. completeLine is required because save writes header lines verbatim.
			iniLine iniline = new iniLine();
			iniline.actValue = "";
			iniline.sectionName = name;
			iniline.comment = "";
			iniline.valueName = "";
			iniline.completeLine = "[" + name + "]";

			Lines.Add(iniline);
			sectionEndLine = Lines.Count;
		}

		//sets the line numbers again. This is nessessary, when lines was added
		private void setLineNumbers()
		{
			for (int i=0;i < Lines.Count;i++)
			{
				iniLine iniline = (iniLine)Lines[i];
				iniline.lineNr = i+1;
				Lines[i] = iniline;
			}
		}

		//check, if there are entries in the ini-file wich are not present in the lic-file
		public void checkForMissingLicEntries(ArrayList XmlIniNames)
		{
			// Entries are matched by name only, ignoring sections. Each unknown line is listed,
			// duplicates too, and the list ends with ", ".
			string nonFoundEntries = "";
			foreach (iniLine iniline in Lines)
			{
				bool found = false;

				if (iniline.valueName != string.Empty)
				{
					foreach (string str in XmlIniNames)
					{
						if (str == iniline.valueName)
						{
							found = true;
							break;
						}
					}
				}
				else
				{
					found = true;
				}

				if (found == false)
				{
					nonFoundEntries = nonFoundEntries + iniline.valueName + ", ";
				}
			}
			//show invalid entries
			if (nonFoundEntries != string.Empty)
			{
				MessageBox.Show("The following ini-entries in the file '" + name + "' could not be found in the lic-file:\r\n" + nonFoundEntries);
			}
		}








	}
}
