using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ComponentFrame.I18n
{
	/// <summary>
	/// Reads a translation list. Format (UTF-8, one text per line, ';' separated):
	///   Key;DE;EN            first line: "Key", then one column per language key
	///   SplashStart;Start...;Starting...
	/// Empty lines and lines starting with '#' are skipped. In a text, "\;" is a ';', "\n" a line
	/// break and "\\" a backslash; "%1", "%2" are placeholders the callers replace. A language
	/// that has no column, or an empty cell, falls back to the first language column.
	/// </summary>
	public static class LanguageProvider
	{
		public static Dictionary<string, string> readTexts(Stream csv, string languageKey)
		{
			Dictionary<string, string> texts = new Dictionary<string, string>();
			using (StreamReader reader = new StreamReader(csv, Encoding.UTF8))
			{
				string line = reader.ReadLine();
				if (line == null)
				{
					return texts;
				}
				List<string> header = splitLine(line);
				int column = 1;
				for (int i = 1; i < header.Count; i++)
				{
					if (string.Equals(header[i].Trim(), languageKey, StringComparison.OrdinalIgnoreCase))
					{
						column = i;
					}
				}
				while ((line = reader.ReadLine()) != null)
				{
					if (line.Trim().Length == 0 || line.StartsWith("#"))
					{
						continue;
					}
					List<string> cells = splitLine(line);
					string text = cells.Count > column ? cells[column] : string.Empty;
					if (text.Length == 0 && cells.Count > 1)
					{
						text = cells[1];
					}
					texts[cells[0].Trim()] = text;
				}
			}
			return texts;
		}

		private static List<string> splitLine(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '\\' && i + 1 < line.Length)
				{
					i++;
					cell.Append(line[i] == 'n' ? '\n' : line[i]);
				}
				else if (c == ';')
				{
					cells.Add(cell.ToString());
					cell.Length = 0;
				}
				else
				{
					cell.Append(c);
				}
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}
}
