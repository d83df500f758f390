// Stand-in for the maker's INI library AlraLio.Utility.IniFile, which can't be had; written from
// this project's calls.
namespace AlraLio.Utility.IniFile
{
    /// <summary>
    /// An INI file that also hands out the raw text of a key.
    /// </summary>
    public interface IFormattedINIFile : IINIFile
    {
        /// <summary>
        /// The text of the key, or null when it is absent.
        /// </summary>
        string GetIniValue(string section, string key);

        /// <summary>
        /// The text of the key, or defaultValue when it is absent.
        /// </summary>
        string GetIniValue(string section, string key, string defaultValue);
    }
}
