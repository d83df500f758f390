// Stand-in for the maker's INI library AlraLio.Utility.IniFile, which can't be had; written from
// this project's calls.
namespace AlraLio.Utility.IniFile
{
    /// <summary>
    /// Reads of an INI file with their defaults.
    /// </summary>
    public static class IniFileReaderHelper
    {
        public static string GetString(IFormattedINIFile iniFile, string section, string key, string defaultValue)
        {
            return iniFile.GetString(section, key, defaultValue);
        }

        public static bool IsTrue(IFormattedINIFile iniFile, string section, string key, bool defaultValue)
        {
            return iniFile.IsTrue(section, key, defaultValue);
        }

        /// <summary>
        /// The default is given as text, such as "1", and read as the file's values are.
        /// </summary>
        public static bool IsTrue(IFormattedINIFile iniFile, string section, string key, string defaultValue)
        {
            return iniFile.IsTrue(section, key, INIFile.ToBool(defaultValue, false));
        }
    }
}
