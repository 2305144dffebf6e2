using System;
using System.Collections.Generic;
using System.IO;

namespace Sage.Data.Tmail
{
    /// <summary>
    /// One INI file ([Section] and Key=Value lines). Section and key names ignore case. The file
    /// must exist when the object is made; each read and write goes to the file itself.
    /// </summary>
    public sealed class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            if (!File.Exists(path))
                throw new FileNotFoundException("The INI file '" + path + "' does not exist.", path);
            _path = path;
        }

        /// <summary>
        /// The value of Key in Section, or null when either is absent.
        /// </summary>
        public string ReadValue(string section, string key)
        {
            string current = null;
            foreach (string raw in File.ReadAllLines(_path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (current != null && string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(equals + 1).Trim();
                }
            }
            return null;
        }

        /// <summary>
        /// Sets Key in Section, adding the section or the key when absent, and saves the file.
        /// </summary>
        public void WriteValue(string section, string key, string value)
        {
            List<string> lines = new List<string>(File.ReadAllLines(_path));
            string current = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                if (!string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (line.Length > 0)
                    sectionEnd = i + 1;
                int equals = line.IndexOf('=');
                if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(_path, lines.ToArray());
                    return;
                }
            }
            if (sectionEnd < 0)
            {
                int header = lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
                if (header < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count;
                }
                else
                    sectionEnd = header + 1;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(_path, lines.ToArray());
        }
    }
}
