using System.IO;

namespace ATSIICore.OutputGenerator
{
    /// <summary>
    /// Where output files go when their setting names no folder.
    /// </summary>
    public class FileLocationHelper
    {
        private readonly string m_strDirectory;

        /// <summary>
        /// The process's current folder.
        /// </summary>
        public FileLocationHelper()
            : this(Directory.GetCurrentDirectory())
        {
        }

        public FileLocationHelper(string strDirectory)
        {
            m_strDirectory = strDirectory;
        }

        public virtual string GetFileWriterDirectory()
        {
            return m_strDirectory;
        }
    }
}
