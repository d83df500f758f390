// Stand-in for the maker's file library AlraLio.IO, which can't be had; written from this
// project's calls.
using System.IO;
using System.Text;

namespace AlraLio.IO
{
    /// <summary>
    /// File name helpers beside System.IO.File.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// Replaces each character that Windows or this system does not allow in a file name
        /// (path separators included) with an underscore.
        /// </summary>
        public static string ConvertToValidFilename(string fileName)
        {
            const string windowsInvalid = "<>:\"/\\|?*";
            StringBuilder valid = new StringBuilder(fileName.Length);
            foreach (char c in fileName)
            {
                bool invalid = c < ' ' || windowsInvalid.IndexOf(c) >= 0 || System.Array.IndexOf(Path.GetInvalidFileNameChars(), c) >= 0;
                valid.Append(invalid ? '_' : c);
            }
            return valid.ToString();
        }
    }
}
