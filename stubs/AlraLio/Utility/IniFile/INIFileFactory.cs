// Stand-in for the maker's INI library AlraLio.Utility.IniFile, which can't be had; written from
// this project's calls.
using System.IO;

namespace AlraLio.Utility.IniFile
{
    /// <summary>
    /// Opens the INI files of one folder.
    /// </summary>
    public class INIFileFactory
    {
        private readonly string m_strDirectory;

        public INIFileFactory(string strDirectory)
        {
            m_strDirectory = strDirectory;
        }

        /// <summary>
        /// The file of that name in the folder; it need not exist yet.
        /// </summary>
        public IFormattedINIFile CreateINIFile(string fileName)
        {
            return new INIFile(Path.Combine(m_strDirectory, fileName));
        }

        /// <summary>
        /// Where output files go when no setting names a place: the folder of the INI files.
        /// </summary>
        public string GetDefaultFileWriterDirectory()
        {
            return m_strDirectory;
        }
    }
}
