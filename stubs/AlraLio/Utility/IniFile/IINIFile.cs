// Stand-in for the maker's INI library AlraLio.Utility.IniFile, which can't be had; written from
// this project's calls.
using AlraLio.Utility;

namespace AlraLio.Utility.IniFile
{
    /// <summary>
    /// One INI file of sections and keys, with typed getters that give their default when a key is
    /// absent or its text does not parse, and setters that write the file back at once.
    /// </summary>
    public interface IINIFile
    {
        /// <summary>
        /// Raised each time the file is read from disk: at the first access and whenever the file has
        /// changed on disk since.
        /// </summary>
        event GenericEventHandler IniLibraryLoaded;

        string GetString(string section, string key, string defaultValue);
        bool GetBool(string section, string key, bool defaultValue);
        bool IsTrue(string section, string key, bool defaultValue);
        int GetInt(string section, string key, int defaultValue);
        double GetDouble(string section, string key, double defaultValue);

        /// <summary>
        /// A null value removes the key; an empty one keeps the key with no text.
        /// </summary>
        void SetValue(string section, string key, string value);
        void SetValue(string section, string key, int value);
        void SetValue(string section, string key, double value);
        void SetBool(string section, string key, bool value);
    }
}
