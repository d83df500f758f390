using System;
using System.Collections;

namespace ATSIICore.Inks
{
    /// <summary>
    /// A named set of inks, such as the inks of one colour library, keyed by ink name; enumerated
    /// as name and ink pairs.
    /// </summary>
    [Serializable]
    public class InkDefinition
    {
        private string m_strName;
        private Hashtable m_hashInks = new Hashtable();

        public InkDefinition(string strName)
        {
            m_strName = strName;
        }

        public string Name
        {
            get { return m_strName; }
        }

        /// <summary>
        /// Adds the ink under its unique name; an ink of the same name is replaced.
        /// </summary>
        public void AddInk(Ink ink)
        {
            m_hashInks[ink.InkUniqueName] = ink;
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            return m_hashInks.GetEnumerator();
        }
    }
}
