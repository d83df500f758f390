using System;

namespace ATSIICore.Notes
{
    /// <summary>
    /// A note (tag) from the notes library, attached to a job or to a sheet.
    /// </summary>
    [Serializable]
    public class Note
    {
        private string m_strText;
        private int m_iID;
        private ENoteType m_eNoteType;

        public Note(string strText, int iID, ENoteType eNoteType)
        {
            m_strText = strText;
            m_iID = iID;
            m_eNoteType = eNoteType;
        }

        public string Text
        {
            get { return m_strText; }
        }

        public int ID
        {
            get { return m_iID; }
        }

        public ENoteType NoteType
        {
            get { return m_eNoteType; }
        }

        /// <summary>
        /// The note text, which is how a project stores its tags.
        /// </summary>
        public override string ToString()
        {
            return m_strText;
        }
    }
}
