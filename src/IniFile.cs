/*
 * Reads and writes settings by rereading the whole file on every call, so nothing is cached and a
 * missing file behaves as empty. Section and key names match without regard to case; lookups
 * return the first matching key in any block headed by the section, and WriteINI either rewrites
 * that line or inserts a new one at the end of the section's first block, adding the section at
 * the file's end if absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lordavio
{
    // Reads and writes [section] key=value files.
    public class IniFile
    {
        readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string ReadINI(string section, string key)
        {
            List<string> lines = Lines();
            int index = Find(lines, section, key);
            // The value is everything after the first '=', trimmed: "Host = a=b " reads as "a=b";
            // a missing key reads as an empty string.
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        public bool KeyExistsINI(string section, string key)
        {
            return Find(Lines(), section, key) >= 0;
        }

        public void WriteINI(string section, string key, string value)
        {
            List<string> lines = Lines();
            int index = Find(lines, section, key);
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                int start = lines.FindIndex(l => IsSection(l, section));
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = start + 1;
                // Stops at the next section header, so a new key lands after any lines already in
                // this section.
                while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
                    end++;
                lines.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        List<string> Lines()
        {
            return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }

        static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        // Index of the key's line inside the section, or -1.
        static int Find(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                    inSection = IsSection(line, section);
                else if (inSection && line.Contains("=")
                    && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
