// Stand-in for the outside INI library class STA.Settings.IniProcessor (no registry serves it) that
// 006 LIServiceTool reads and writes the LI's INI with; only the members the tool calls, written
// from its callers. Lines, comments and order of the file stay as they are; Flush writes it back.
using System.Collections.Generic;
using System.IO;

namespace STA.Settings
{
    public class IniProcessor
    {
        private readonly string path;
        private readonly List<string> lines = new List<string>();

        /// <summary>
        /// Reads the file when it exists; a missing file starts empty and is created by Flush.
        /// </summary>
        public IniProcessor(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                lines.AddRange(File.ReadAllLines(path));
            }
        }

        /// <summary>
        /// The trimmed value of the key in the section (names compare case-insensitively), or the
        /// default when either is missing.
        /// </summary>
        public string GetValue(string section, string key, string defaultValue)
        {
            int index = findKey(section, key, out int insertAt);
            return index < 0 ? defaultValue : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public int GetValue(string section, string key, int defaultValue)
        {
            return int.TryParse(GetValue(section, key, null), out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Replaces the key's line, or adds it at the end of its section, or adds the section at
        /// the end of the file.
        /// </summary>
        public void SetValue(string section, string key, string value)
        {
            int index = findKey(section, key, out int insertAt);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
                return;
            }
            if (insertAt < 0)
            {
                lines.Add("[" + section + "]");
                insertAt = lines.Count;
            }
            lines.Insert(insertAt, key + "=" + value);
        }

        public void SetValue(string section, string key, int value)
        {
            SetValue(section, key, value.ToString());
        }

        public void Flush()
        {
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// The key's line index or -1; insertAt is the line after the section's last entry, or -1
        /// when the section is missing.
        /// </summary>
        private int findKey(string section, string key, out int insertAt)
        {
            insertAt = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, System.StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        insertAt = i + 1;
                    }
                    continue;
                }
                if (!inSection || line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                insertAt = i + 1;
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, System.StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
