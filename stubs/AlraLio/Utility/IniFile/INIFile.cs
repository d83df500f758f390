// Stand-in for the maker's INI library AlraLio.Utility.IniFile, which can't be had; written from
// this project's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace AlraLio.Utility.IniFile
{
    /// <summary>
    /// An INI file on disk, kept as its lines so that comments and order survive a write. Sections
    /// and keys are found without regard to case, as Windows does; the text is in the Windows ANSI
    /// code page. Numbers are written and read in the invariant culture.
    /// </summary>
    public class INIFile : IFormattedINIFile
    {
        private static readonly Encoding ANSI = Encoding.GetEncoding(1252);

        private readonly string m_strPath;
        private readonly object m_lock = new object();
        /// <summary>
        /// The file's lines as last read or written; null until the first access.
        /// </summary>
        private List<string> m_lines;
        /// <summary>
        /// The file's time when it was last read or written, to see changes made by others.
        /// </summary>
        private DateTime m_lastWriteTime;

        public event GenericEventHandler IniLibraryLoaded;

        public INIFile(string strPath)
        {
            m_strPath = strPath;
        }

        public string GetIniValue(string section, string key)
        {
            return GetIniValue(section, key, null);
        }

        public string GetIniValue(string section, string key, string defaultValue)
        {
            lock (m_lock)
            {
                Load();
                int index = FindKey(section, key);
                if (index < 0)
                {
                    return defaultValue;
                }
                string line = m_lines[index];
                return line.Substring(line.IndexOf('=') + 1).Trim();
            }
        }

        public string GetString(string section, string key, string defaultValue)
        {
            return GetIniValue(section, key, defaultValue);
        }

        public bool GetBool(string section, string key, bool defaultValue)
        {
            return ToBool(GetIniValue(section, key), defaultValue);
        }

        public bool IsTrue(string section, string key, bool defaultValue)
        {
            return GetBool(section, key, defaultValue);
        }

        public int GetInt(string section, string key, int defaultValue)
        {
            int value;
            if (Int32.TryParse(GetIniValue(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public double GetDouble(string section, string key, double defaultValue)
        {
            double value;
            if (Double.TryParse(GetIniValue(section, key), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public void SetValue(string section, string key, string value)
        {
            lock (m_lock)
            {
                Load();
                int index = FindKey(section, key);
                if (index >= 0 && value == null)
                {
                    m_lines.RemoveAt(index);
                }
                else if (index >= 0)
                {
                    m_lines[index] = m_lines[index].Substring(0, m_lines[index].IndexOf('=')).Trim() + "=" + value;
                }
                else if (value != null)
                {
                    InsertKey(section, key + "=" + value);
                }
                else
                {
                    return;
                }
                Save();
            }
        }

        public void SetValue(string section, string key, int value)
        {
            SetValue(section, key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void SetValue(string section, string key, double value)
        {
            SetValue(section, key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public void SetBool(string section, string key, bool value)
        {
            SetValue(section, key, value ? "1" : "0");
        }

        /// <summary>
        /// "True"/"False" in any case, or a whole number (0 is false); anything else gives the
        /// default.
        /// </summary>
        public static bool ToBool(string text, bool defaultValue)
        {
            bool value;
            int number;
            if (Boolean.TryParse(text, out value))
            {
                return value;
            }
            if (Int32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return defaultValue;
        }

        /// <summary>
        /// Reads the file at the first access and again whenever it has changed on disk, then raises
        /// IniLibraryLoaded. A missing file reads as empty.
        /// </summary>
        private void Load()
        {
            bool exists = File.Exists(m_strPath);
            DateTime lastWriteTime = exists ? File.GetLastWriteTimeUtc(m_strPath) : DateTime.MinValue;
            if (m_lines != null && lastWriteTime == m_lastWriteTime)
            {
                return;
            }
            m_lines = new List<string>(exists ? File.ReadAllLines(m_strPath, ANSI) : new string[0]);
            m_lastWriteTime = lastWriteTime;
            GenericEventHandler handler = IniLibraryLoaded;
            if (handler != null)
            {
                handler();
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_strPath)));
            File.WriteAllLines(m_strPath, m_lines.ToArray(), ANSI);
            m_lastWriteTime = File.GetLastWriteTimeUtc(m_strPath);
        }

        /// <summary>
        /// The name of the section that the line opens, or null when it opens none.
        /// </summary>
        private static string SectionOf(string line)
        {
            line = line.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                return line.Substring(1, line.Length - 2).Trim();
            }
            return null;
        }

        private static bool SameName(string a, string b)
        {
            return String.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The index of the key's line in the section, or -1.
        /// </summary>
        private int FindKey(string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < m_lines.Count; i++)
            {
                string line = m_lines[i].Trim();
                string name = SectionOf(line);
                if (name != null)
                {
                    inSection = SameName(name, section);
                }
                else if (inSection && !line.StartsWith(";") && line.IndexOf('=') > 0
                         && SameName(line.Substring(0, line.IndexOf('=')).Trim(), key))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Adds the line after the last one of the section, or a new section at the end of the file.
        /// </summary>
        private void InsertKey(string section, string keyLine)
        {
            int header = m_lines.FindIndex(delegate(string line) { return SameName(SectionOf(line), section); });
            if (header < 0)
            {
                if (m_lines.Count > 0 && m_lines[m_lines.Count - 1].Trim().Length > 0)
                {
                    m_lines.Add("");
                }
                m_lines.Add("[" + section + "]");
                m_lines.Add(keyLine);
                return;
            }
            int end = header + 1;
            for (int i = header + 1; i < m_lines.Count && SectionOf(m_lines[i]) == null; i++)
            {
                if (m_lines[i].Trim().Length > 0)
                {
                    end = i + 1;
                }
            }
            m_lines.Insert(end, keyLine);
        }
    }
}
