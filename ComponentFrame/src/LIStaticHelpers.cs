using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LogistikInterface
{
	/// <summary>
	/// Helpers for the host and the plug-ins. The INI getters "...FromIniAndShowMessageBoxes",
	/// the regex test and the one-time timer are in LIStaticHelpers.Ini.cs, the regex group helpers
	/// in LIStaticHelpers.Regex.cs.
	/// </summary>
	public static partial class LIStaticHelpers
	{
		public static string appTitle = "Jalralia Logistik-Interface";

		/// <summary>
		/// Set by the host before the components are loaded; ends with the path separator.
		/// </summary>
		public static string componentsFolder = string.Empty;

		public static readonly bool IsLinux = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX;

		public static CultureInfo culture = CultureInfo.InvariantCulture;

		/// <summary>
		/// Every message box text is echoed to stderr. With the environment variable LI_UNATTENDED
		/// set (unattended runs, tests) no modal box is shown, so nothing blocks.
		/// </summary>
		public static bool isMsgBoxSuppressed = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LI_UNATTENDED"));

		#region Message boxes
		public static void showPlainMsgBox(string text)
		{
			showPlainMsgBox(text, appTitle, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
		}

		public static void showPlainMsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			showPlainMsgBox(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
		}

		public static void showPlainMsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			Console.Error.WriteLine("[" + caption + "] " + text);
			if (isMsgBoxSuppressed)
			{
				return;
			}
			MessageBox.Show(text, caption, buttons, icon, defaultButton);
		}
		#endregion

		#region Paths
		/// <summary>
		/// Appends the platform's path separator unless the path already ends in one.
		/// </summary>
		public static string ensureBackslash(string path)
		{
			if (path.EndsWith("\\") || path.EndsWith("/"))
			{
				return path;
			}
			return path + Path.DirectorySeparatorChar;
		}

		public static string getCompnentsIniFileNameFullPath(string componentName)
		{
			return componentsFolder + componentName + ".ini";
		}
		#endregion

		#region INI files
		/// <summary>
		/// GetPrivateProfileString in managed code: section and key are found case-insensitively,
		/// the value is trimmed, a missing file, section or key gives defaultValue.
		/// </summary>
		public static string getIniStringItem(string fileName, string section, string key, string defaultValue)
		{
			List<string> lines = readIniLines(fileName);
			if (lines == null)
			{
				return defaultValue;
			}
			int keyLine = findIniKeyLine(lines, section, key);
			if (keyLine < 0)
			{
				return defaultValue;
			}
			string value = lines[keyLine].Substring(lines[keyLine].IndexOf('=') + 1).Trim();
			// like the API: a value in matching quotes loses them
			if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
			{
				value = value.Substring(1, value.Length - 2);
			}
			return value;
		}

		/// <summary>
		/// As above; the value is cut to maxLength - 1 characters like the API's buffer.
		/// </summary>
		public static string getIniStringItem(string fileName, string section, string key, string defaultValue, int maxLength)
		{
			string value = getIniStringItem(fileName, section, key, defaultValue);
			if (maxLength > 0 && value.Length > maxLength - 1)
			{
				value = value.Substring(0, maxLength - 1);
			}
			return value;
		}

		/// <summary>
		/// WritePrivateProfileString: replaces the key's line or adds it (and the section), keeping
		/// the rest of the file.
		/// </summary>
		public static bool writeIniStringItem(string fileName, string section, string key, string value)
		{
			try
			{
				List<string> lines = readIniLines(fileName) ?? new List<string>();
				int keyLine = findIniKeyLine(lines, section, key);
				if (keyLine >= 0)
				{
					lines[keyLine] = key + "=" + value;
				}
				else
				{
					int sectionLine = findIniSectionLine(lines, section);
					if (sectionLine < 0)
					{
						lines.Add("[" + section + "]");
						lines.Add(key + "=" + value);
					}
					else
					{
						int insertAt = sectionLine + 1;
						while (insertAt < lines.Count && !lines[insertAt].Trim().StartsWith("["))
						{
							insertAt++;
						}
						while (insertAt > sectionLine + 1 && lines[insertAt - 1].Trim().Length == 0)
						{
							insertAt--;
						}
						lines.Insert(insertAt, key + "=" + value);
					}
				}
				File.WriteAllLines(fileName, lines.ToArray(), Encoding.Default);
				return true;
			}
			catch
			{
				return false;
			}
		}

		private static List<string> readIniLines(string fileName)
		{
			try
			{
				if (!File.Exists(fileName))
				{
					return null;
				}
				return new List<string>(File.ReadAllLines(fileName, Encoding.Default));
			}
			catch
			{
				return null;
			}
		}

		private static int findIniSectionLine(List<string> lines, string section)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				if (line.StartsWith("[") && line.EndsWith("]") &&
					string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private static int findIniKeyLine(List<string> lines, string section, string key)
		{
			int sectionLine = findIniSectionLine(lines, section);
			if (sectionLine < 0)
			{
				return -1;
			}
			for (int i = sectionLine + 1; i < lines.Count; i++)
			{
				string line = lines[i].Trim();
				if (line.StartsWith("["))
				{
					return -1;
				}
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith(";") && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}
		#endregion

		/// <summary>
		/// Splits on '.', except inside a text between apostrophes, which keeps its apostrophes:
		/// "1.2.3.0.'A.B'" gives 1, 2, 3, 0 and 'A.B'.
		/// </summary>
		public static string[] splitStringOnPointsKeepingApostrophes(string text)
		{
			List<string> parts = new List<string>();
			StringBuilder part = new StringBuilder();
			bool isInApostrophes = false;
			foreach (char c in text)
			{
				if (c == '.' && !isInApostrophes)
				{
					parts.Add(part.ToString());
					part.Length = 0;
					continue;
				}
				if (c == '\'')
				{
					isInApostrophes = !isInApostrophes;
				}
				part.Append(c);
			}
			parts.Add(part.ToString());
			return parts.ToArray();
		}
	}
}
