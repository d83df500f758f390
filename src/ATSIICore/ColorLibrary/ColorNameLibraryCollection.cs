using System.Collections.Generic;

namespace ATSIICore.ColorLibrary
{
    /// <summary>
    /// Colour names with their colour libraries, in order; a pair may be null for an empty well.
    /// </summary>
    public class ColorNameLibraryCollection
    {
        private readonly List<string> m_names = new List<string>();
        private readonly List<string> m_libraryNames = new List<string>();

        public void Add(string strColorName, string strLibraryName)
        {
            m_names.Add(strColorName);
            m_libraryNames.Add(strLibraryName);
        }

        public int Count
        {
            get { return m_names.Count; }
        }

        public string[] GetNames()
        {
            return m_names.ToArray();
        }

        public string[] GetLibraryNames()
        {
            return m_libraryNames.ToArray();
        }
    }
}
